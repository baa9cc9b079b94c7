/*
 * Runs a level's timed HUD and its end-of-level outcome. Start resets the shared static flags and
 * scores and loads the styles and textures. Each OnGUI pass then advances the clock through
 * showgui and checks it against timeDuration. While show is true, it draws the health bar and
 * enemy and tank counters through showhud and healthbar. Meeting both kill targets schedules
 * completlevel, health under 1 sets kill, and the clock running out sets timeOver. showgui turns
 * whichever of these holds into a stopped scene with the failed or complete panel shown, and every
 * HUD element is drawn twice, once on each half of the screen.
 */
using UnityEngine;

[System.Serializable]
public class gameGUI : MonoBehaviour {
	private float SW = Screen.width;
	private float SH = Screen.height;
	public float currentHealth;
	private int btnHealthWidth;
	private int btnHealthHeight;
	private int btnHealthY;
	private int btnHealthX;	
	private Texture clockBG;
	private Texture clockFG;
	public GUIStyle labels;
	private double startTime;
	private int timeLeft;
	private double timer;
	/// <summary>
	/// Static so other scripts can add kills without a reference to this object; Start sets it and
	/// currentTankscore back to zero because static fields keep their values when a scene is loaded
	/// again.
	/// </summary>
	public static int currentscore;
	public int targetscore = 5;
	public int Tanktargetscore = 1;
	public static int currentTankscore;
	private int w;
	private int h;
	private int pauseTime;
	public bool timeOver = false;
	/// <summary>
	/// kill, stopescene and levelcomplet are static and are reset in Start for the same reason; any
	/// script can set kill or read stopescene.
	/// </summary>
	public static bool kill;
	public bool show = true;
	public static bool stopescene;
	private bool ispaused = false;
	public static bool levelcomplet;
	public GameObject levelFailed;
	public GameObject levelComplete;
	public GameObject cameraUI;
	private Texture2D levelfailedtxture;
	private Texture2D TitleTexture;
	private Texture2D LevelPausedTexture;
	public GUIStyle RestartButtonStyle;
	public GUIStyle LevelsButtonStyle;
	public GUIStyle NextButtonStyle;
	public GUIStyle ResumeButtonStyle;
	public GUIStyle PausedButtonStyle;
	public double timeDuration = 160;
	public AudioClip onbuttonclick;
	private Rect GroupRect;
	private Rect pauseRect;
	private float time1 ;
	public bool ishyzpAds = true;
	private bool isleadAds = true;
	private bool isDeathAds = true;
	
	/// <summary>
	/// Clears the stored ishyzpAds flag so that an end state in showgui can set it to 1 again, once
	/// for this level.
	/// </summary>
	public void Awake() {
		startTime = Time.time;
		PlayerPrefs.SetInt("ishyzpAds",0);
		PlayerPrefs.Save();
	}
	
	public void Start() {
		Time.timeScale = 1f;  			
		timeOver = false;
		levelcomplet = false;
		stopescene = false;
		RadarSystem.showmap = false;
		kill = false;
		show = true;
		ispaused = false;
		levelFailed.active=false;
		levelComplete.active=false;
		cameraUI.active=false;
		currentscore = 0;
		currentTankscore = 0;
		currentHealth = 100;
		// Health bar sizes scale with screen height only, while the bar positions use SW; SW and
		// SH are read once when the component is created.
		btnHealthWidth = (int)(SH * 0.332f);
		btnHealthHeight = (int)(SH * 0.043f);
		btnHealthY = (int)(SH * 0.02f);
		btnHealthX = (int)(SW * 0.065f);
		clockBG = Resources.Load("clockBG") as Texture;
		clockFG = Resources.Load("clockFG") as Texture;
		labels.normal.textColor = Color.white;
		labels.fontSize = GetWidth(20);
		labels.font = Resources.Load("28 Days Later_0") as Font;
		labels.fontStyle = FontStyle.Bold;
		
		GroupRect = new Rect(0, 0, GetWidth(800), GetHeight(480));
		pauseRect = new Rect(GetWidth(3),GetHeight(5),GetWidth(50),GetHeight(30));		
		
		levelfailedtxture = Resources.Load("failed-frame") as Texture2D;
		TitleTexture = Resources.Load("level-cmplted-frame") as Texture2D;
		LevelPausedTexture = Resources.Load("pause-menu-frame") as Texture2D;
		RestartButtonStyle.normal.background = Resources.Load("restart-btn-off") as Texture2D;
		RestartButtonStyle.hover.background = Resources.Load("restart-btn-on") as Texture2D;
		RestartButtonStyle.active.background = Resources.Load("restart-btn-on") as Texture2D;
		
		LevelsButtonStyle.normal.background = Resources.Load("main-menu-btn-off") as Texture2D;
		LevelsButtonStyle.hover.background = Resources.Load("main-menu-btn-on") as Texture2D;
		LevelsButtonStyle.active.background = Resources.Load("main-menu-btn-on") as Texture2D;
		
		NextButtonStyle.normal.background = Resources.Load("next-btn-off") as Texture2D;
		NextButtonStyle.hover.background = Resources.Load("next-btn-on") as Texture2D;
		NextButtonStyle.active.background = Resources.Load("next-btn-on") as Texture2D;
		
		
		ResumeButtonStyle.normal.background = Resources.Load("resume-btn-off") as Texture2D;
		ResumeButtonStyle.hover.background = Resources.Load("resume-btn-on") as Texture2D;
		ResumeButtonStyle.active.background = Resources.Load("resume-btn-on") as Texture2D;
		
		PausedButtonStyle.normal.background = Resources.Load("pause") as Texture2D;
		PausedButtonStyle.hover.background = Resources.Load("pause") as Texture2D;
		PausedButtonStyle.active.background = Resources.Load("pause") as Texture2D;
	}
	
