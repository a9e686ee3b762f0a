/*
 * Drives the main menu scene. Start reads saved preferences, loads GUI textures into the assigned
 * styles and places the menu rectangles off-screen. OnGUI then picks, on each GUI pass, between
 * the main menu, the quit panel and the store view using the showMainMenu and showExit flags.
 * Update orbits this object around the gunship, blinks four lights by swapping their shaders,
 * mirrors the saved control scheme and opens the quit panel on Escape. The parameterless public
 * methods flip the same flags and GameObjects. ChangeHelicopter cycles the three aircraft,
 * skipping locked ones on the main menu, and saves the choice to PlayerPrefs.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {

public Helicopter_Script HelicopterScript;
private int w;
//width
private int h;
//height
public GamePlayGUI GamePlayGUI;
public GameObject target;
/// <summary>
/// Screen-space rectangle held as an LTRect so LeanTween can move it. Start places it off-screen
/// and MainMenu tweens it into view. The Store, Share, More and Sound rectangles below follow the
/// same pattern.
/// </summary>
private LTRect PlayBtnRect;
private LTRect StoreBtnRect;
private LTRect ShareBtnRect;
private LTRect MoreBtnRect;
private LTRect SoundBtnRect;
/// <summary>
/// Start fills the normal, hover and active backgrounds of these styles from Resources, so any
/// backgrounds set for those states in the Inspector are replaced.
/// </summary>
public GUIStyle PlayGUIStyle;
public GUIStyle StoreGUIStyle;
public GUIStyle MoreGUIStyle;
public GUIStyle ShareGUIStyle;
public GUIStyle SoundGUIStyle;
public GUIStyle NextGUIStyle;
public GUIStyle PrevGUIStyle;
public GUIStyle FacebookTex;
public GUIStyle GooglePlusTex;
public AudioClip ClickSound;
/// <summary>
/// The four lights that Update blinks. The current shader of Redlight1 decides which shader all
/// four get next.
/// </summary>
public GameObject Redlight1;
public GameObject Redlight2;
public GameObject Redlight3;
public GameObject Redlight4;
// animation lights for gunship helicopter
public GameObject GunshipHelicopter;
// gunship helicopter
public GameObject F16Fighter;
// F16 fighter
public GameObject Mi24Helicopter;
// Mi-24 helicopter
private bool showMainMenu = false;
/// <summary>
/// Set, with showMainMenu false, while the quit panel is open. OnGUI checks it before falling back
/// to the store view.
/// </summary>
private bool showExit = false;
//application exit confirmation flag
private float Timer = 0;
//lights animation delay timer variable
private float Timer_Delay = 1.0f;
//lights animation delay variable
private AppLevelData AppLDATA;
// application-level data singleton
private bool animated = false;
//buttons animation condition flag
private bool SoundOn = true;
//sound settings flag
public Shader shaderParticles;
// "Mobile->Particles->VertexLit Blended" shader
public Shader shaderTransparent;
// "Mobile->Transparent->VertexLit" shader
private float rotAngle = 0;
// helicopter rotation variable for store helicopter's location animation
private Vector2 pivotPoint;
// Pivot for helicopter's location animation
public GUIStyle BackBtnGUIStyle;
// back button style
public GUIStyle TextGUIStyle;
// text style
private Texture2D MissilesTex;
// our custom "Missils" texture
private Texture2D RocketsTex;
// our custom "rockets" texture
private Texture2D GunTex;
// our custom "Gun" texture
private Texture2D DropBombsTex;
// our custom "Drop bombs" texture
private Texture2D BigMissileTex;
// our custom "Big Missile" texture
private Texture2D DetailsBgTex;
// our custom "Details background" texture
private string TitleStr;
// helicopter's name
private string DescStr;
// helicopter's description
private string DetailsStr;
// helicopter's details
private string LockedStr;
// helicopter's locked/unlocked state string
private Rect DialogBoxRect;
// upgrade dialog rectangle
private Texture2D DialogBgTex;
// dialog background texture
private Texture2D DialogBoxTex;
// common dialog box texture
private Texture2D ExitTex;
// "exit" button's texture
public GUIStyle YesBtnStyle;
// yes button
public GUIStyle NoBtnStyle;
// no button
public GameObject mainmenuobjects;
public GameObject storeobjects;
public GameObject ControlSettingMenu;
public GameObject settingcontrol;
public GameObject ArrowButtonClicke;
public GameObject leftrotation;
public GameObject righyrotation;
/// <summary>
/// Copy of the ControlSetting preference, refreshed every frame by RotationControlSettingFun: 1 is
/// tilt and 2 is arrows.
/// </summary>
public int Rotationcontrol;
public GameObject TiltButtonClicked;
public GameObject streeing;
public GameObject Streing1;
/// <summary>
/// True from Escape until No(). While it is set, Update hides the store and control-setting objects
/// every frame.
/// </summary>
private bool quit = false;
public GameObject quitpannel;
public GameObject Soundon;
public GameObject Soundoff;

/// <summary>
/// Runs once before the first Update and OnGUI, so the rectangles, textures, strings and
/// PlayerHelicopter that those methods read are ready by then.
/// </summary>
public void Start () {
	// The control scheme starts as tilt (1) and keeps a choice made with ArrowControlFun.
	PlayerPrefs.SetInt("ControlSetting",PlayerPrefs.GetInt("ControlSetting",1));
	
	showMainMenu=true;
	showExit=false;
	// calculating used resolution
	w=Screen.width;
	h=Screen.height;
	// getting application-level data singleton
	AppLDATA=AppLevelData.GetInstance();
	
	// A missing key reads as "true", so a fresh install takes this branch once. Lock values are 1
	// for locked and 0 for unlocked. Elsewhere a missing lock key also reads as 1, so locked is
	// the default.
	if (PlayerPrefs.GetString(AppLevelData.FIRST_START_KEY,"true")=="true")
	{
		// first application start, so we should lock "F16" and "Mi-24" helicopters
		PlayerPrefs.SetString(AppLevelData.FIRST_START_KEY,"false");
		PlayerPrefs.SetInt(AppLevelData.F16_LOCKED_KEY, 1);
		PlayerPrefs.SetInt(AppLevelData.MI24_LOCKED_KEY, 1);
		PlayerPrefs.Save();
		AppLevelData.PlayerHelicopter=AppLevelData.GUNSHIP_HELI_KEY;
	}else{
		AppLevelData.PlayerHelicopter=AppLevelData.GUNSHIP_HELI_KEY;
	}
	// setting helicopter name, description and details according to helicopter type:
	TitleStr="Apache";
	DescStr="Apache is a four-blade, twin-engine \nattack helicopter with a tailwheel-type \nlanding gear arrangement, and a \ntandem cockpit for a two-man crew.";
	DetailsStr="293 km/h \n2220 km \n4,218 kg \n18 \n15 m \nTurboshaft \n1983";
	// make appropriate helicopter visible
	
		if (AppLevelData.PlayerHelicopter == AppLevelData.MI24_HELI_KEY)
		{
			GunshipHelicopter.SetActive(false);
			F16Fighter.SetActive(false);
			Mi24Helicopter.SetActive(true);
		}else 	if (AppLevelData.PlayerHelicopter == AppLevelData.GUNSHIP_HELI_KEY)
		{
			GunshipHelicopter.SetActive(true);
			F16Fighter.SetActive(false);
			Mi24Helicopter.SetActive(false);
		}else if (AppLevelData.PlayerHelicopter == AppLevelData.F16_HELI_KEY)	
		{
			GunshipHelicopter.SetActive(false);
			F16Fighter.SetActive(true);
			Mi24Helicopter.SetActive(false);
		}	
	// setting button rectangles
	// !!! we should use current resolution 'w' & 'h' from early called 'Screen.width' & 'Screen.height' !!!
	PlayBtnRect=new LTRect(w*1.75f,h*0.55f,w*0.2f,w*0.2f);
	StoreBtnRect=new LTRect(w*-1.05f,h*0.55f,w*0.22f,w*0.19f);
	ShareBtnRect=new LTRect(w*0.28f,h*1.71f,w*0.1f,w*0.07f);
	MoreBtnRect=new LTRect(w*0.43f,h*1.71f,w*0.10f,w*0.07f);
	SoundBtnRect=new LTRect(w*0.58f,h*2,w*0.12f,w*0.085f);
	
	
	// setting main menu buttons texture
	FacebookTex.normal.background=(Texture2D)Resources.Load("MainMenu/facebook");
	GooglePlusTex.normal.background=(Texture2D)Resources.Load("MainMenu/googleplus");
	PlayGUIStyle.normal.background=(Texture2D)Resources.Load("MainMenu/play_off19");
	PlayGUIStyle.hover.background=(Texture2D)Resources.Load("MainMenu/play_on19");
	PlayGUIStyle.active.background=(Texture2D)Resources.Load("MainMenu/play_on19");
	StoreGUIStyle.normal.background=(Texture2D)Resources.Load("MainMenu/store_off19");
	StoreGUIStyle.hover.background=(Texture2D)Resources.Load("MainMenu/store_on19");
	StoreGUIStyle.active.background=(Texture2D)Resources.Load("MainMenu/store_on19");
	MoreGUIStyle.normal.background=(Texture2D)Resources.Load("MainMenu/more_off1");
	MoreGUIStyle.hover.background=(Texture2D)Resources.Load("MainMenu/more_on1");
	MoreGUIStyle.active.background=(Texture2D)Resources.Load("MainMenu/more_on1");
	ShareGUIStyle.normal.background=(Texture2D)Resources.Load("MainMenu/share_off1");
	ShareGUIStyle.hover.background=(Texture2D)Resources.Load("MainMenu/share_on1");
	ShareGUIStyle.active.background=(Texture2D)Resources.Load("MainMenu/share_on1");
SoundGUIStyle.normal.background=(Texture2D)Resources.Load("MainMenu/sound_on2");
	// next and prev button's textures setup
	NextGUIStyle.normal.background=(Texture2D)Resources.Load("MainMenu/Next_off1");
	NextGUIStyle.hover.background=(Texture2D)Resources.Load("MainMenu/Next_on1");
	NextGUIStyle.active.background=(Texture2D)Resources.Load("MainMenu/Next_on1");
	PrevGUIStyle.normal.background=(Texture2D)Resources.Load("MainMenu/Prev_off1");
	PrevGUIStyle.hover.background=(Texture2D)Resources.Load("MainMenu/Prev_on1");
	PrevGUIStyle.active.background=(Texture2D)Resources.Load("MainMenu/Prev_on1");
	
	// Store GUI buttons textures setup
BackBtnGUIStyle.normal.background=(Texture2D)Resources.Load("SelectionMenu/back_off233");
	BackBtnGUIStyle.hover.background=(Texture2D)Resources.Load("SelectionMenu/back_on133");
	BackBtnGUIStyle.active.background=(Texture2D)Resources.Load("SelectionMenu/back_on1333");
	
	// store icons textures
	MissilesTex = (Texture2D)Resources.Load("StoreMenu/Missils_icon1");
	RocketsTex = (Texture2D)Resources.Load("StoreMenu/BigGun_Icons1");
	GunTex = (Texture2D)Resources.Load("StoreMenu/Gun_Icon1");
	DropBombsTex = (Texture2D)Resources.Load("StoreMenu/DropBombs_icon1");
	BigMissileTex = (Texture2D)Resources.Load("StoreMenu/Big_Missile_Icon1");
	DetailsBgTex = (Texture2D)Resources.Load("StoreMenu/store_dialog1");
	// dialog box
	DialogBoxRect=new Rect(w*0.5f-w*0.35f,h*0.5f-w*0.175f,w*0.7f,w*0.35f);
	DialogBgTex=(Texture2D)Resources.Load("GamePlay/dialog_bg");
	DialogBoxTex = (Texture2D)Resources.Load("GamePlay/level_box");
	ExitTex = (Texture2D)Resources.Load("GamePlay/Exit_title");
	YesBtnStyle.normal.background = (Texture2D)Resources.Load("GamePlay/tick_off");
	YesBtnStyle.hover.background = (Texture2D)Resources.Load("GamePlay/tick_on");
	YesBtnStyle.active.background = (Texture2D)Resources.Load("GamePlay/tick_on");
	NoBtnStyle.normal.background = (Texture2D)Resources.Load("GamePlay/cross_off");
	NoBtnStyle.hover.background = (Texture2D)Resources.Load("GamePlay/cross_on");
	NoBtnStyle.active.background = (Texture2D)Resources.Load("GamePlay/cross_on");
	
	} 
	
	/// <summary>
	/// Shows the control-setting panel. Exitcontrol hides it again, and Update also keeps it hidden
	/// while quit is set.
	/// </summary>
	public void ControlSettingFun(){
		
		ControlSettingMenu.SetActive(true);
		
		}
public void Exitcontrol(){
	ControlSettingMenu.SetActive(false);
}
/// <summary>
/// Stores tilt as 1, and ArrowControlFun stores arrows as 2. RotationControlSettingFun picks up the
/// change on the next Update.
/// </summary>
public void TiltControlFun()
{
	PlayerPrefs.SetInt("ControlSetting",1);

}
public void ArrowControlFun()
{
	PlayerPrefs.SetInt("ControlSetting",2);
}
	
	/// <summary>
	/// Called from Update every frame, so the highlighted button follows the saved scheme. Any
	/// value other than 1 or 2 leaves both objects as they are.
	/// </summary>
	public void RotationControlSettingFun()
	{
		Rotationcontrol = PlayerPrefs.GetInt("ControlSetting");
		if(Rotationcontrol==1)
		{
		TiltButtonClicked.SetActive(true);
		ArrowButtonClicke.SetActive(false);
		
		}else if(Rotationcontrol==2)
		{
		TiltButtonClicked.SetActive(false);
		ArrowButtonClicke.SetActive(true);
		}
	
	}
	
// Update is called once per frame
public void Update () {
// These objects are hidden every frame, not once, so they stay hidden for as long as quit is set.
if(quit)
{
storeobjects.SetActive(false);
ControlSettingMenu.SetActive(false);
}
RotationControlSettingFun();
	rotAngle += 12 * Time.deltaTime;
     // Orbits this object by 0.1 degree per frame around the vertical axis through the gunship.
     // The step is per frame, not per second, so at 60 fps it turns 6 degrees a second.
     transform.RotateAround(GunshipHelicopter.transform.position, Vector3.up, 0.1f);
	// finding current light animation type
	string shaderName=Redlight1.GetComponent<Renderer>().material.shader.name;
	Timer = Timer + Time.deltaTime;
	// Timer adds each frame's time. Once it reaches Timer_Delay (1 s) it resets to zero, so the
	// lights toggle about once a second and a full on/off blink takes about two seconds.
	if (Timer < Timer_Delay)
			{
			// we still can't change material, so just do nothing
			}else{
				  	// time for changing material
				  	Timer = 0;
				  	// Swaps to the other shader each time, so the lights blink.
				  	if (shaderName.Equals("Mobile/Particles/VertexLit Blended")==false)
				  	{
				  		// All four lights follow Redlight1. shaderParticles must report exactly
				  		// the name tested above for the swap to alternate.
				  		Redlight1.GetComponent<Renderer>().material.shader=shaderParticles;
				  		Redlight2.GetComponent<Renderer>().material.shader=shaderParticles;
				  		Redlight3.GetComponent<Renderer>().material.shader=shaderParticles;
				  		Redlight4.GetComponent<Renderer>().material.shader=shaderParticles;
				  	}else{
				  		Redlight1.GetComponent<Renderer>().material.shader=shaderTransparent;
				  		Redlight2.GetComponent<Renderer>().material.shader=shaderTransparent;
				  		Redlight3.GetComponent<Renderer>().material.shader=shaderTransparent;
				  		Redlight4.GetComponent<Renderer>().material.shader=shaderTransparent;
				  	}
				  }
 	// checking for Escape
		if (Input.GetKeyDown(KeyCode.Escape)==true)
		{
			// Escape enters the quit state. The panel is shown and the main-menu objects hidden.
			// showMainMenu false with showExit true keeps OnGUI on the panel, and quit true makes
			// Update hide the store and control panels. No() reverses all five.
			quitpannel.SetActive(true);
			mainmenuobjects.SetActive(false);
			showMainMenu=false;
			showExit=true;
			quit = true;
		}
}

/// <summary>
/// Unity can call OnGUI several times per frame, once per GUI event, which is why the animated flag
/// in MainMenu is needed to start its tweens only once. The main menu is drawn when showMainMenu is
/// set, the quit panel when showExit is set, and the store view otherwise.
/// </summary>
public void OnGUI () {
	if (showMainMenu==true)
	{MainMenu();
}else if(showMainMenu==false && showExit == true)
{
quitpannel.SetActive(true);
}else if(showMainMenu==false)
{	   
	StoreUI();
	}
}
// Yes Quit Button Function
public void yes(){
// Application.Quit closes a built player. In the editor it has no effect.
Application.Quit();
}
// No Quit Button Function
public void No(){
mainmenuobjects.SetActive(true);
quitpannel.SetActive(false);
showMainMenu=true;
showExit=false;
quit = false;
}
// Store UI Function
public void StoreUI (){

		// drawing common icons
		GUI.DrawTexture(new Rect(w*0.84f,h*0.04f,w*0.07f,w*0.07f),GunTex);
		// The icons depend on the selected aircraft. Gun always shows; Rockets shows for Gunship
		// and Mi-24; Missiles and Drop Bombs show for F-16 and Mi-24; Big Missile shows for Mi-24
		// only. So Mi-24 shows all five.
		if (AppLevelData.PlayerHelicopter==AppLevelData.GUNSHIP_HELI_KEY || AppLevelData.PlayerHelicopter==AppLevelData.MI24_HELI_KEY)
		{
GUI.DrawTexture(new Rect(w*0.74f,h*0.04f,w*0.07f,w*0.07f),RocketsTex);
		}
		if (AppLevelData.PlayerHelicopter==AppLevelData.F16_HELI_KEY || AppLevelData.PlayerHelicopter==AppLevelData.MI24_HELI_KEY)
		{
			GUI.DrawTexture(new Rect(w*0.8f,h*0.19f,w*0.07f,w*0.07f),MissilesTex);
			GUI.DrawTexture(new Rect(w*0.9f,h*0.19f,w*0.07f,w*0.07f),DropBombsTex);
		}
		if (AppLevelData.PlayerHelicopter==AppLevelData.MI24_HELI_KEY)
		{
			GUI.DrawTexture(new Rect(w*0.76f,h*0.34f,w*0.07f,w*0.07f),BigMissileTex);
		}
		// draw details
		Rect detailsRect=new Rect(w*0.5f-w*0.325f,h-w*0.35f,w*0.6f,w*0.3f);	
		// detailsRect starts 0.175w from the left, measures 0.6w by 0.3w and ends 0.05w above the
		// bottom edge. At 1280x720 it is at x=224, y=272 with size 768x384. Inside the group,
		// rectangles are relative to its top-left corner.
		GUI.BeginGroup(detailsRect);
		GUI.DrawTexture(new Rect(0,0,detailsRect.width,detailsRect.height),DetailsBgTex);
		TextGUIStyle.normal.textColor=Color.white;
		// TextGUIStyle is shared by every label, so colour and size are set again before each one.
		// Otherwise the values from the previous label would carry over.
		TextGUIStyle.fontSize=AppLevelData.GetFontSize(33);
		// Details column
		GUI.Label(new Rect(detailsRect.width*0.08f,detailsRect.height*0.4f,detailsRect.width,detailsRect.height),"Top Speed: \nRange: \nWeight: \nLength: \nWingspan: \nEngine: \nFirst Flight:",TextGUIStyle);
		TextGUIStyle.normal.textColor=Color.white;
		GUI.Label(new Rect(detailsRect.width*0.25f,detailsRect.height*0.4f,detailsRect.width,detailsRect.height),DetailsStr,TextGUIStyle);
		// Title
		TextGUIStyle.normal.textColor=Color.red;
		TextGUIStyle.fontSize=AppLevelData.GetFontSize(15);
		GUI.Label(new Rect(detailsRect.width*0.1f,detailsRect.height*0.1f,detailsRect.width,detailsRect.height),TitleStr,TextGUIStyle);
		// Locked
		TextGUIStyle.normal.textColor=Color.red;
		TextGUIStyle.fontSize=AppLevelData.GetFontSize(15);
		// LockedStr is empty unless ChangeHelicopter landed on a locked Mi-24 or F-16, so this
		// label is blank for the Gunship and for unlocked aircraft.
		GUI.Label(new Rect(detailsRect.width*0.63f,detailsRect.height*0.1f,detailsRect.width,detailsRect.height),LockedStr,TextGUIStyle);
		// description
		TextGUIStyle.normal.textColor=Color.white;
		TextGUIStyle.fontSize=AppLevelData.GetFontSize(33);
		GUI.Label(new Rect(detailsRect.width*0.49f,detailsRect.height*0.4f,detailsRect.width*0.5f,detailsRect.height),DescStr,TextGUIStyle);
		GUI.EndGroup();
		// In the store view these arrows sit at 0.35h. They cycle through all three aircraft,
		// locked or not, because ChangeHelicopter treats showMainMenu false as a pass.
		if (GUI.Button(new Rect(w*0.04f+w*0.00f,h*0.35f,w*0.05f,w*0.1f),"",PrevGUIStyle))
		{
									
			GetComponent<AudioSource>().PlayOneShot(ClickSound);
			ChangeHelicopter(false);
	
}		if (GUI.Button(new Rect(w*0.95f-w*0.04f,h*0.35f,w*0.05f,w*0.1f),"",NextGUIStyle))
		{
									
			GetComponent<AudioSource>().PlayOneShot(ClickSound);
			ChangeHelicopter(true);
	}
}
// back button function
public void backbtn(){
		// setting Gunship helicopter
		AppLevelData.PlayerHelicopter=AppLevelData.GUNSHIP_HELI_KEY;
		// Resets the shown model to the gunship and returns to the main menu. Setting showMainMenu
		// true makes OnGUI draw MainMenu again.
		GunshipHelicopter.SetActive(true);
		F16Fighter.SetActive(false);
		Mi24Helicopter.SetActive(false);
		showMainMenu=true;
		mainmenuobjects.SetActive(true);
		storeobjects.SetActive(false);
}
// Play Button Function
public void play(){
	
	
	GetComponent<AudioSource>().PlayOneShot(ClickSound);
	// Application.LoadLevel switches to the SelectionMenu scene at once. The current choice
	// travels in the static AppLevelData.PlayerHelicopter.
	Application.LoadLevel("SelectionMenu");
	
	
		}
		/// <summary>
		/// Clears showMainMenu while showExit stays false, so OnGUI draws StoreUI from its next
		/// pass.
		/// </summary>
		public void store(){
			showMainMenu=false;
			GetComponent<AudioSource>().PlayOneShot(ClickSound);
			mainmenuobjects.SetActive(false);
			storeobjects.SetActive(true);
			
			}
			// more apps
			public void moreapps(){
		GetComponent<AudioSource>().PlayOneShot(ClickSound);
	// Opens the external page in the system browser or store app.
	Application.OpenURL("https://play.google.com/store/apps/developer?id=MileVio");
	
				}
	// sound turn on
	public void Soundoff1 (){
	// AudioListener.pause stops or resumes all audio in the scene at once. SoundOn makes a second
	// press of Soundon1 do nothing while sound is already off, and the Soundoff object shows the
	// muted state.
	SoundOn = true;
	AudioListener.pause = false;
	Soundoff.SetActive(false);
	}
	// sound turn off
	public void Soundon1 (){
	if(SoundOn)
		{
		SoundOn = false;
		AudioListener.pause = true;
		Soundoff.SetActive(true);
		}
	}
// main menu function
public void MainMenu() {
// Each one-time tween slides a rectangle from its off-screen start over one second with ease-out.
// Only one coordinate changes per rectangle; the other is passed as its current value.
if (animated==false)
{
animated=true;
LeanTween.move (PlayBtnRect, new Vector2 (w*0.75f,PlayBtnRect.y), 1.0f).setEase(LeanTweenType.easeOutQuad);
LeanTween.move (StoreBtnRect, new Vector2 (w*0.05f,StoreBtnRect.y), 1.0f).setEase(LeanTweenType.easeOutQuad);
LeanTween.move (ShareBtnRect, new Vector2 (ShareBtnRect.x,h*0.71f), 1.0f).setEase(LeanTweenType.easeOutQuad);
LeanTween.move (MoreBtnRect, new Vector2 (MoreBtnRect.x,h*0.71f), 1.0f).setEase(LeanTweenType.easeOutQuad);
LeanTween.move (SoundBtnRect, new Vector2 (SoundBtnRect.x,h*0.70f), 1.0f).setEase(LeanTweenType.easeOutQuad);
} 


	// helicopter switching arrows
	if (PlayerPrefs.GetInt(AppLevelData.MI24_LOCKED_KEY,1)==0)
		{
		
	
	// On the main menu the arrows appear only when Mi-24 is unlocked (stored 0). They sit at
	// 0.16h, each 0.05w wide, one at each side edge.
	if (GUI.Button(new Rect(w*0.04f+w*0.00f,h*0.16f,w*0.05f,w*0.1f),"",PrevGUIStyle))
		{
						
			GetComponent<AudioSource>().PlayOneShot(ClickSound);
			ChangeHelicopter(false);
		}
		if (GUI.Button(new Rect(w*0.95f-w*0.04f,h*0.16f,w*0.05f,w*0.1f),"",NextGUIStyle))
		{
						
			GetComponent<AudioSource>().PlayOneShot(ClickSound);
			ChangeHelicopter(true);
	}
}
}
// change helicopter function
public void ChangeHelicopter(bool next) {
	// Cleared first, so only a branch that lands on a locked aircraft shows the Locked label.
	LockedStr=string.Empty;
	// The forward order is Gunship, Mi-24, F-16, then back to Gunship. In the store (showMainMenu
	// false) every step is taken. On the main menu, Gunship advances only if Mi-24 is unlocked,
	// and Mi-24 goes to F-16 only if F-16 is unlocked. If no branch matches, the choice stays as
	// it is and only the save below runs.
	if (next==true)
	{
		// changing forward
		if (((AppLevelData.PlayerHelicopter==AppLevelData.F16_HELI_KEY && showMainMenu==false) || (AppLevelData.PlayerHelicopter==AppLevelData.F16_HELI_KEY)))
		{
			// setting Gunship helicopter
			AppLevelData.PlayerHelicopter=AppLevelData.GUNSHIP_HELI_KEY;
			// Each branch activates exactly one of the three models and sets the title,
			// description and details that StoreUI draws.
			GunshipHelicopter.SetActive(true);
			F16Fighter.SetActive(false);
			Mi24Helicopter.SetActive(false);
			// setting helicopter description
			TitleStr="Apache";
			DescStr="Apache is a four-blade, twin-engine \nattack helicopter with a tailwheel-type \nlanding gear arrangement, and a \ntandem cockpit for a two-man crew.";
			DetailsStr="293 km/h \n2220 km \n4,218 kg \n18 \n15 m \nTurboshaft \n1983";
		}else if (((AppLevelData.PlayerHelicopter==AppLevelData.GUNSHIP_HELI_KEY && showMainMenu==false) || (AppLevelData.PlayerHelicopter==AppLevelData.GUNSHIP_HELI_KEY && PlayerPrefs.GetInt(AppLevelData.MI24_LOCKED_KEY,1)==0)))
		{
			// setting Mi-24 helicopter
			AppLevelData.PlayerHelicopter=AppLevelData.MI24_HELI_KEY;
			GunshipHelicopter.SetActive(false);
			F16Fighter.SetActive(false);
			Mi24Helicopter.SetActive(true);
			// Read with a default of 1, so a missing key counts as locked.
			if (PlayerPrefs.GetInt(AppLevelData.MI24_LOCKED_KEY,1)==1) LockedStr="Locked";
			// setting helicopter description
			TitleStr="Mi-24";
			DescStr="The Mi-24 is a large helicopter gunship \nand attack helicopter and low-capacity \ntroop transport with room for eight \npassengers. It is produced by Mil \nMoscow Helicopter Plant and operated \nsince 1972 by the Soviet Air Force.";
			DetailsStr="332 km/h \n450 km \n8,500 kg \n17 \n17 m \nLHTEC T800 \nOctober 19, 1969";
		}else if (((AppLevelData.PlayerHelicopter==AppLevelData.MI24_HELI_KEY && showMainMenu==false) || (AppLevelData.PlayerHelicopter==AppLevelData.MI24_HELI_KEY && PlayerPrefs.GetInt(AppLevelData.F16_LOCKED_KEY,1)==0)))
		{
			// setting F16 fighter
			AppLevelData.PlayerHelicopter=AppLevelData.F16_HELI_KEY;
			GunshipHelicopter.SetActive(false);
			F16Fighter.SetActive(true);
			Mi24Helicopter.SetActive(false);
			if (PlayerPrefs.GetInt(AppLevelData.F16_LOCKED_KEY,1)==1) LockedStr="Locked";
			// setting fighter description
			TitleStr="F-16";
			DescStr="F-16 Fighting Falcon is a single-engine \nmultirole fighter aircraft originally \ndeveloped by General Dynamics for \nthe United States Air Force.";
			DetailsStr="2400 km/h \n4220 km \n8570 kg\n15 m \n9.96 m \nF110-GE-100  \nJanuary 20, 1974";
		}else if (((AppLevelData.PlayerHelicopter==AppLevelData.MI24_HELI_KEY && showMainMenu==true)))
		{
			// setting F16 fighter
			AppLevelData.PlayerHelicopter=AppLevelData.F16_HELI_KEY;
			// This branch handles the main menu with F-16 locked. The key is set to F-16 and the
			// call repeats, and the unconditional forward F-16 branch moves it on to the Gunship,
			// so the locked F-16 is skipped. The recursion ends after that one extra call.
			ChangeHelicopter(next);
		}
	}else{
		// changing backward
		if (((AppLevelData.PlayerHelicopter==AppLevelData.GUNSHIP_HELI_KEY && showMainMenu==false) || (AppLevelData.PlayerHelicopter==AppLevelData.GUNSHIP_HELI_KEY && PlayerPrefs.GetInt(AppLevelData.F16_LOCKED_KEY,1)==0)))
		{
			// setting F16 fighter
			AppLevelData.PlayerHelicopter=AppLevelData.F16_HELI_KEY;
			// The backward order is Gunship, F-16, Mi-24, then back to Gunship, with the same
			// store and unlock conditions as the forward path.
			GunshipHelicopter.SetActive(false);
			F16Fighter.SetActive(true);
			Mi24Helicopter.SetActive(false);
			if (PlayerPrefs.GetInt(AppLevelData.F16_LOCKED_KEY,1)==1) LockedStr="Locked";
			// setting fighter description
			TitleStr="F-16";
			DescStr="F-16 Fighting Falcon is a single-engine \nmultirole fighter aircraft originally \ndeveloped by General Dynamics for \nthe United States Air Force.";
			DetailsStr="2400 km/h \n4220 km \n8570 kg\n15 m \n9.96 m \nF110-GE-100  \nJanuary 20, 1974";
		}else if (((AppLevelData.PlayerHelicopter==AppLevelData.GUNSHIP_HELI_KEY && showMainMenu==true)))
		{
			// setting F16 fighter
			AppLevelData.PlayerHelicopter=AppLevelData.F16_HELI_KEY;
			// This branch handles the main menu with F-16 locked. The key is set to F-16 and the
			// call repeats backward. Since the main-menu arrows only appear when Mi-24 is
			// unlocked, the F-16 branch below then moves on to the Mi-24.
			ChangeHelicopter(next);
		}else 	if (((AppLevelData.PlayerHelicopter==AppLevelData.MI24_HELI_KEY && showMainMenu==false) || (AppLevelData.PlayerHelicopter==AppLevelData.MI24_HELI_KEY)))
		{
			// setting Gunship helicopter
			AppLevelData.PlayerHelicopter=AppLevelData.GUNSHIP_HELI_KEY;
			GunshipHelicopter.SetActive(true);
			F16Fighter.SetActive(false);
			Mi24Helicopter.SetActive(false);
			// setting helicopter description
			TitleStr="Apache";
			DescStr="Apache is a four-blade, twin-engine \nattack helicopter with a tailwheel-type \nlanding gear arrangement, and a \ntandem cockpit for a two-man crew.";
			DetailsStr="293 km/h \n2220 km \n4,218 kg \n18 \n15 m \nTurboshaft \n1983";
		}else if (((AppLevelData.PlayerHelicopter==AppLevelData.F16_HELI_KEY && showMainMenu==false) || (AppLevelData.PlayerHelicopter==AppLevelData.F16_HELI_KEY&& PlayerPrefs.GetInt(AppLevelData.MI24_LOCKED_KEY,1)==0)))
		{
			// setting Mi-24 helicopter
			AppLevelData.PlayerHelicopter=AppLevelData.MI24_HELI_KEY;
			GunshipHelicopter.SetActive(false);
			F16Fighter.SetActive(false);
			Mi24Helicopter.SetActive(true);
			if (PlayerPrefs.GetInt(AppLevelData.MI24_LOCKED_KEY,1)==1) LockedStr="Locked";
			// setting helicopter description
			TitleStr="Mi-24";
			DescStr="The Mi-24 is a large helicopter gunship \nand attack helicopter and low-capacity \ntroop transport with room for eight \npassengers. It is produced by Mil \nMoscow Helicopter Plant and operated \nsince 1972 by the Soviet Air Force.";
			DetailsStr="332 km/h \n450 km \n8,500 kg \n17 \n17 m \nLHTEC T800 \nOctober 19, 1969";
		}
	}
	// Saved after every call, including each level of the recursion, under PLAYER_HELI_KEY.
	// PlayerPrefs.Save writes to disk now rather than waiting for the application to quit.
	PlayerPrefs.SetString(AppLevelData.PLAYER_HELI_KEY,AppLevelData.PlayerHelicopter);
	PlayerPrefs.Save();	
}


}
