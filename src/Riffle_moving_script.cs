/*
 * An empty component that Program adds to the StaticEnemyRifle soldier as its mover.
 */
using UnityEngine;

public class Riffle_moving_script : MonoBehaviour
{
}
