/*
 * Runs a play scene: Start activates the bike chosen by the saved "Bike_Num" index and points the
 * follow camera at it, and Escape toggles a pause by setting timeScale to 0 or 1. OnGUI scales
 * drawing from the Swidth x Sheight layout to the real screen, then draws the pause panel or the
 * game-over countdown according to pause_ and gameOver. The GameOver coroutine sets gameOver,
 * steps ind_timer from 2 down to 0 and reloads the scene. When the saved "SendAnalytics" value is
 * 0, events go by SendMessage to components on this same object.
 */
using UnityEngine;
using System.Collections;
public class GameControl : MonoBehaviour {
	
	public bool gameOver;
	public Texture vr_gameOver;
	/// <summary>
	/// Indexed by ind_timer, which GameOver sets to 2, 1 and 0, so the array needs at least three
	/// textures.
	/// </summary>
	public Texture [] vr_timer;
	public int ind_timer;
	public GameObject [] bikes_;
	public SmoothFollow cam_;
	public bool pause_;
	/// <summary>
	/// Reference layout size: every GUI rectangle here is in these units, and AutoResize stretches
	/// them to the real screen.
	/// </summary>
	public int Swidth=1280;
	public int Sheight=800;
	public Texture pause_bg;
	public Texture gameover_bg;
	public GUIStyle pause_btn;
	public GUIStyle cash_;
	public GUIStyle menu_btn;
	public GUIStyle retry_btn;
	public GUIStyle resume_btn;
	public Texture lb_tex;
	public GUIStyle yes_btn;
	public GUIStyle no_btn;
	public GameObject objsound_;
	public GUIStyle textStyle;
	public GUIStyle text_Style;
	public bool play_signin;
	public string en_="null";
	
		void Start () {
		bikes_[PlayerPrefs.GetInt("Bike_Num", 0)].active = true;
		if (PlayerPrefs.GetInt("Sound", 0) == 0)
		{
		}
		cam_.target = bikes_[PlayerPrefs.GetInt("Bike_Num", 0)].transform;
		if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
		{
			gameObject.SendMessage("ChangeScreen");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape pauses only in normal play and resumes only when paused, so it does nothing
			// during the game-over countdown; timeScale 0 also halts physics and WaitForSeconds
			// timing.
			if(!pause_&&!gameOver)
			{
				pause_=true;
				Time.timeScale=0;
				if (PlayerPrefs.GetInt("Ads", 0) == 0)
				{
					HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
					HZInterstitialAd.show();
				}
			}
			else if(pause_)
			{
				pause_=false;
				Time.timeScale=1;
			}
		}
	}
	void OnGUI()
	{
		AutoResize(Swidth, Sheight);
		if(!pause_&&!gameOver)
		{
		}
		if(pause_)
			PausePopUp();
		if(gameOver)
			GameOver_VR();
	}
	public IEnumerator GameOver()
	{
		Debug.Log("GAmeOverr");
		gameOver=true;
		// Each step waits 1.5 seconds of scaled time, so the countdown shows 2, 1, 0 and the scene
		// reloads about 4.5 seconds after it began.
		ind_timer = 2;
		yield return new WaitForSeconds(1.5f);
		ind_timer = 1;
		yield return new WaitForSeconds(1.5f);
		ind_timer = 0;
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel(Application.loadedLevel);
	}
	void GameOver_VR()
	{
		GUI.DrawTexture(new Rect(0,0,Swidth,Sheight),vr_gameOver);
		// Two 83x128 copies of the current countdown texture, centred at a quarter and three
		// quarters of the width; at 1280 wide they start at x 279 and 919, since 83/2 is integer
		// 41.
		GUI.DrawTexture(new Rect(Swidth/4-(83/2),Sheight/2,83,128),vr_timer[ind_timer]);
		GUI.DrawTexture(new Rect(Swidth*0.75f-(83/2),Sheight/2,83,128),vr_timer[ind_timer]);
	}
	void LeaderBoard_PopUp()
	{
		GUI.DrawTexture(new Rect(Swidth/2-lb_tex.width/2,Sheight/2-lb_tex.height/2,lb_tex.width,lb_tex.height),lb_tex);
		GUI.Label(new Rect(Swidth/2-125,Sheight/2,300,100),""+PlayerPrefs.GetFloat("HighScore",0).ToString("F0")+" km",text_Style);
		if(GUI.Button(new Rect(Swidth/2-159-40,Sheight/2+80,159,127),"",yes_btn))
		{
			play_signin=false;
			gameObject.SendMessage("SignIn");
		}
		if(GUI.Button(new Rect(Swidth/2+40,Sheight/2+80,159,127),"",no_btn))
		{
			play_signin=false;
		}
	}
	
