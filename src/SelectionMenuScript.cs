/*
 * Draws the mission-selection screen with immediate-mode GUI. Start caches the screen size, lays
 * out a centred menu rectangle and loads textures from Resources, so it must run before OnGUI.
 * OnGUI then redraws eight mission slots every frame inside that rectangle. Each slot reads the
 * saved "Level" preference to become either a clickable button or a picture with a lock icon.
 * Clicking an unlocked slot sets the loading flag and loads the scene with that build index; other
 * public methods load the main menu or named level scenes directly.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectionMenuScript : MonoBehaviour
{
	public GUITexture BackgroundGUITex;
	private Texture2D TitleTex;
	private Texture2D FrameTex;
	private Texture2D LevelActiveTex;
	private Texture2D LockTex;
	public Texture2D[] LevelTexArr;
	public GUIStyle LevelBtnsGUIStyle;
	public GUIStyle BackBtnGUIStyle;
	public GUIStyle TextGUIStyle;
	private bool DrawHover;
	private Vector2 TouchPos;
	private Texture2D LoadingTex;
	private float w;
	private float h;
	private Rect menuRect;
	private Rect TitleRect;
	private Rect FrameRect;
	private bool showLoading;
	public GameObject loadindtex;
	public GameObject descriptionpannel;
	public GameObject descriptionstart;
	public bool starta;
	public int level;
	public bool isLocked;
	
	public virtual void Start()
	{
		loadindtex.SetActive(false);
		w = Screen.width;
		h = Screen.height;
		showLoading = false;
		BackgroundGUITex.pixelInset = new Rect(0,0,w,h);
		// The menu covers 90% of the width and 80% of the height, centred: on a 1000x500 screen it
		// is (50, 50, 900, 400).
		menuRect = new Rect(w * 0.05f,h * 0.5f - h * 0.4f,w * 0.9f,h * 0.8f);
		TitleRect = new Rect(0,0,menuRect.width,menuRect.width * 0.048f);
		FrameRect = new Rect(0,menuRect.height * 0.0001f,menuRect.width,menuRect.width * 0.52f);
		TitleTex = (Texture2D)Resources.Load("SelectionMenu/TitleFrame733");
		FrameTex = (Texture2D)Resources.Load("SelectionMenu/dialog3");
		LevelActiveTex = (Texture2D)Resources.Load("SelectionMenu/hover1");
		LockTex = (Texture2D)Resources.Load("SelectionMenu/lock");
		BackBtnGUIStyle.normal.background = (Texture2D)Resources.Load("SelectionMenu/back_off2w");
		BackBtnGUIStyle.hover.background = (Texture2D)Resources.Load("SelectionMenu/back_on1ww");
		BackBtnGUIStyle.active.background = (Texture2D)Resources.Load("SelectionMenu/back_on1ww");
		LoadingTex = (Texture2D)Resources.Load("SelectionMenu/Loadingww");
	}
	
	public virtual void backbtn()
	{
		Application.LoadLevel("MainMenu");
	}
	
	public virtual void OnGUI()
	{
		if (Input.GetMouseButton(0))
		{
			DrawHover = true;
			// Input.mousePosition counts y from the bottom while GUI counts from the top, so y is
			// flipped with h. The menu origin is then subtracted so the point matches button rects
			// drawn inside the menu group.
			TouchPos = new Vector2(Input.mousePosition.x - menuRect.x,h - Input.mousePosition.y - menuRect.y);
		}
		else
			DrawHover = false;
		GUI.BeginGroup(menuRect);
		GUI.DrawTexture(FrameRect,FrameTex);
		// Positions are fractions of the menu size: two rows of four, with columns at 4.5%, 28%,
		// 51.5% and 75% of its width.
		DrawLevelButton(1,0.045f,0.19f);
		DrawLevelButton(2,0.28f,0.19f);
		DrawLevelButton(3,0.515f,0.19f);
		DrawLevelButton(4,0.75f,0.19f);
		DrawLevelButton(5,0.045f,0.54f);
		DrawLevelButton(6,0.28f,0.54f);
		DrawLevelButton(7,0.515f,0.54f);
		DrawLevelButton(8,0.75f,0.54f);
		GUI.EndGroup();
		// Only Start clears showLoading, so once set the indicator keeps drawing until the scene
		// changes.
		if (showLoading)
		{
			loadindtex.SetActive(true);
			GUI.DrawTexture(new Rect(w * 0.69f,h - h * 0.15f,w * 0.27f,h * 0.04f),LoadingTex);
		}
	}
	
	/// <summary>
	/// Sets starta and hides the descriptionstart object.
	/// </summary>
	public virtual void selectionstart()
	{
		starta = true;
		descriptionstart.SetActive(false);
	}
	
	public virtual void level1()
	{
		showLoading = true;
		Application.LoadLevel("Level1");
	}
	
	public virtual void level2()
	{
		Application.LoadLevel("Level2");
	}
	
	public virtual void level3()
	{
		Application.LoadLevel("Level3");
	}
	
	public virtual void level4()
	{
		Application.LoadLevel("Level4");
	}
	
	/// <summary>
	/// Draws one mission slot at a fractional position (x, y) inside the menu group. level is
	/// 1-based and picks LevelTexArr[level - 1], so the array needs eight textures.
	/// </summary>
	public virtual void DrawLevelButton(int level, float x, float y)
	{
		// Both sides are scaled by menu width: with a 900x400 menu, mission 1 sits at (40.5, 76)
		// and is 189x135.
		Rect rect = new Rect(x * menuRect.width,y * menuRect.height,menuRect.width * 0.21f,menuRect.width * 0.15f);
		// With no saved value only mission 1 is unlocked; a saved 3 unlocks missions 1 to 3.
		if (PlayerPrefs.GetInt("Level",1) >= level)
			isLocked = false;
		else
			isLocked = true;
		TextGUIStyle.fontSize = AppLevelData.GetFontSize(32);
		if (!isLocked)
		{
			LevelBtnsGUIStyle.normal.background = LevelTexArr[level - 1];
			if (GUI.Button(rect,string.Empty,LevelBtnsGUIStyle))
			{
				showLoading = true;
				// Loads by build index, so mission n must be scene n in the build settings.
				Application.LoadLevel(level);
			}
			// The highlight shows only while the mouse button is held, using the point computed in
			// OnGUI.
			if (DrawHover && rect.Contains(TouchPos))
				GUI.DrawTexture(rect,LevelActiveTex);
			// Label coordinates below are relative to the slot rect.
			GUI.BeginGroup(rect);
			TextGUIStyle.normal.textColor = Color.black;
			TextGUIStyle.fontSize = AppLevelData.GetFontSize(30);
			GUI.Label(new Rect(rect.width * 0.13f,rect.height * 0.84f,rect.width,rect.height * 0.2f),"Mission - " + level,TextGUIStyle);
			GUI.EndGroup();
		}
		else
		{
			LevelBtnsGUIStyle.normal.background = LevelTexArr[level - 1];
			GUI.DrawTexture(rect,LevelTexArr[level - 1]);
			if (DrawHover && rect.Contains(TouchPos))
				GUI.DrawTexture(rect,LevelActiveTex);
			GUI.BeginGroup(rect);
			TextGUIStyle.fontSize = AppLevelData.GetFontSize(30);
			GUI.Label(new Rect(rect.width * 0.13f,rect.height * 0.84f,rect.width,rect.height * 0.2f),"Mission - " + level,TextGUIStyle);
			GUI.EndGroup();
			// The lock sits in menu-group coordinates, offset 6.3% of width and 5% of height from
			// the slot corner, as a square 8% of the menu width.
			GUI.DrawTexture(new Rect((x + 0.063f) * menuRect.width,(y + 0.05f) * menuRect.height,menuRect.width * 0.08f,menuRect.width * 0.08f),LockTex);
		}
	}
}
