/*
 * An empty component, the mover for Program's StaticEnemyGun soldier and, on rocket levels, the
 * crewman.
 */
using UnityEngine;

public class moving_script : MonoBehaviour
{
}
