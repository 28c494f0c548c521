/*
 * Runs the bike selection screen with immediate-mode GUI: the player browses bike models, buys
 * locked ones with saved cash, then sees either a help slideshow or a loading countdown before the
 * gameplay scene loads. OnGUI shows one of three modes in priority order: loading while load_ is
 * set, help while help_ is set, otherwise selection. Update counts Loading_time down while load_
 * is set and starts loadNext when it runs out. Saved state is kept in PlayerPrefs: the selected
 * index "Bike_Num", "Cash", per-bike "BikeLock"+index flags, and the "Sound", "Help" and
 * "SendAnalytics" toggles, where 0 means on.
 */
using UnityEngine;
using System.Collections;

public class BikeSelect : MonoBehaviour {
	
	/// <summary>
	/// The saved "Bike_Num" indexes this array, and title_locked, title_unlocked and price_ are
	/// read with the same index, so each needs at least as many entries as this array.
	/// </summary>
	public GameObject[] biker_;//high quality model for morphs.
	public GUIStyle left_;
	public GUIStyle right_;
	public GUIStyle back_;
	public GUIStyle play_;
	public GUIStyle buy_;
	public GUIStyle cash_;
	
	public Texture title_;
	public Texture[] title_locked;
	public Texture[] title_unlocked;
	
	
	public Texture[] help_tex;
	public Texture bg_black;
	public GUIStyle next_btn;		
	public GUIStyle dont_show;
	public GUIStyle dont_show_tick;
	/// <summary>
	/// Help page being shown; Next raises it up to help_tex.Length-1 and Back lowers it to 0.
	/// </summary>
	private int h_ind = 0;
	
	public Texture loading_;
	/// <summary>
	/// Once true, OnGUI draws only the loading screen and Update runs the countdown.
	/// </summary>
	public bool load_;
	public bool help_;//show help on play press
	
	public int[] price_;//bike price list
	
	//position that moves on left and right button.
	public Vector3 pos_ = new Vector3(0.4f, 1, -7);
	/// <summary>
	/// pos_1 lies off to the right and pos_2 off to the left: stepping back sends the current bike
	/// to pos_1 and brings the previous one in from pos_2, and stepping forward does the mirror
	/// image.
	/// </summary>
	public Vector3 pos_1 = new Vector3(10, 1, -7);
	public Vector3 pos_2 = new Vector3(-10, 1, -7);
	
	
	public GameObject objsound_;
	public AudioClip sound_clip,purchase_sound,selectBike_,buzz_;
	
	/// <summary>
	/// Reference resolution every GUI rect is laid out in; AutoResize scales it to the real screen.
	/// </summary>
	public int Swidth = 1280;
	public int Sheight = 800;
	
	
	//loading time
	public GUIStyle loading_style;
	/// <summary>
	/// Seconds left on the loading screen, counted down by Update and drawn rounded to a whole
	/// number.
	/// </summary>
	public float Loading_time = 0;
	/// <summary>
	/// Set while the countdown runs, so that when Loading_time drops below zero loadNext is started
	/// on one frame only and the flag is cleared.
	/// </summary>
	public bool loading_bool = false;
	public Texture loading_Tex;
	

	
	public virtual void Start ( ) {
		
		// With bike 0 forced unlocked on every start, at least one bike can always be played.
		PlayerPrefs.SetInt("BikeLock0",1);//set first bike unlocked.
		
		PlayerPrefs.SetInt("BikeLock1",1);//test purchase bike.
		//play sound if enabled
		if(PlayerPrefs.GetInt("Sound",0)==0)
			objsound_.audio.Play();
		
		
		//move current bike
		iTween.MoveTo(biker_[PlayerPrefs.GetInt("Bike_Num",0)],pos_,4);
		
		
		// Plays the select-bike clip one second after the screen opens.
		StartCoroutine(soundPlay());
		
		if(PlayerPrefs.GetInt("SendAnalytics",0)==0)
		{
			// SendMessage reaches only components on this same GameObject, so the analytics
			// receiver must sit here.
			gameObject.SendMessage("ChangeScreen");//Google Analytics
		}
		
	}
	
	/// <summary>
	/// Waits one second before switching this object's clip to selectBike_, and does nothing while
	/// the Sound preference is off.
	/// </summary>
	public virtual IEnumerator  soundPlay ( ) {
		if(PlayerPrefs.GetInt("Sound",0)==0)
		{
			yield return new WaitForSeconds(1);
			audio.clip = selectBike_;
			audio.Play();
		}
	}
	
	public virtual void Update (  ) 
	{
		// Escape returns to the title scene from any mode, even while loading.
		if(Input.GetKeyDown(KeyCode.Escape))
			StartCoroutine(loadPre());
		
		// Example: with Loading_time 5, load_ set and 60 frames a second, about 300 frames
		// decrement it; the first frame it is negative falls to the else branch.
		if(load_ && Loading_time >= 0)
		{
			Loading_time -= Time.deltaTime;//loading bar time
			loading_bool = true;
		}
		else if(loading_bool && Loading_time <= 0)
		{
			loading_bool = false;
			StartCoroutine(loadNext());//load gameplay scene on timeout
		}
		
	}
	
