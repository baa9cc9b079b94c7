/*
 * Drives an enemy that, each frame, measures its whole-unit distance to the object named "Player".
 * While gameGUI.stopescene is false and that distance is under 30, it turns to face the player and
 * casts a forward ray. If the ray meets a collider tagged Player or MainCamera, it invokes Attack
 * and raises the full-screen blood overlay that OnGUI draws. Attack turns the model, plays the
 * sitting-fire animation, schedules Spark, fires through BulletFire once the burst pause is over,
 * and lowers the static PlayerProperties.playerHealth when a ray toward the player reaches it. A
 * playing death animation freezes the rigidbody and stops both firing and sparking.
 */
using System;
using UnityEngine;

[Serializable]
public class petrolbehvoiur : MonoBehaviour
{
	public AnimationClip walkAnim;

	public AnimationClip runAnim;

	public AnimationClip pointingGunAnim;

	public AnimationClip fireStandingAnim;

	public AnimationClip fireWalkingAnim;

	public AnimationClip fireRunningAnim;

	public AnimationClip fireSittingAnim;

	public AnimationClip fromStandToSquatAnim;

	public AnimationClip fromSquatToStandAnim;

	public AnimationClip dyingonBackAnim;

	public AnimationClip dyingOnBeltAnim;

	public AnimationClip idleAnim;

	public AnimationClip attackAnim;

	public GameObject damageGO;

	public GameObject prefebRLParticalenemy;

	public GameObject rlRocketenemy;

	private GameObject prefebRL;

	public Transform bullet = null;

	public Transform bulletPosition = null;

	private float fireRate = 0.2f;

	private float bulletSpeed = 5f;

	private float nextFire = 0f;

	public AudioClip enemyAudio = null;

	private int fireResumeTime = 0;

	private int countBullets = 0;

	private bool isMachineFire = false;

	public AudioClip zombieFootStep;

	public AudioClip zombieAttack1;

	public AudioClip zombieAttack2;

	public AudioClip playerHit1;

	public AudioClip playerHit2;

	public AudioClip enemyDie1;

	public AudioClip enemyDie2;

	public Transform player;

	public Transform model;

	private Transform _me;

	public Transform enemyForDist;

	public Transform playerForDist;

	public Transform checkHitByEnemy;

	public Transform flamePos;

	private float tempspeed;

	public float localSpeed = 5f;

	public float attackDist = 5f;

	private float time = 0f;

	private float alpha = 0f;

	private bool isZombieHit = false;

	private bool isZombieRun = false;

	public static bool isZombieHitPlayer;

	public bool isDrawBloodTexture = false;

	private bool ismoving = true;

	private bool ISpark = true;

	private bool ISfollowplayer = false;

	public static bool petrolbehvr;

	public Texture bloodTexture;

	public int enemyActivationDistance = 40;

	public GameObject flame;

	public Transform playertargert;

	public PlayerProperties PlayerPropertiesVar;

	public int Distanc;

	public Transform target;

	public Transform gunPosition;

	public RaycastHit hit;

	public virtual void Start()
	{
		player = GameObject.Find("Player").transform;
		tempspeed = localSpeed;
	}

	public virtual void Update()
	{
		// The distance is truncated to int, so 29.9 units counts as 29 and still passes the
		// under-30 test.
		Distanc = (int)Vector3.Distance(player.position, transform.position);
		if (!gameGUI.stopescene)
		{
			if (Distanc < 30)
			{
				transform.LookAt(player.transform.position);
				print("lookat");
				ISfollowplayer = false;
				Vector3 position = gunPosition.position;
				// The forward direction is read after LookAt, so the ray points at the player's
				// pivot; any collider in between gives another tag and clears the overlay.
				Vector3 direction = transform.TransformDirection(Vector3.forward);
				if (Physics.Raycast(transform.position, direction, out hit, 100f))
				{
					Debug.DrawLine(position, hit.point, Color.magenta);
					if (hit.collider.tag == "Player" || hit.collider.tag == "MainCamera")
					{
						isDrawBloodTexture = true;
						// Attack is requested on every frame the player stays in the ray, so
						// nextFire and fireResumeTime are what limit the real shots.
						Invoke("Attack", 0f);
					}
					else
					{
						isDrawBloodTexture = false;
					}
				}
			}
			else
			{
				isDrawBloodTexture = false;
			}
		}
		// This death check sits outside the stopescene test, so it runs even while the scene is
		// stopped.
		if (model.animation.IsPlaying(dyingonBackAnim.name) || model.animation.IsPlaying(dyingOnBeltAnim.name))
		{
			// Clearing ismoving here makes BulletFire and followplayer skip their work, and
			// clearing ISpark ends the Spark loop.
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			isDrawBloodTexture = false;
			ismoving = false;
			ISpark = false;
		}
		if (ISfollowplayer)
		{
			isDrawBloodTexture = false;
			Invoke("followplayer", 0f);
			gameObject.rigidbody.useGravity = true;
		}
	}