	void PausePopUp()
	{
		GUI.DrawTexture(new Rect(Swidth/2-pause_bg.width/2,Sheight/2-pause_bg.height/2,pause_bg.width,pause_bg.height),pause_bg);
		// Three 104x80 buttons in a row; at 1280 wide they start at x 434, 588 and 742, leaving 50
		// units between them.
		if(GUI.Button(new Rect((Swidth/2)-104-(104/2)-50,Sheight/2+50,104,80),"",menu_btn))
		{
			// timeScale persists across scene loads, so it is restored first to keep the next
			// scene from starting frozen.
			Time.timeScale=1;
			Application.LoadLevel(0);
			if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
			{
				gameObject.SendMessage("ButtonPressed", "Paus_Mennu_Btn");
			}
		}
		if(GUI.Button(new Rect(Swidth/2-(104/2),Sheight/2+50,104,80),"",retry_btn))
		{
			Time.timeScale=1;
			Application.LoadLevel(Application.loadedLevelName);
			if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
			{
				gameObject.SendMessage("ButtonPressed", "Paus_Retry_Btn");
			}
		}
		if(GUI.Button(new Rect((Swidth/2)+(104/2)+50,Sheight/2+50,104,80),"",resume_btn))
		{
			Time.timeScale=1;
			pause_=false;
			if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
			{
				gameObject.SendMessage("ButtonPressed", "Paus_Resume_Btn");
			}
		}
	}
	void GameOver_popup()
	{
		GUI.DrawTexture(new Rect(Swidth/2-gameover_bg.width/2,Sheight/2-gameover_bg.height/2,gameover_bg.width,gameover_bg.height),gameover_bg);
		// Distance is the active bike's world z divided by 200, so z = 5000 shows as "25 km".
		float score=(bikes_[PlayerPrefs.GetInt("Bike_Num", 0)].transform.position.z/200);
		GUI.Label(new Rect(Swidth/2,Sheight/2,300,100),""+score.ToString("F0")+" km",textStyle);
		GUI.Label(new Rect(Swidth/2,Sheight/2-45,300,100),""+PlayerPrefs.GetFloat("HighScore",0).ToString("F0")+" km",textStyle);
		if(GUI.Button(new Rect(Swidth/2-104-40,Sheight/2+80,104,80),"",menu_btn))
		{
			if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
			{
				gameObject.SendMessage("ButtonPressed", "GameOver_Mennu_Btn");
			}
			Application.LoadLevel(0);
		}
		if(GUI.Button(new Rect(Swidth/2+40,Sheight/2+80,104,80),"",retry_btn))
		{
			if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
			{
				gameObject.SendMessage("ButtonPressed", "GameOver_Retry_Btn");
			}
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
	/// <summary>
	/// Affects every GUI call after it in the same OnGUI pass; each axis is scaled on its own, so
	/// 1920x1080 gives 1.5 by 1.35 and the aspect is not kept.
	/// </summary>
	public static void AutoResize (int screenWidth, int screenHeight){
        Vector2 resizeRatio = new Vector2 ((float)Screen.width / screenWidth, (float)Screen.height / screenHeight); // calculate ratio from current resolution to screen_width
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1)); // scale all GUI elements by ratio
    }
}
