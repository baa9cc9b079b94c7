/*
 * Walks a character through three waypoint objects in turn, with the flags pA, pB and pC naming
 * the current target. Each frame it plays the walk animation, turns toward that target by Slerp,
 * and moves toward it with MoveTowards at speed units per second. Inside a 3-unit square in x and
 * z around any point, it plays the pointing animation and adds to timer. After Timer_Delay seconds
 * there, it switches the flags to the next point.
 */
using System;
using UnityEngine;

[Serializable]
public class walking_script : MonoBehaviour
{
	public GameObject pointa;

	public GameObject pointb;

	public GameObject pointc;

	public bool pA = true;

	public bool pB;

	public bool pC;

	public AnimationClip walkAnim;

	public AnimationClip pointing;

	public Transform model;

	public int speed = 5;

	public float timer;

	public float Timer_Delay = 5f;

	public virtual void Start()
	{
		// Setting pA here makes pointa the first target whatever the inspector holds.
		pA = true;
	}

	public virtual void Update()
	{
		if (pA)
		{
			model.animation.Play(walkAnim.name);
			Vector3 position = pointa.transform.position;
			Quaternion targetRotation = Quaternion.LookRotation(position - transform.position, Vector3.up);
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2f);
			// MoveTowards never overshoots the point; at speed 5 and a 0.02 s frame, the step is
			// 0.1 units.
			transform.position = Vector3.MoveTowards(transform.position, pointa.transform.position, Time.deltaTime * speed);
		}
		else if (pB)
		{
			model.animation.Play(walkAnim.name);
			Vector3 position = pointb.transform.position;
			Quaternion targetRotation = Quaternion.LookRotation(position - transform.position, Vector3.up);
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2f);
			transform.position = Vector3.MoveTowards(transform.position, pointb.transform.position, Time.deltaTime * speed);
		}
		else if (pC)
		{
			model.animation.Play(walkAnim.name);
			Vector3 position = pointc.transform.position;
			Quaternion targetRotation = Quaternion.LookRotation(position - transform.position, Vector3.up);
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2f);
			transform.position = Vector3.MoveTowards(transform.position, pointc.transform.position, Time.deltaTime * speed);
		}
		// The box ignores y, so an offset of (2.5, 10, -2.9) counts as arrival. All three boxes
		// are tested every frame, not only the current target's.
		if (!(transform.position.x > pointa.transform.position.x + 3f) && !(transform.position.x < pointa.transform.position.x - 3f) && !(transform.position.z > pointa.transform.position.z + 3f) && !(transform.position.z < pointa.transform.position.z - 3f))
		{
			timer += Time.deltaTime;
			// Pointing is played after the walk animation in the same frame, so pointing is the
			// one left running while in range.
			model.animation.Play(pointing.name);
			if (!(timer < Timer_Delay))
			{
				// One timer serves all three points, so time spent near one point carries over if
				// the boxes overlap.
				timer = 0f;
				// Each arrival selects the next point in turn: A, B, C, then A again.
				pB = true;
				pA = false;
				pC = false;
			}
		}
		if (!(transform.position.x > pointb.transform.position.x + 3f) && !(transform.position.x < pointb.transform.position.x - 3f) && !(transform.position.z > pointb.transform.position.z + 3f) && !(transform.position.z < pointb.transform.position.z - 3f))
		{
			timer += Time.deltaTime;
			model.animation.Play(pointing.name);
			if (!(timer < Timer_Delay))
			{
				timer = 0f;
				pC = true;
				pA = false;
				pB = false;
			}
		}
		if (!(transform.position.x > pointc.transform.position.x + 3f) && !(transform.position.x < pointc.transform.position.x - 3f) && !(transform.position.z > pointc.transform.position.z + 3f) && !(transform.position.z < pointc.transform.position.z - 3f))
		{
			timer += Time.deltaTime;
			model.animation.Play(pointing.name);
			if (!(timer < Timer_Delay))
			{
				timer = 0f;
				pA = true;
				pB = false;
				pC = false;
			}
		}
	}
}
