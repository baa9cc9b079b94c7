/*
 * An empty component, added to the player body and handed to PlayerFire.fpcScript.
 */
using UnityEngine;

public class FirstPersonControl : MonoBehaviour
{
}
