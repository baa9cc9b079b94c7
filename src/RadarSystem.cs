/*
 * A component whose only member is a static showmap flag; its instances hold no state.
 */
using UnityEngine;

public class RadarSystem : MonoBehaviour
{
	public static bool showmap;
}