	public  void OnGUI (){
		
		// Must run before any drawing, since every rect below is in Swidth x Sheight coordinates.
		AutoResize(Swidth,Sheight);
		
		if(load_)
		{
			GUI.DrawTexture(new Rect(0,0,Swidth,Sheight),loading_Tex);
			GUI.Label(new Rect(Swidth-200,Sheight-100,200,100),Loading_time.ToString("F0"),loading_style);
			// A transparent full-screen button over the loading image, so a click anywhere skips
			// the countdown.
			if(GUI.Button( new Rect(0,0,Swidth,Sheight),string.Empty,loading_style))//skip loading screen on click.
			{
				StartCoroutine(loadNext());
			}
		}
		else
		if(help_)
		{
			GUI.DrawTexture(new Rect(0,0,Swidth,Sheight),bg_black);//background color
			GUI.DrawTexture(new Rect(0,0,Swidth,Sheight),help_tex[h_ind]);
			
			// While Help is 0 the unticked style is shown and help appears on Play; clicking
			// stores 1 so later Play presses go straight to loading, and the ticked button sets it
			// back.
			if(PlayerPrefs.GetInt("Help",0)==0)
			{
				//show help next time
				if(GUI.Button( new Rect(Swidth-335,0,335,102),string.Empty,dont_show))
				{
					PlayerPrefs.SetInt("Help",1);
				}
			}
			else
			{
				//don't show help
				if(GUI.Button( new Rect(Swidth-335,0,335,102),string.Empty,dont_show_tick))
				{
					PlayerPrefs.SetInt("Help",0);
				}
			}
			
			// On the last page the Next button is replaced by Play, which starts the loading
			// countdown.
			if(h_ind < help_tex.Length-1)
			{
				if(GUI.Button( new Rect(Swidth-210,Sheight-90,210,90),string.Empty,next_btn))
				{
					h_ind ++;
				}
			}
			else
			{
				if(GUI.Button( new Rect(Swidth-210,Sheight-90,210,90),string.Empty,play_))
				{
					//play sound
					if(PlayerPrefs.GetInt("Sound",0)==0)
					{
						audio.clip = sound_clip;
						audio.Play();
					}
					
					load_ = true;
				}
			}
			//back button
			if(h_ind > 0)
			{
			// Shown only after the first page, so h_ind never goes below 0.
			if(GUI.Button( new Rect(0,Sheight-90,210,90),string.Empty,back_))
			{
					h_ind --;
			}//back.
			}
		}
		else
		{
			
			// Left is hidden on bike 0, so the index never drops below 0.
			if(PlayerPrefs.GetInt("Bike_Num",0)!=0)//goto previous biker.
			if(GUI.Button( new Rect(50,Sheight/2-(152/2),143,152) ,string.Empty,left_))
			{
				//play sound
				if(PlayerPrefs.GetInt("Sound",0)==0)
				{
					audio.clip = sound_clip;
					audio.Play();
				}
				
				//old and new bike animation
				iTween.MoveTo(biker_[PlayerPrefs.GetInt("Bike_Num",0)],pos_1,4);
				
				
				
				// The index changes between the two tweens: the old bike leaves, then the new one
				// is snapped off screen and glides in. Example: from bike 2, bike 2 moves to
				// (10,1,-7), bike 1 jumps to (-10,1,-7) and slides to (0.4,1,-7) over 4 seconds.
				PlayerPrefs.SetInt("Bike_Num",PlayerPrefs.GetInt("Bike_Num",0) - 1);
				biker_[PlayerPrefs.GetInt("Bike_Num",0)].transform.position = pos_2;
				
				iTween.MoveTo(biker_[PlayerPrefs.GetInt("Bike_Num",0)],pos_,4);
			}
			
			
			// Right is hidden on the last bike, so the index stays below biker_.Length.
			if(PlayerPrefs.GetInt("Bike_Num",0)<biker_.Length-1)//goto next biker.
			if(GUI.Button( new Rect(Swidth-143-50,Sheight/2-(152/2),143,152) ,string.Empty,right_))
			{
				
				//play sound
				if(PlayerPrefs.GetInt("Sound",0)==0)
				{
					audio.clip = sound_clip;
					audio.Play();
				}
				
				//old and new bike animation
				iTween.MoveTo(biker_[PlayerPrefs.GetInt("Bike_Num",0)],pos_2,4);
				
				
				
				PlayerPrefs.SetInt("Bike_Num",PlayerPrefs.GetInt("Bike_Num",0) + 1);
				biker_[PlayerPrefs.GetInt("Bike_Num",0)].transform.position = pos_1;
				
				iTween.MoveTo(biker_[PlayerPrefs.GetInt("Bike_Num",0)],pos_,4);
			}
			
			
			GUI.Label(new Rect(Swidth-223-10,10,223,67) ,string.Empty + PlayerPrefs.GetInt("Cash",0).ToString(),cash_);
			
			// Key is "BikeLock" plus the index, such as "BikeLock3"; a key never saved reads 0,
			// which counts as locked.
			if(PlayerPrefs.GetInt("BikeLock" + PlayerPrefs.GetInt("Bike_Num",0),0) == 0)//check current bike is locked
			{
				// Centers the locked title horizontally at y 200, using the texture's own size.
				GUI.DrawTexture(new Rect(Swidth/2-(title_locked[PlayerPrefs.GetInt("Bike_Num",0)].width/2),200,title_locked[PlayerPrefs.GetInt("Bike_Num",0)].width,title_locked[PlayerPrefs.GetInt("Bike_Num",0)].height),title_locked[PlayerPrefs.GetInt("Bike_Num",0)]);
				
			
			if(GUI.Button(new Rect(Swidth-208,Sheight-97,208,97),string.Empty,buy_))
			{
				//play purchase sound
				if(PlayerPrefs.GetInt("Sound",0)==0)
				{
					audio.clip = purchase_sound;
					audio.Play();
				}
				
				// Equal cash is enough. Example: price 500 with cash 800 leaves 300 and unlocks
				// the bike; with cash 400 the buzz clip plays and nothing is saved.
				if(price_[PlayerPrefs.GetInt("Bike_Num",0)] <= PlayerPrefs.GetInt("Cash",0))//check for enough cash
				{
					//check sound is on
					if(PlayerPrefs.GetInt("Sound",0)==0)
					{
						audio.clip = purchase_sound;
						audio.Play();
					}
					
					// Cash is taken before the lock flag is set, and both use the same current
					// index.
					PlayerPrefs.SetInt("Cash",PlayerPrefs.GetInt("Cash",0) - price_[PlayerPrefs.GetInt("Bike_Num",0)]);
					
					PlayerPrefs.SetInt("BikeLock" + PlayerPrefs.GetInt("Bike_Num",0),1);//unlock bike.
					
				}
				else
				{
					if(PlayerPrefs.GetInt("Sound",0)==0)
					{
						audio.clip = buzz_;
						audio.Play();
					}
				}
				
				
				if(PlayerPrefs.GetInt("SendAnalytics",0)==0)//Google Analytics
				{
					gameObject.SendMessage("ButtonPressed","Buy_Bike");//Google Analytics
				}

			}
			
			}
			else
			{//if purchased
				GUI.DrawTexture(new Rect(Swidth/2-(title_unlocked[PlayerPrefs.GetInt("Bike_Num",0)].width/2),200,title_unlocked[PlayerPrefs.GetInt("Bike_Num",0)].width,title_unlocked[PlayerPrefs.GetInt("Bike_Num",0)].height),title_unlocked[PlayerPrefs.GetInt("Bike_Num",0)]);
				
			
			// Play is offered only for an unlocked bike.
			if(GUI.Button(new Rect(Swidth-210,Sheight-90,210,90),string.Empty,play_))
			{
				gameObject.SendMessage("HideBanner");
				
				//play sound
				if(PlayerPrefs.GetInt("Sound",0)==0)
				{
					audio.clip = sound_clip;
					audio.Play();
				}
					
				//check is first time play ...
				if(PlayerPrefs.GetInt("Help",0)==0)
					help_ = true;
				else
					load_ = true;
				
				if(PlayerPrefs.GetInt("SendAnalytics",0)==0)
				{
					gameObject.SendMessage("ButtonPressed","Play");//Google Analytics
				}
			}
			}
			// Back is drawn in selection mode whether or not the bike is locked.
			if(GUI.Button(new Rect(0,Sheight-90,210,90),string.Empty,back_))
			{
				
				//play sound
				if(PlayerPrefs.GetInt("Sound",0)==0)
				{
					audio.clip = sound_clip;
					audio.Play();
				}
				
				//title screen.
				StartCoroutine(loadPre());
				
				if(PlayerPrefs.GetInt("SendAnalytics",0)==0)
				{
					gameObject.SendMessage("ButtonPressed","Back To Main");//Google Analytics
				}
				
			}
			
			// Bottom title, centered horizontally and resting on the bottom edge.
			GUI.DrawTexture(new Rect(Swidth/2-title_.width/2,Sheight-title_.height,title_.width,title_.height),title_);
		}
		
	}
	
	public virtual IEnumerator  loadNext ( ) 
	{
		// The half-second wait gives the clip started by the pressed button that long before the
		// scene changes.
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("gameplay");
	}
	
	
	/// <summary>
	/// Hides the banner first, then after half a second loads build index 0.
	/// </summary>
	public virtual IEnumerator  loadPre ( ) {
		gameObject.SendMessage("HideBanner");
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(0);//title screen
	}
	
	public static void  AutoResize (int screenWidth,int screenHeight) {
		// Example: a 1920x1200 screen against 1280x800 gives 1.5 on both axes, so a rect at x 50
		// draws at x 75; a different aspect ratio stretches the axes unequally.
		Vector2 resizeRatio = new Vector2(Screen.width / (float)screenWidth, Screen.height / (float)screenHeight);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1));
	}
}