	public virtual void OnGUI()
	{
		if (isDrawBloodTexture)
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), bloodTexture);
		}
	}

	public virtual void Attack()
	{
		gameObject.rigidbody.useGravity = true;
		// A Slerp factor of deltaTime times 9 covers only part of the remaining turn per call; the
		// next line zeroes pitch and roll so the model stays upright.
		model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9f);
		model.eulerAngles = new Vector3(0f, model.eulerAngles.y, 0f);
		// fireResumeTime holds whole seconds; a burst ending at 10.7 s sets 13, a pause of
		// about 2.3 s.
		if (Time.time > fireResumeTime)
		{
			Invoke("BulletFire", 0f);
		}
		Invoke("Spark", 0.5f);
		model.animation.Play(fireSittingAnim.name);
		isZombieRun = false;
		Vector3 toPlayer = player.position - transform.position;
		RaycastHit hitInfo;
		// The ray starts 0.16 above the pivot and has no length limit, so damage applies only when
		// the first collider it meets is the player; the reflection is drawn for debugging only.
		if (Physics.Raycast(transform.position + new Vector3(0f, 0.16f, 0f), toPlayer, out hitInfo))
		{
			Vector3 toHit = hitInfo.point - transform.position;
			Vector3 reflection = Vector3.Reflect(toHit, hitInfo.normal);
			Debug.DrawLine(transform.position, hitInfo.point, Color.red);
			Debug.DrawRay(hitInfo.point, reflection, Color.green);
			if (hitInfo.collider.tag == "Player" || hitInfo.collider.tag == "MainCamera")
			{
				// Health drops 0.8 per Attack call that hits, so 10 such calls remove 8.
				PlayerProperties.playerHealth -= 0.8f;
				isDrawBloodTexture = true;
			}
		}
	}

	public virtual void followplayer()
	{
		gameObject.rigidbody.useGravity = true;
		model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9f);
		model.eulerAngles = new Vector3(0f, model.eulerAngles.y, 0f);
		if (ismoving)
		{
			// TransformDirection turns the local forward speed into world space; with localSpeed 5
			// at 60 fps, each call moves about 0.083 units along the model's facing.
			Vector3 velocity = model.TransformDirection(0f, 0f, localSpeed);
			rigidbody.MovePosition(rigidbody.position + velocity * Time.deltaTime);
			model.animation.Play(runAnim.name);
		}
	}

	public virtual void PlayerHit()
	{
		audio.PlayOneShot(playerHit1, 2f);
	}

	public virtual void ForDrawingBloodTexture()
	{
		isDrawBloodTexture = false;
	}

	public virtual void Spark()
	{
		if (ISpark)
		{
			GameObject flameInstance = (GameObject)Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);
			// The flame copy is destroyed after 7e-06 s, so it is gone after roughly one frame.
			Destroy(flameInstance, 7e-06f);
			// Spark reschedules itself every 25 s for as long as ISpark stays true.
			Invoke("Spark", 25f);
		}
	}

	public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{
		// A temporary object carrying its own AudioSource plays the clip at the given position and
		// is destroyed after clip.length; the same clip also plays on this enemy's own source at
		// volume 2.
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource audioSource = (AudioSource)go.AddComponent(typeof(AudioSource));
		audioSource.clip = clip;
		audioSource.volume = volume;
		audioSource.minDistance = 20f;
		audioSource.Play();
		audio.PlayOneShot(clip, 2f);
		Destroy(go, clip.length);
		return audioSource;
	}

	public virtual void BulletFire()
	{
		// At a fireRate of 0.2 s this allows at most five shots per second, and none once ismoving
		// is false.
		if (!ismoving || Time.time <= nextFire)
		{
			return;
		}
		Invoke("PlayerHit", 0f);
		isMachineFire = true;
		Quaternion rotation = Quaternion.LookRotation(player.transform.position - transform.position);
		Transform bulletClone = Instantiate(bullet, bulletPosition.position, rotation) as Transform;
		// The velocity is built in the enemy's local space, 155 forward and -4 on x, then
		// converted with the enemy's transform rather than the bullet's rotation.
		bulletClone.rigidbody.velocity = transform.TransformDirection(new Vector3(-4f, 0f, bulletSpeed + 150f));
		// Ignoring the collision keeps a new bullet from striking the shooter's own collider.
		Physics.IgnoreCollision(bulletClone.collider, collider, true);
		Destroy(bulletClone.gameObject, 2.5f);
		nextFire = Time.time + fireRate;
		countBullets++;
		// The count resets at 15 shots, about 3 s of fire, then fire pauses until
		// fireResumeTime.
		if (countBullets > 14)
		{
			countBullets = 0;
			fireResumeTime = (int)(3f + Time.time);
			isMachineFire = false;
		}
	}
}
