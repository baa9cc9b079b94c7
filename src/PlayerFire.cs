/*
 * Runs the player's shooting for three weapons. On each GUI pass a ray is cast from the screen
 * centre, and once it has rested on an enemy for 0.4 seconds the selected weapon tries to fire
 * through the CameraJerk coroutine. CameraJerk spends ammunition, plays sound and animation, and
 * calls checkHit, which casts a second ray from the main camera and acts on the hit collider's tag
 * with damage, impact effects, score or a health refill. ReloadWeapon refills the counters, and
 * changeWeapon shows the model for SelWeapon. Enemy damage passes through enemyPower: checkHit
 * loads it from enemyPowers, a Hit method decrements it, and checkHit stores it back.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Unity adds a CharacterController when this component is added, and keeps it while this component
/// is on the object.
/// </summary>
[RequireComponent(typeof (CharacterController))]

public class PlayerFire : MonoBehaviour
{

	public GameObject prefebFireEffect;
	public GameObject prefebMetal;
	public GameObject prefebWood;
	public GameObject prefebTerrain;
	public GameObject rlRocket;
	public GameObject prefebRLPartical;
	public GameObject gunFireFlamePos;
	public GameObject gunFireFlame;

	GameObject prefebRL;
	public GameObject prefabExplosion;

	public GameObject JoystickBG;
	public GameObject JoystickGameObj;
	public GameObject touchPad;

	public GameObject metalEffect;
	public GameObject concreteEffect;
	public GameObject dirtEffect;
	public GameObject bloodEffect;
	
	public  GameObject prefabBuildingFire;
	public  GameObject prefabBuildingSmoke;
	public GameObject wall1Effect;
	public GameObject tankeffect;
	public static float rotationSpeed = 130.0f;

	Vector2 touchDeltaPosition;
	public float speed = 0.8f;
	/// <summary>
	/// Scratch value holding the hits left for the collider currently being handled; it is only
	/// meaningful between the load and the store in checkHit.
	/// </summary>
	public int enemyPower = 2;
	// Hits left for each enemy collider, so damage to one enemy does not carry to another.
	Hashtable enemyPowers = new Hashtable();

	public object y;
	public object x;

	/// <summary>
	/// The machine gun fires from a 30-round burst backed by the countReload reserve. The TT weapon
	/// has 8 rounds per clip and no reserve. rlGunBurst counts rocket shots until the next rocket
	/// reload.
	/// </summary>
	public int playerGunBurst = 30;
	public int DplayerGunBurst = 8;
	public int rlGunBurst = 3;

	/// <summary>
	/// Whole-second Time.time at which a machine-gun reload ends. Because of the int truncation, a
	/// reload started at 7.6 s ends at 7 + 4 = 11 s, which gives 3.4 s rather than 4 s.
	/// </summary>
	public int timeReload = 0;
	public int DtimeReload = 0;
	public int DFireTime = 0;

	public int countReload = 90;

	// Reloading of RL
	public int counterRL = 0;
	
	public GameObject rocket;
	/// <summary>
	/// Result of the latest checkHit ray; every Hit method and BuildingFire act on this collider
	/// and point.
	/// </summary>
	public RaycastHit hit;
	
	public static bool isSnipper = false;
	public bool isRL = false;
	public bool isReloadSec = false;
	public bool isReloadDef = false;
	public bool isReloadRL = false;
	public static bool isRocketFire = false;

	public bool istexFire = true;
	
	public Texture snipper;

	public GUIText uiText;
	public PlayerProperties SPlayerProperties;

	public AudioClip ReloadSound;
	public AudioClip FireSound;
	public AudioClip TTFireSound;
	public AudioClip RLFireSound;
	
	public AudioClip woodSound;
	public AudioClip metalSound;
	public AudioClip concreteSound;

	public AudioClip enemyDie1;
	public AudioClip enemyDie2;

	public AudioClip buttonClick;
	public AudioClip birdsAudio;
	public AudioClip crowAudio;
	public AudioClip windCrossing;
	public AudioClip explosionSound;
	public AudioClip playerBreathe;
	
	public AnimationClip aniFire;
	public AnimationClip aniReload;
	public AnimationClip aniGetHit;
	public AnimationClip hit1;
	public AnimationClip hit2;

	/// <summary>
	/// Screen size is read once, when the component is created. All rects built from SW and SH keep
	/// these values, while OnGUI recomputes font sizes from Screen.width on every pass.
	/// </summary>
	private float SW = Screen.width;
	private float SH = Screen.height;
	public GUISkin guiSkin;
	
	private Texture texPause;
	private Texture texFire;
	private Texture texSnipper;
	private Texture texRL;
	private Texture texDifGun;
	private Texture targetPointer;
	private Texture texDReload;
	private Texture clockBG;
	private Texture clockFG;
	private Texture texResume;
	private Texture texRestart;
	private Texture texMenu;
	private Texture texBG;
	private Texture checkpointClear;
	private Texture texZombie;
	private Texture texSecGun;
	private Texture pause;
	
	public GameObject cameraPos;
	public Vector3 cameraVec;
	/// <summary>
	/// Weapon ids compared against SelWeapon; the buttons in DrawGamePlayGUI assign them.
	/// </summary>
	public int WEAPON_TT = 1;
	public int WEAPON_GUN = 2;
	public int WEAPON_RL = 3;
	public int SelWeapon = 2;	// Selection of fire weapon
	
	Rect rectFire;
	
	public CharacterController character ;
	public FirstPersonControl fpcScript ;
	public RadarSystem radarScript ;
	
	public bool isPlayBirdsAudio = false;
	public bool isPlayCrowAudio = false;
	public bool isPlayWindCrossingAudio = false;
	public bool isbreathe = false;
	
	public MouseLock ismounslock;
	/// <summary>
	/// Result of the aiming ray cast in DrawGamePlayGUI, kept apart from hit so that checkHit does
	/// not overwrite it.
	/// </summary>
	public RaycastHit hit3;
	
	/// <summary>
	/// Dwell timer for auto-fire: 0 means no enemy is being tracked. Otherwise it holds the level
	/// time after which firing may start.
	/// </summary>
	public float time;

	// Use this for initialization
	void Start()
	{
		((MouseLock)GetComponent(typeof(MouseLock))).enabled = false;
		
		// The rocket count depends on the level, and the same 4, 6 and 7 appear as totals in the
		// rocket labels.
		if (Application.loadedLevelName == "level3")
			counterRL = 4;
		
		if (Application.loadedLevelName == "level4")
			counterRL = 6;
		
		if (Application.loadedLevelName == "level5")
			counterRL = 7;
		// Each of these methods re-invokes itself. Birds repeat every 15 s after the first call at
		// 1 s, crows every 20 s and wind every 9 s.
		Invoke("ForBirdsAudio", 1);
		Invoke("ForCrowAudio", 20);
		Invoke("ForWindCrossingAudio", 9);
		
		SelWeapon = WEAPON_GUN;	// Set default weapon
	
		
		// With a 1280x720 screen this gives x = 1280 - 170.64 = 1109.36, y = 72, and a square of
		// side 155.52.
		rectFire = new Rect ((SW - (SH * 0.237f)), (SH - (SH * 0.9f)), SH*0.216f, SH*0.216f);
		SPlayerProperties.loadPlayerProperties();
		loadResources();
		
		// Font sizes scale with the screen height; at 720 px styles 0 and 1 get 25 and 39. OnGUI
		// later overrides style 2 with Screen.width/40.
		guiSkin.customStyles[0].fontSize  = (int)(SH *  0.035);
		guiSkin.customStyles[1].fontSize  = (int)(SH *  0.055);
		guiSkin.customStyles[2].fontSize  = (int)(SW *  0.05);
	}
	
	/// <summary>
	/// Loads HUD textures by asset name from a Resources folder; a name with no matching asset
	/// leaves its field null.
	/// </summary>
	public virtual void loadResources()
	{
		
		texPause = (Texture)Resources.Load("texPause", typeof(Texture));
		texFire = (Texture)Resources.Load("texFire", typeof(Texture));
		texSnipper = (Texture)Resources.Load("texSnipper", typeof(Texture));
		texRL = (Texture)Resources.Load("texRL", typeof(Texture));
		texSecGun = (Texture)Resources.Load("texSecGun", typeof(Texture));
		texDifGun = (Texture)Resources.Load("texDifGun", typeof(Texture));
		texSnipper = (Texture)Resources.Load("texSnipper", typeof(Texture));
		targetPointer = (Texture)Resources.Load("targetPointer", typeof(Texture));

		texResume = (Texture)Resources.Load("texResume", typeof(Texture));
		texRestart = (Texture)Resources.Load("texRestart", typeof(Texture));
		texMenu = (Texture)Resources.Load("texMenu", typeof(Texture));
		texBG = (Texture)Resources.Load("texBG", typeof(Texture));
		
		pause = (Texture)Resources.Load("paused", typeof(Texture));
	}
	
	// Update is called once per frame
	void Update()
	{
		
		// Once health drops below 500 the flag stays true; nothing in this class clears it.
		if(PlayerProperties.playerHealth <500 )
			isbreathe = true;
		

		if (!SPlayerProperties.GunTT.animation.isPlaying && SelWeapon == WEAPON_TT)
		{
		
			Vector3 pPos = character.transform.position;
			pPos.y = character.transform.position.y;
			character.transform.position = pPos;
		}

	}
	
	void OnGUI()
	{
		GUI.skin = guiSkin;

		// Recomputed on every GUI pass from the current width; at 1280 px styles 2 to 5 get 32,
		// 128, 25 and 32.
		guiSkin.customStyles[2].fontSize = Screen.width/40;
		guiSkin.customStyles[3].fontSize = Screen.width/10;
		
		guiSkin.customStyles[4].fontSize = Screen.width/50;
		guiSkin.customStyles[5].fontSize = Screen.width/40;

		if(!gameGUI.stopescene)
		{
			// Draws one crosshair centred in each half of the screen. With a 128x128 texture on
			// 1280x720, the left one is at (285.4, 322.4) with size 64.
			GUI.DrawTexture(new Rect (
					(SW/4) - (targetPointer.width/3.7f),
					(SH/2) - (targetPointer.height/3.4f),targetPointer.width/2,targetPointer.height/2), targetPointer);
			
			GUI.DrawTexture(new Rect (
					(SW*0.75f) - (targetPointer.width/3.7f),
					(SH/2) - (targetPointer.height/3.4f),targetPointer.width/2,targetPointer.height/2), targetPointer);
		}

		DrawGamePlayGUI();
	}
	
	public virtual void DrawPauseDialog()
	{
	}
	
	public virtual void DrawGamePlayGUI()
	{

		// Unity can call OnGUI several times per frame, once for each GUI event, so the raycast
		// and fire checks below may run more than once in a frame.
		if(!gameGUI.stopescene)
		{
			fpcScript.enabled = true;
			radarScript.enabled = true;
		
			JoystickBG.SetActive(true);
			JoystickGameObj.SetActive(true);
			touchPad.SetActive(true);
		
			print ("levelname "+Application.loadedLevelName);
			// Levels 1 and 2 offer TT and machine gun. Each button appears twice, at 3% and 53% of
			// the width, and either copy of a pair selects the same weapon.
			if(Application.loadedLevelName == "level1" || Application.loadedLevelName == "level2")
			{
				if (GUI.Button (new Rect (SW * 0.03f,
						(SH  * 0.27f),
						SH*0.265f,
						SH * 0.116f), texDifGun, guiSkin.customStyles[5])) 
				{
					
					SelWeapon = WEAPON_TT;
					changeWeapon();
				}
			
				if (GUI.Button (new Rect (SW * 0.53f,
					(SH * 0.27f),
					SH*0.265f,
					SH * 0.116f), texDifGun, guiSkin.customStyles[5]))  
				{
					
					SelWeapon = WEAPON_TT;
					changeWeapon();
				}
			
				if (GUI.Button (new Rect (SW * 0.03f,
					(SH * 0.42f),
					SH*0.265f,
					SH * 0.116f), texSecGun, guiSkin.customStyles[5]))  
				{
					SelWeapon = WEAPON_GUN;
					changeWeapon();
				}
			
				if (GUI.Button (new Rect (SW * 0.53f,
					(SH * 0.42f),
					SH * 0.265f,
					SH * 0.116f), texSecGun, guiSkin.customStyles[5])) 
				{
					
					SelWeapon = WEAPON_GUN;
					changeWeapon();
				}						
			
				GUI.Label (new Rect (SW*0.06f,
				                     SH*0.32f,
				                     SH*0.25f,SH*0.25f), "" + DplayerGunBurst+  " / ∞" , guiSkin.customStyles[4]);
			
				GUI.Label (new Rect (SW*0.56f,
				                     SH*0.32f,
				                     SH*0.25f,SH*0.25f), "" + DplayerGunBurst +" / ∞", guiSkin.customStyles[4]);
				
				GUI.Label (new Rect (SW*0.06f,
				                     SH*0.46f,
				                     SH*0.25f,SH*0.25f), "" + playerGunBurst+   " / " + countReload, guiSkin.customStyles[4]);
								
				GUI.Label (new Rect (SW*0.56f,
				                     SH*0.46f,
				                     SH*0.25f,SH*0.25f), "" + playerGunBurst +" / " + countReload, guiSkin.customStyles[4]);	
			}
			
			// Levels 3 to 5 swap the TT for the rocket launcher, and the rocket label shows
			// counterRL against that level's starting count.
			if(Application.loadedLevelName == "level3" || Application.loadedLevelName == "level4" || Application.loadedLevelName == "level5")
			{
			
				if (GUI.Button (new Rect ((SW  * 0.03f),
						(SH * 0.27f),
						SH*0.265f,
						SH*0.116f), texSecGun, guiSkin.customStyles[5])) 
				{
					SelWeapon = WEAPON_GUN;
					changeWeapon();
				}
			
				if (GUI.Button (new Rect ((SW * 0.53f),
					(SH * 0.27f),
					SH*0.265f,
					SH*0.116f), texSecGun, guiSkin.customStyles[5])) 
				{
					SelWeapon = WEAPON_GUN;
					changeWeapon();
				}
			
				if (GUI.Button (new Rect ((SW * 0.03f),
					(SH * 0.42f),
					SH*0.265f,
					SH * 0.116f), texRL, guiSkin.customStyles[5]))
				{
					SelWeapon = WEAPON_RL;
					changeWeapon();
				}			
			
				if (GUI.Button (new Rect (SW * 0.53f,
					(SH * 0.42f),
					SH*0.265f,
					SH* 0.116f), texRL, guiSkin.customStyles[5])) 
				{ 
					SelWeapon = WEAPON_RL;
					changeWeapon();
				}
				
				GUI.Label (new Rect (SW*0.06f,SH*0.34f,
				                     SH*0.25f,SH*0.25f), "" + playerGunBurst+   " / " + countReload, guiSkin.customStyles[4]);
								
				GUI.Label (new Rect (SW*0.56f,SH*0.34f,
				                     SH*0.25f,SH*0.25f), "" + playerGunBurst +" / " + countReload, guiSkin.customStyles[4]);	
				
				if(Application.loadedLevelName == "level3")
				{
					GUI.Label (new Rect (SW*0.06f,SH*0.48f,
					                     SH*0.25f,SH*0.25f), "" + counterRL+   " / " + 4 , guiSkin.customStyles[4]);
					
					GUI.Label (new Rect (SW*0.56f,SH*0.48f,
					                     SH*0.25f,SH*0.25f), "" + counterRL +" / " + 4, guiSkin.customStyles[4]);
				}
				if(Application.loadedLevelName == "level4")
				{
					GUI.Label (new Rect (SW*0.06f,SH*0.48f,
					                     SH*0.25f,SH*0.25f), "" + counterRL+   " / " + 6 , guiSkin.customStyles[4]);
					
					GUI.Label (new Rect (SW*0.56f,SH*0.48f,
					                     SH*0.25f,SH*0.25f), "" + counterRL +" / " + 6 , guiSkin.customStyles[4]);
				}
				if(Application.loadedLevelName == "level5")
				{
					GUI.Label (new Rect (SW*0.06f,SH*0.48f,
					                     SH*0.25f,SH*0.25f), "" + counterRL+   " / " + 7 , guiSkin.customStyles[4]);
					
					GUI.Label (new Rect (SW*0.56f,SH*0.48f,
					                     SH*0.25f,SH*0.25f), "" + counterRL +" / " + 7, guiSkin.customStyles[4]);
				}
			}

			Debug.DrawLine(gameObject.GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f,0.5f,0)), hit3.point,Color.red);
			
			// Casts from the centre of this object's own camera along its forward axis with no
			// distance limit. checkHit uses Camera.main instead.
			if (Physics.Raycast(gameObject.GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f,0.5f,0)), transform.forward, out hit3))
			{
				print ("in body");
				 if(hit3.collider.tag.Equals("StaticEnemyRifle")
					|| hit3.collider.tag.Equals("SniperEnemy")||
						hit3.collider.tag.Equals("StaticEnemyGun")
						||hit3.collider.tag.Equals("SniperLyingEnemy")
						)
				{
					 // Starts the dwell timer only on the first pass that sees an enemy. For
					 // example, if the ray lands on one at 10.0 s, time becomes 10.4 and firing
					 // can begin after that.
					 if (time == 0)
					 {
						 print ("in body111111111");
						time = Time.timeSinceLevelLoad + 0.4f;
					 }
				}

				// The else below binds to the inner tag test. Leaving the enemy before the 0.4 s
				// have passed keeps the timer, so it is only reset when it has expired and the ray
				// is off an enemy. PatrolEnemy is not in this list, so it never starts auto-fire
				// even though checkHit damages it.
				if(time != 0 && !(time >= Time.timeSinceLevelLoad))
				if(hit3.collider.tag.Equals("StaticEnemyRifle")
						|| hit3.collider.tag.Equals("SniperEnemy")||
							hit3.collider.tag.Equals("StaticEnemyGun")
							||hit3.collider.tag.Equals("SniperLyingEnemy")
							)
				{
					
					// The flame is spawned on every qualifying pass, even if no weapon condition
					// below holds, and is destroyed almost at once.
					GameObject flam = (GameObject) Instantiate (gunFireFlame,gunFireFlamePos.transform.position,gunFireFlamePos.transform.rotation);
					Destroy(flam,0.000007f);
					
					// For TT, a playing firing or reload animation blocks the next shot, so the
					// clip length sets the fire rate.
					if (SelWeapon == WEAPON_TT && (DtimeReload >= 0 && DplayerGunBurst > 0) && !SPlayerProperties.GunTT.animation.isPlaying)
					{
						gameObject.layer = 1;
						// The Ignore Raycast layer takes this object out of default raycasts such
						// as the one in checkHit. CameraJerk puts it back on Default only in its
						// TT branch.
						gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
						StartCoroutine( CameraJerk() );
					}

					// The machine gun fires only after the reload window, with rounds in the burst
					// and its animation idle, so the length of the Fire clip sets the fire rate.
					if (SelWeapon == WEAPON_GUN && ((!(Time.time <= timeReload)) 
							&& (!(Time.time<=timeReload))  && countReload >= 0
								&& playerGunBurst > 0 && !SPlayerProperties.GunMachine.animation.isPlaying)
					)
					{
						gameObject.layer = 1;
						gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
						StartCoroutine( CameraJerk() );
					}

					if (SelWeapon == WEAPON_RL )
					{
						// Allows at most one rocket attempt per whole-second step. At Time.time
						// 12.7, DFireTime becomes 13, so the next attempt comes just after 13.0 s.
						// With no rockets left, the step only advances the timer.
						if(counterRL <= 0 && !( Time.time <= DFireTime))
						{
							DFireTime = (int)Time.time + 1;
												
						}
						else if(!( Time.time <= DFireTime) )
						{
							DFireTime = (int)Time.time + 1;
							StartCoroutine( CameraJerk() );
						}
					}
				}
				else
					 time = 0;
			}
			else
			{
				 time = 0;
			}
		}
	}
	
	/// <summary>
	/// Fires one shot of the selected weapon. Only the rocket branch waits, and only after a rocket
	/// reload.
	/// </summary>
	public virtual IEnumerator CameraJerk()
	{

		// GUN
		if (SelWeapon == WEAPON_GUN)
		{
			// The Fire animation plays even with an empty burst, which also holds off the next
			// shot in DrawGamePlayGUI.
			SPlayerProperties.GunMachine.animation.Play("Fire");
			if (playerGunBurst > 0)
			{
				AudioSource.PlayClipAtPoint (FireSound, transform.position);
				playerGunBurst--;
				checkHit();
				 Vector3 pPos = character.transform.position;
				// The character's height is set from this object's height plus a small offset
				// after each shot.
				pPos.y = transform.position.y+0.05f;
				character.transform.position = pPos;
			}
			// Reload after burst empties
			if ((!(Time.time <= timeReload)) && playerGunBurst <= 0 && countReload > 0)
			{	
				ReloadWeapon();
			}
		}
		
		// TT GUN
		if (SelWeapon == WEAPON_TT)
		{
			//  CoolDown Fire time for TT gun
			
			DFireTime = (int)(Time.time + 0.5f);
			
			if (DplayerGunBurst > 0)
			{
				
				
				SPlayerProperties.GunTT.animation.Play("TTFire");
				AudioSource.PlayClipAtPoint (TTFireSound, transform.position);
				checkHit();
				
				Vector3 pPos = character.transform.position;
				pPos.y = transform.position.y;
				character.transform.position = pPos;
				DplayerGunBurst--;
				
				if (DplayerGunBurst <= 0)
					ReloadWeapon();
			}
			
			// Undoes the Ignore Raycast move made before a TT shot; the final NameToLayer value is
			// the one that applies.
			gameObject.layer = 2;
			gameObject.layer = LayerMask.NameToLayer("Default");
		}
		
		// ROCKET LAUNCHER
		if (SelWeapon == WEAPON_RL)
		{
		
			rocket.rigidbody.isKinematic = false;
			// counterRL drops on every call. rlGunBurst only limits checkHit and the reload: with
			// 3 at start, shots one to three each call checkHit, the third triggers a reload that
			// sets it to 1, and from then on every shot reloads and waits one second.
			counterRL = counterRL - 1;
			AudioSource.PlayClipAtPoint (RLFireSound, transform.position);
			
			prefebRLPartical.gameObject.SetActive(true);
			
			prefebRL = (GameObject) Instantiate (rlRocket,rlRocket.transform.position,rlRocket.transform.rotation);
			// TransformDirection turns the local force into world space, so the rocket flies
			// mostly along this object's forward axis.
			prefebRL.rigidbody.AddForce( transform.TransformDirection(new Vector3(-75, 75, 5000)));
			
			 Vector3 pPos = character.transform.position;
			pPos.y = transform.position.y+0.035f;
			character.transform.position = pPos;
			
			if (rlGunBurst > 0)
			{
				checkHit();
				print ("true");
				rlGunBurst--;
			}

			if (rlGunBurst <= 0)
			{
				rlRocket.gameObject.SetActive(false);
				
				ReloadWeapon();
				
				rocket.rigidbody.isKinematic = true;
				yield return new WaitForSeconds (1.0f);
				rlRocket.gameObject.SetActive(true);
			}
			
			// This comes after the one-second wait, so it hides the rocket model again when the
			// last rocket is gone, overriding the re-show above.
			if(counterRL == 0)
				rlRocket.gameObject.SetActive(false);
		}

	}
	
	/// <summary>
	/// Hides all three weapon models and then shows the one for SelWeapon. timeReload is set only
	/// by machine-gun reloads, but it also blocks showing the TT, so switching during that reload
	/// leaves no gun visible.
	/// </summary>
	public virtual void changeWeapon()
	{
		// Change gun objects here
		SPlayerProperties.GunTT.SetActive(false);
		SPlayerProperties.GunMachine.SetActive(false);
		SPlayerProperties.RL.SetActive(false);
		
		isRL = false;
		if (SelWeapon == WEAPON_RL)
		{
			isRL = true;
			SPlayerProperties.RL.SetActive(true);
		}
		if (SelWeapon == WEAPON_TT && !(Time.time <= timeReload))
		{
			// Choosing the TT stores 1 under "SelectedGun" and saves the prefs at once.
			PlayerPrefs.SetInt("SelectedGun", 1);
			PlayerPrefs.Save();
			SPlayerProperties.GunTT.SetActive(true);
		}
		
		if (SelWeapon == WEAPON_GUN && !(Time.time <= timeReload))
			SPlayerProperties.GunMachine.SetActive(true);
	}

	public virtual void ReloadWeapon()
	{
		if (SelWeapon == WEAPON_GUN)
		{
			// The reload sound plays only when the "SoundOn" pref holds the exact string "True".
			if(PlayerPrefs.GetString("SoundOn") == "True")
			AudioSource.PlayClipAtPoint (ReloadSound, transform.position);
			SPlayerProperties.GunMachine.animation.Play("Reload");
			timeReload = (int)Time.time + 4;
			isReloadSec = true;
			// Each reload takes a full 30 from the reserve, whatever was left in the burst.
			countReload = countReload - 30;
			playerGunBurst = 30;
		}
		if (SelWeapon == WEAPON_TT)
		{
			SPlayerProperties.GunTT.animation.Play("TTReload");
			// The TT refills to 8 with no reserve cost, so its label shows an unlimited total.
			DplayerGunBurst = 8;
		}
		if (SelWeapon == WEAPON_RL)
		{
			prefebRLPartical.gameObject.SetActive(false);
			// Sets up one checked shot before the next rocket reload; see the trace in CameraJerk.
			rlGunBurst = 1;
		}
	}

	public virtual void checkHit()
	{
		// Casts from the centre of the main camera's viewport with no distance limit or layer mask
		// argument.
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
	
		if (Physics.Raycast(ray,out hit))
		{
			if (SelWeapon == WEAPON_TT || SelWeapon == WEAPON_GUN)
			{
				Debug.DrawLine (transform.position, hit.point, Color.red);
				
				print (hit.collider.tag);
				string hitTag = hit.collider.tag;
				// An unseen collider starts at 2 hits. Trace: the first hit on a rifle enemy loads
				// 2, the Hit method leaves 1, and 1 is stored. The second hit loads 1, reaches 0,
				// kills the enemy and resets to 2.
				enemyPower = enemyPowers.Contains(hit.collider) ? (int)enemyPowers[hit.collider] : 2;
				if ( hitTag == "StaticEnemyRifle")
				{
					HitStaticEnemyRifle();
					
				}
				else if ( hitTag == "StaticEnemyGun")
				{
					HitStaticEnemyGun();
				}
				else if ( hitTag == "PatrolEnemy")
				{
					HitStaticEnemyRifle();
				}
				else if ( hitTag == "SniperLyingEnemy")
				{
					
					HitSniperLyingEnemy();
				}
				else if ( hitTag == "SniperEnemy" )
				{
					HitSniperEnemy();
				}
				else if ( hitTag == "Terrain" )
				{
					GameObject burst = (GameObject) Instantiate (dirtEffect,hit.point,this.transform.rotation);
					Destroy(burst,0.7f);
				}
				// METAL
				else if ( hitTag == "Metal" )
				{
					GameObject burst = (GameObject) Instantiate (metalEffect,hit.point,this.transform.rotation);
					Destroy(burst,1);
					AudioSource.PlayClipAtPoint (metalSound, transform.position);
				}
				else if ( hitTag == "metalblast" )
				{
					GameObject burst = (GameObject) Instantiate (metalEffect,hit.point,this.transform.rotation);
					Destroy(burst,1);
					AudioSource.PlayClipAtPoint (metalSound, transform.position);
				}
				else if ( hitTag == "TankBody")
				{
					GameObject burst = (GameObject) Instantiate (metalEffect,hit.point,this.transform.rotation);
					Destroy(burst,1);
					AudioSource.PlayClipAtPoint (metalSound, transform.position);
					
				}
				else if ( hitTag == "Concrete" )
				{
					GameObject burst = (GameObject) Instantiate (concreteEffect,hit.point,this.transform.rotation);
					Destroy(burst,0.7f);
				}
				else if ( hitTag == "Building" )
				{
					GameObject burst = (GameObject) Instantiate (concreteEffect,hit.point,this.transform.rotation);
					Destroy(burst,0.7f);
				}
				else if ( hitTag == "Dirt" )
				{
					GameObject burst = (GameObject) Instantiate (dirtEffect,hit.point,this.transform.rotation);
					Destroy(burst,1);
				}
				else if ( hitTag == "Health" )
				{
					
					// A Health pickup sets the health value directly rather than adding to it, and
					// is then hidden.
					PlayerProperties.playerHealth = 999.9999f;
					hit.collider.gameObject.SetActive(false);
				}
				// Stored for every collider this branch hits, terrain and walls included, so the
				// table gains an entry for each distinct collider.
				enemyPowers[hit.collider] = enemyPower;
			}
			
			if (SelWeapon == WEAPON_RL)
			{
				Debug.DrawLine (transform.position, hit.point, Color.red);
				
				string hitTag = hit.collider.tag;
				
				// For rockets, wall1 and wall2 stop with no effect, while wall3 only spawns a
				// concrete burst.
				if ( hitTag == "wall1")
				{
					
					return;
				}
				else if ( hitTag == "wall2")
				{
					return;
				}
				else if ( hitTag == "wall3")
				{
					GameObject burst = (GameObject) Instantiate (concreteEffect,hit.point,this.transform.rotation);
					Destroy(burst,0.7f);
					return;
				}
				else if ( hitTag == "metalblast")
				{
					// Armoured targets are removed 5 s after the hit, together with their effect;
					// only TankBody adds to the tank score.
					GameObject burst = (GameObject) Instantiate (tankeffect,hit.point,this.transform.rotation);
					Destroy(burst,5);
					Destroy(hit.collider.gameObject,5);
					
				}
				else if ( hitTag == "TankBody")
				{
					GameObject burst = (GameObject) Instantiate (tankeffect,hit.point,this.transform.rotation);
					Destroy(burst,5);
					
					Destroy(hit.collider.gameObject,5);
					
					gameGUI.currentTankscore ++;
				}
				else if ( hitTag == "Concrete" )
				{
					GameObject burst = (GameObject) Instantiate (concreteEffect,hit.point,this.transform.rotation);
					Destroy(burst,0.7f);
					
				}
				else if ( hitTag == "Terrain" )
				{
					GameObject burst = (GameObject) Instantiate (dirtEffect,hit.point,this.transform.rotation);
					Destroy(burst,1);
					
					// Hitting terrain hides the rocket model.
					rlRocket.gameObject.SetActive(false);
				}
				else if ( hitTag == "Building" )
				{
				}
			}
		}
	}
	
	public virtual void HitStaticEnemyRifle()
	 {
	     	// enemyPower holds the hits left for the enemy that checkHit loaded it for.
	     	enemyPower--;
	    	 if (enemyPower == 0)
	   	{
	 	    hit.collider.enabled = false;
	 	    // Stops the enemy's movement script only on the fatal hit. PatrolEnemy hits also reach
	 	    // here, so those objects are looked up for the same component.
	 	    if (((Riffle_moving_script)(hit.collider.gameObject.GetComponent(typeof(Riffle_moving_script)))).enabled)
	   	    ((Riffle_moving_script)(hit.collider.gameObject.GetComponent(typeof(Riffle_moving_script)))).enabled = false;
	   	     petrolbehvoiur.petrolbehvr = true;

	      // Random.Range with int bounds excludes the upper bound, so this picks 0 or 1 with equal
	      // chance. Value 1 gives the slower back fall with blood, removed after 2.9 s; value 0
	      // gives the belt fall, removed after 3.55 s.
	      int random = UnityEngine.Random.Range(0,2);
	      if(random == 1)
	      {
	       GameObject burst = (GameObject) Instantiate (bloodEffect,hit.point,this.transform.rotation);
	       Destroy(burst,0.5f);
	       
	       PlayAudioClip(enemyDie1,hit.point, 1f, 15f);
	       
	       hit.collider.gameObject.animation["MG_Die_on_back"].layer = 3;
	       hit.collider.animation["MG_Die_on_back"].speed = 0.19f;
	       hit.collider.gameObject.animation.Play("MG_Die_on_back");
	       Destroy(hit.collider.gameObject,2.9f);

	       gameGUI.currentscore ++;
	      }
	      else
	      {
	       
	       PlayAudioClip(enemyDie2,hit.point, 1f, 25f);
	       hit.collider.gameObject.animation["MG_Die_on_belt"].layer = 4;
	       hit.collider.animation["MG_Die_on_belt"].speed = 0.8f;
	       hit.collider.gameObject.animation.Play("MG_Die_on_belt");
	       Destroy(hit.collider.gameObject,3.55f);
	       gameGUI.currentscore ++;
	      }

	     // Resets for the next enemy; checkHit then stores this 2 under the dead collider.
	     enemyPower = 2;
	   }	    
	 }
	
	public virtual void HitStaticEnemyGun()
	{
		enemyPower--;
		if (enemyPower == 0)
		{
			// Disabling the collider lets later rays pass through the dying enemy, so it cannot be
			// scored twice.
			hit.collider.enabled = false;
			audio.PlayOneShot( enemyDie1 , 2.0F);

			    if (((moving_script)(hit.collider.gameObject.GetComponent(typeof(moving_script)))).enabled)
			    ((moving_script)(hit.collider.gameObject.GetComponent(typeof(moving_script)))).enabled = false;
			    
			
			   petrolbehvoiur.petrolbehvr = true;
			
			
			int random = UnityEngine.Random.Range(0,2);

			// Here 0 picks the blood variant; the rifle enemy uses 1 for it.
			if(random == 0)
			{
				GameObject burst = (GameObject) Instantiate (bloodEffect,hit.point,this.transform.rotation);
				Destroy(burst,0.5f);

				PlayAudioClip(enemyDie1,hit.point, 1f, 15f);

				hit.collider.gameObject.animation["Die_knocked_backward"].layer = 3;
				hit.collider.animation["Die_knocked_backward"].speed = 0.19f;
				hit.collider.gameObject.animation.Play("Die_knocked_backward");
				Destroy(hit.collider.gameObject,2.9f);

				gameGUI.currentscore ++;
			}
			else
			{
				PlayAudioClip(enemyDie2,hit.point, 1f, 25f);
				hit.collider.gameObject.animation["Daying_on_belt"].layer = 4;
				hit.collider.animation["Daying_on_belt"].speed = 0.8f;
				hit.collider.gameObject.animation.Play("Daying_on_belt");
				Destroy(hit.collider.gameObject,3.55f);
				gameGUI.currentscore ++;
			}

			enemyPower = 2;
		}
	}
	
	public virtual void HitSniperLyingEnemy()
	{
		// Blood spawns on every hit, not only the fatal one.
		GameObject burst = (GameObject) Instantiate (bloodEffect,hit.point,this.transform.rotation);
		Destroy(burst,0.5f);
		enemyPower --;
		
		// Unlike the other enemies, the movement script is turned off and the shared flag is set
		// on the first hit, even if it is not fatal.
		if (((sniper_moving_script)(hit.collider.gameObject.GetComponent(typeof(sniper_moving_script)))).enabled)
			    ((sniper_moving_script)(hit.collider.gameObject.GetComponent(typeof(sniper_moving_script)))).enabled = false;
		petrolbehvoiur.petrolbehvr = true;
		
		if (enemyPower == 0)
		{
			hit.collider.enabled = false;
			audio.PlayOneShot( enemyDie1 , 2.0F);
			
			
			PlayAudioClip(enemyDie1,hit.point, 1f, 15f);
			
			hit.collider.gameObject.animation["MFT_Daying_on_belt"].layer = 3;
			hit.collider.animation["MFT_Daying_on_belt"].speed = 0.8f;
			hit.collider.gameObject.animation.Play("MFT_Daying_on_belt");
			Destroy(hit.collider.gameObject,3.55f);

			gameGUI.currentscore ++;
			enemyPower = 2;
		}
	}
	
	/// <summary>
	/// The sniper takes blood on every hit and dies at zero, without touching any movement script
	/// or the shared flag.
	/// </summary>
	public virtual void HitSniperEnemy()
	{
		GameObject burst = (GameObject) Instantiate (bloodEffect,hit.point,this.transform.rotation);
		Destroy(burst,0.5f);
		enemyPower --;
		if (enemyPower == 0)
		{
			hit.collider.enabled = false;
			audio.PlayOneShot( enemyDie1 , 2.0F);
			

			PlayAudioClip(enemyDie2,hit.point, 1f, 15f);

			hit.collider.gameObject.animation["MRG_Daying_on_belt"].layer = 3;
			hit.collider.animation["MRG_Daying_on_belt"].speed = 0.8f;
			hit.collider.gameObject.animation.Play("MRG_Daying_on_belt");
			Destroy(hit.collider.gameObject,3.55f);
			
			gameGUI.currentscore ++;
			enemyPower = 2;
		}
	}
	/// <summary>
	/// Spawns smoke and fire at the position of the collider from the latest checkHit ray, so hit
	/// must be current when this is called.
	/// </summary>
	public virtual void BuildingFire()
	{
		Instantiate (prefabBuildingSmoke,hit.collider.transform.position,hit.collider.transform.rotation);
		Instantiate (prefabBuildingFire,hit.collider.transform.position,hit.collider.transform.rotation);
	}
	
	public virtual void ForBirdsAudio()
	{
		isPlayBirdsAudio = true;
		Invoke("ForBirdsAudio", 15);
	}
	
	public virtual void ForCrowAudio()
	{
		isPlayCrowAudio = true;
		Invoke("ForCrowAudio", 20);
	}
	
	public virtual void ForWindCrossingAudio()
	{
		isPlayWindCrossingAudio = true;
		Invoke("ForWindCrossingAudio", 9);
	}
	
	public virtual void GameEndWrongly()
	{	
		PlayerProperties.playerHealth = 0;
	}
	
	/// <summary>
	/// Plays the clip twice: once from a temporary object at the given position with the given
	/// minimum distance, and once on this object's own AudioSource at volume 2.
	/// </summary>
	public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume, float distance)
    {
			
		GameObject go = new GameObject("One shot audio");
        go.transform.position = position;
       
        AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
        source.clip = clip;
        source.volume = volume;

        source.minDistance = distance;
         source.Play();
          
          audio.PlayOneShot( clip , 2.0F);
          
        // The temporary object is destroyed when the clip ends, so the returned source is only
        // valid for that long.
        Destroy(go, clip.length);
        return source;
    }
	
	public virtual IEnumerator Load()
	{
	   // Starts the platform's large busy indicator and then waits zero seconds.
	   Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		 yield return new WaitForSeconds (0);
	}
	
	public virtual void Main()
	{
		return;
	}
}