	public void Update() {
		w = Screen.width;
		h = Screen.height;
		timer = startTime;
		
		
	}	
	
	public void OnGUI() {
		showgui();
		// startTime holds the seconds since level load plus one, set by showgui just above, so
		// with timeDuration 160 timeLeft reaches 0 after about 159 seconds.
		timeLeft = (int)(timeDuration-startTime);
		if(timeLeft <= 0)
			timeOver = true;
		if(show)
		showhud();
	} //end OnGUI()
	
	public void showhud() {
		healthbar();
		
		if (currentscore < targetscore || currentTankscore < Tanktargetscore ) {
			GUI.Box(new Rect(0.01f * w, 0.1f*h, 200, 40), "ENEMIES: "+currentscore+"/"+targetscore, labels);		
			GUI.Box(new Rect(0.51f * w, 0.1f*h, 200, 40), "ENEMIES: "+currentscore+"/"+targetscore, labels);		
			
			GUI.Box(new Rect(0.01f * w, 0.18f*h, 200, 40), "TANKS    : "+currentTankscore+"/"+Tanktargetscore, labels);		
			GUI.Box(new Rect(0.51f * w, 0.18f*h, 200, 40), "TANKS    : "+currentTankscore+"/"+Tanktargetscore, labels);		
		} else if (currentscore >= targetscore && currentTankscore >= Tanktargetscore) {
			// Waits four seconds before completlevel sets levelcomplet; the call is scheduled on
			// each pass while both targets are met, until showgui hides the HUD.
			Invoke("completlevel",4);		
		}
		
	}
	
	public void completlevel() {
		levelcomplet = true;
	}
	
	public void showgui() {		
		// The clock advances only while no end state or pause holds, so after an end it stays
		// frozen and the checks below keep the same outcome on later passes.
		if(!timeOver && !levelcomplet && !ispaused && !kill)
			startTime = Time.timeSinceLevelLoad+1;
		
		// The three end-state blocks exclude each other through their flag checks and rerun on
		// every pass while their state holds; the ishyzpAds guard makes the PlayerPrefs write
		// happen once.
		if(timeOver && !levelcomplet && !ispaused && !kill) {
			show = false;
			stopescene = true;
			RadarSystem.showmap = true;
			audio.Stop ();
			if(ishyzpAds)
			{
			PlayerPrefs.SetInt("ishyzpAds",1);
			PlayerPrefs.Save();
			ishyzpAds = false;
			}
			
			levelFailed.active=true;
			cameraUI.active=true;
		}
		if (!timeOver && levelcomplet && !ispaused && !kill) {
			// Unlocks the next scene: with loaded level 3 this stores the key LockedLevel4 with
			// the value 4.
			PlayerPrefs.SetInt("LockedLevel"+(Application.loadedLevel+1), Application.loadedLevel+1);
			show = false;
			audio.Stop ();
			if(ishyzpAds)
			{
			PlayerPrefs.SetInt("ishyzpAds",1);
			PlayerPrefs.Save();
			ishyzpAds = false;
			}
			levelComplete.active=true;
			cameraUI.active=true;
			stopescene = true;
			RadarSystem.showmap = true;
		}
		if (kill && !timeOver && !levelcomplet && !ispaused) {
			audio.Stop ();
			show = false;
			stopescene = true;
			if(ishyzpAds)
			{
			PlayerPrefs.SetInt("ishyzpAds",1);
			PlayerPrefs.Save();
			ishyzpAds = false;
			}
			RadarSystem.showmap = true;
			levelFailed.active=true;
			cameraUI.active=true;
		}
	}
	public void healthbar() {
		float v;
		// At exactly 1000 the stored currentHealth, 100 after Start, is scaled out of 100, giving
		// a full bar; otherwise the player's health is copied and scaled out of 1000. Health 500
		// with btnHealthWidth 100 gives v = 50 / 1.23, about 40.7 pixels.
		if(PlayerProperties.playerHealth == 1000) {
			v = ((currentHealth / 100) * btnHealthWidth) / 1.23f;	
		} else {
			currentHealth = PlayerProperties.playerHealth;
			v = ((currentHealth / 1000) * btnHealthWidth) / 1.23f;	
		}
		
		// With no health left the bar is not drawn at all; a value below 1 also sets kill, which
		// showgui turns into the failed panel.
		if(PlayerProperties.playerHealth<=0){
		}else{//drawing of the health bar.
			GUI.DrawTexture(new Rect(SW * 0.02f, btnHealthY, btnHealthWidth, btnHealthHeight), clockBG);
			GUI.DrawTexture(new Rect(SW * 0.52f, btnHealthY, btnHealthWidth, btnHealthHeight), clockBG);		
			GUI.DrawTexture(new Rect(SW * 0.038f, btnHealthY + btnHealthY*1.7f, v, btnHealthHeight - btnHealthHeight* 1.6f), clockFG);
			GUI.DrawTexture(new Rect(SW * 0.538f, btnHealthY + btnHealthY*1.7f, v, btnHealthHeight - btnHealthHeight* 1.6f), clockFG);
		}
		if(PlayerProperties.playerHealth < 1){
			kill=true;
		}
					
	} //end healthbar()
	
	/// <summary>
	/// Scales a size given on an 800 by 480 layout to the current screen; on a 960 pixel high
	/// screen GetHeight(30) gives 6.25 percent, that is 60.
	/// </summary>
	public int GetHeight(float value) {
		float percent = (value * 100) / 480;
		return (int)((Screen.height * percent) / 100);
	} //end GetHeight()
		
	public int GetWidth(float value) {
		float percent = (value * 100) / 800;
		return (int)((Screen.width * percent) / 100);
	} //end GetWidth()
	
} //end gameGUI
