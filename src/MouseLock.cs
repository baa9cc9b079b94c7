/*
 * An empty component, added to the player body and handed to PlayerFire.ismounslock.
 */
using UnityEngine;

public class MouseLock : MonoBehaviour
{
}
