/*
 * An empty component, the mover that Program gives the SniperLyingEnemy soldier.
 */
using UnityEngine;

public class sniper_moving_script : MonoBehaviour
{
}
