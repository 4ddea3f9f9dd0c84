/*
 * Runs the player's health, weapon switching, campaign missions, pause menu and the death and win
 * screens. Start caches scene UI by object name and zeroes the per-run PlayerPrefs counters that
 * the mission checks and death text read. Update runs the live game only while neither dead nor
 * won, and afterwards applies whichever end-screen fade holds each frame. TakeDamage, AddHealth,
 * TakeWeapon and SelectWeapon have no caller here and are reached by message name, while UI
 * buttons use the public scene and audio methods.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI; 

public class player_controller : MonoBehaviour {

	/// <summary>
	/// Read on a 0-100 scale for the bar fill. At 25 or below the low-health effects run, and at 0
	/// or below death triggers. Nothing here caps it at 100.
	/// </summary>
	public float Health = 100.0f; 
	/// <summary>
	/// When true, the mission chain and win screen are skipped and the score is shown; Start then
	/// never looks up the win-screen objects.
	/// </summary>
	public bool survival;	
	/// <summary>
	/// Holds the scroll direction (+1, -1 or 0), then is reused by ChangeWeapon as the target
	/// index.
	/// </summary>
	private int _changingValue; 
	public List<GameObject>	AllWeapons;
	/// <summary>
	/// Weapons the player can cycle through; index 0 must exist before Start, which reads its
	/// Animation.
	/// </summary>
	public List<GameObject> OpenedWeapons;
	/// <summary>
	/// Index into OpenedWeapons of the weapon in hand.
	/// </summary>
	private int	_currentWeapon;	

	public Image		_healthImage;	
	private Transform	_cam;			
	private bool		paused;			
	public bool			_dead;
	public bool			win;
	/// <summary>
	/// Reaching this count sets win, though mission 3 can set win earlier once two bosses are
	/// killed.
	/// </summary>
	public int			missionsTotal = 4;
	private Text		finishWinText;
	private Text		congratsText;
	private Image		winScreen;
	private Image		_deathScreen;	
	private Image		winPanel;
	private Text		_finishText;	
	private	Text		scoreText;		
	private Text		pauseText;		
	private	Button		tryAgain;		
	private	Button		quitToMenu;		
	private	Button		quitToMenuWin;	

	public	GameObject	GUICanvas;
	public	GameObject	MENUCanvas;

	public	AudioClip	DieSnd;			
	private Animation	_tempAnim;
	private AudioSource	_sndHeart;		

	
	/// <summary>
	/// Campaign stage 0 to 3; it selects the objective check and the goal text.
	/// </summary>
	public int			missions = 0;
	public float		time;	
	/// <summary>
	/// Kill target for mission 2: raised by 15 when mission 1 ends (50 becomes 65) and by 25 when
	/// mission 2 ends.
	/// </summary>
	private int			goalZ = 50;
	public bool			firstBoss = false;
	public bool			secBoss = false;

	public GameObject BossSpawner;

	private float		missionTimer = 0;


	
	void Start () {

		
		GUICanvas = GameObject.Find ("GUI");
		MENUCanvas = GameObject.Find ("MENUCanvas");

		
		if(!survival){
			finishWinText	= GameObject.Find ("FinishMissionsText").GetComponent<Text>();
			congratsText	= GameObject.Find ("CongratsText").GetComponent<Text>();
			winScreen 		= GameObject.Find ("WinScreen").GetComponent<Image>();
			winPanel 		= GameObject.Find ("WinPanel").GetComponent<Image>();
			quitToMenuWin 	= GameObject.Find ("QuitWinText").GetComponent<Button>();
			// Hidden only after its reference is cached, because GameObject.Find cannot locate
			// inactive objects; the win branch re-enables it through the field.
			winScreen.gameObject.SetActive(false);
		}
		
		_finishText			= GameObject.Find ("FinishText").GetComponent<Text>();
		scoreText			= GameObject.Find ("ScoreText").GetComponent<Text>();
		pauseText			= GameObject.Find ("PauseText").GetComponent<Text>();
		_deathScreen		= GameObject.Find ("DeathScreen").GetComponent<Image>();

		tryAgain			= GameObject.Find ("TryAgainText").GetComponent<Button>();
		quitToMenu			= GameObject.Find ("QuitText").GetComponent<Button>();
		_sndHeart			= GameObject.Find ("SoundHeart").GetComponent<AudioSource>();

		
		// The first-person camera child; the low-health messages, the pause blur and the death
		// tilt all act on it.
		_cam = transform.FindChild ("FirstPersonCharacter");

		
		Cursor.lockState	= CursorLockMode.Locked;
		Cursor.visible		= false;

		
		// Per-run counters start at zero, since the missions compare ZombiesKilled and
		// BossesKilled against goals and the death text reports Score.
		PlayerPrefs.SetInt ("Zombies", 0);
		PlayerPrefs.SetInt ("Score",0);
		PlayerPrefs.SetInt ("ZombiesKilled",0);
		PlayerPrefs.SetInt ("BossesKilled",0);

		
		// ChangeWeapon blocks switching while this animation plays "draw", so it starts as the
		// first opened weapon's.
		_tempAnim = OpenedWeapons[0].GetComponent<Animation>();

		//Музыка
		if(PlayerPrefs.GetInt ("Music") == 1){
			GameObject.Find ("Music").GetComponent<AudioSource>().Play();
		}
	}

	//Музыка
	public void SwitchMusic(){
		// Toggles on the stored 0/1 preference rather than the AudioSource state, so the saved
		// value and playback change together.
		if(PlayerPrefs.GetInt("Music") == 0){
			PlayerPrefs.SetInt("Music", 1);
			GameObject.Find("Music").GetComponent<AudioSource>().Play();
		}else {
			PlayerPrefs.SetInt("Music", 0);
		    GameObject.Find ("Music").GetComponent<AudioSource>().Stop();
		}
	}

	//Звук
	public void SwitchSound(){
		// Any nonzero volume counts as on and gets muted; unmuting sets full volume 1, not the
		// earlier level.
		if(AudioListener.volume != 0){
			AudioListener.volume = 0;
		}else {
			AudioListener.volume = 1;
		}
	}

	//Продолжить
	public void ResumeGame(){
		// Undoes each step of the P-key pause in Update: canvases, blur, cursor, paused flag and
		// timeScale.
		GUICanvas.GetComponent<Canvas>().enabled	= true;
		MENUCanvas.GetComponent<Canvas>().enabled	= false;
		_cam.gameObject.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		paused = false;
		Time.timeScale = 1;
	}

	//Пробовать снова
	public void TryAgain(){
		// Time.timeScale is global and the pause may have left it at 0, so it is reset before the
		// scene reloads.
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel); 
	}

	//Выйти в меню
	public void QuitToMenu(){
		Time.timeScale = 1;
		// Loads build index 0.
		Application.LoadLevel (0);
	}

	//Загрузить вторую миссию
	public void Load2Mission(){
		Time.timeScale = 1;
		Application.LoadLevel ("Campaign1");
	}

	//Загрузить третью миссию
	public void Load3Mission(){
		Time.timeScale = 1;
		Application.LoadLevel ("Campaign2");
	}

	//Выйти в меню игры
	public void LoadOutro(){
		Time.timeScale = 1;
		Application.LoadLevel ("Menu");
	}



	void Update (){ 
		if(!_dead && !win){
			// Keeps the win screen hidden during play; in survival it is null because Start never
			// looks it up.
			if(winScreen != null){
				winScreen.gameObject.SetActive(false); 
			}
			ChangeWeapon();			
			Cheats();
			// At 25 or less, the low-health state is sent to the camera and this object every
			// frame and the heartbeat starts once; above 25 the same messages switch it off and
			// stop the heartbeat.
			if(Health <= 25){
				_cam.SendMessage("SetHealth", true, SendMessageOptions.DontRequireReceiver);
				gameObject.SendMessage("SetHealth", true, SendMessageOptions.DontRequireReceiver);
				_cam.SendMessage("SetHealth1", true, SendMessageOptions.DontRequireReceiver);

				if(!_sndHeart.isPlaying){
					_sndHeart.Play ();
				}
			}else {
				_cam.SendMessage("SetHealth", false, SendMessageOptions.DontRequireReceiver);
				gameObject.SendMessage("SetHealth", false, SendMessageOptions.DontRequireReceiver);
				_cam.SendMessage("SetHealth1", false, SendMessageOptions.DontRequireReceiver);
				if(_sndHeart.isPlaying){
					_sndHeart.Stop ();
				}
			}
			// Example: 100 health fills the bar, 50 fills half.
			_healthImage.fillAmount = Health / 100;

			
			// The stage checks run in sequence, so a stage finished in one branch starts the next
			// branch's check in the same frame.
			if(!survival){
				if(missions == 0){
					// time counts down 20 per second of game time and is shown divided by 20, so
					// 1200 reads as 60 seconds; it stops while paused.
					time -= Time.deltaTime * 20;
					if(time <= 0){
						// missionTimer keeps "Mission Complete" on screen for 2 seconds of game
						// time, and the goal text returns only when it is exactly 0.
						missionTimer = 2;
						missions++;
						scoreText.text = "Mission Complete";
					}
				}		
				
				if(missions == 1){
						// Called every frame while mission 1 lasts; the mission ends when
						// BossesKilled equals exactly 1.
						BossSpawner.GetComponent<BossSpawning>().SpawnFirst();

						if(PlayerPrefs.GetInt("BossesKilled") == 1){
							firstBoss = true;
							missionTimer = 2;
							missions++;
							goalZ +=15;
							// Resetting the kill count makes mission 2 count only kills made after
							// it starts.
							PlayerPrefs.SetInt("ZombiesKilled",0);
							scoreText.text = "Mission Complete";
						}
				} 		
				
				if(missions == 2){
					// Example: with goalZ 65, the 65th kill since mission 1 ended completes it and
					// goalZ becomes 90.
					if(PlayerPrefs.GetInt ("ZombiesKilled") >= goalZ){
						missionTimer = 2;
						missions++;
						goalZ +=25;
						PlayerPrefs.SetInt("ZombiesKilled",0);
						scoreText.text = "Mission Complete";
					}
				}
					
				if(missions == 3){
						BossSpawner.GetComponent<BossSpawning>().SpawnSecond();
						// Two boss kills win directly while missions stays at 3.
						if(PlayerPrefs.GetInt("BossesKilled") == 2){
							win = true;
						}
				}
						
				if(missions == missionsTotal){
					win = true;
				}
			}

			
			if(survival){
				scoreText.text = "Score: " + PlayerPrefs.GetInt ("Score");
			}else{
				// Goal text is rewritten only after the Mission Complete hold ends. For mission 0,
				// (int)time/20 is integer division, so time 1190 shows 59 seconds.
				if(missionTimer == 0){
					if(missions == 0)
						scoreText.text = "Survive for " + ((int)time/20).ToString()+ " seconds";
					else if(missions == 2)
						scoreText.text = "Kill " + goalZ + " enemies\n"+ PlayerPrefs.GetInt ("ZombiesKilled") + "/" + goalZ;
					else if(missions == 1)
						scoreText.text = "Kill Monster Spider";
					else if(missions == 3)
						scoreText.text = "Kill Queen Spider";
				}
			}
			// The countdown overshoots below zero by up to one frame's delta; snapping it to 0 on
			// the next frame lets the exact == 0 check above pass.
			if(missionTimer > 0) missionTimer -= Time.deltaTime;
			else if(missionTimer < 0) missionTimer = 0;

			
			// Holding P pauses; timeScale 0 freezes the countdown, and TakeDamage and AddHealth do
			// nothing while paused.
			if(Input.GetKey("p")){
				GUICanvas.GetComponent<Canvas>().enabled	= false;
				MENUCanvas.GetComponent<Canvas>().enabled	= true;
				_cam.gameObject.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
				Cursor.lockState = CursorLockMode.None;
				Cursor.visible = true;
				paused = true;
				Time.timeScale = 0;
			}
		}

		
		// Runs once: setting _dead shuts off this branch and the live block above, leaving only
		// the death fade below.
		if(Health <= 0 && !_dead && !win){
			_dead = true;
			
			// Only Language 0 writes the death text; other values leave FinishText as it was.
			if(PlayerPrefs.GetInt ("Language") == 0){
				if(survival)
					_finishText.text = "You died!\n\nYour Score: " + PlayerPrefs.GetInt ("Score");
				else
					_finishText.text = "You died!\nYou have completed\n" + missions + " missions";
			}
			
			Cursor.lockState	= CursorLockMode.None;
			Cursor.visible		= true;

			GetComponent<AudioSource>().clip = DieSnd;
			GetComponent<AudioSource>().Play();
			_sndHeart.Stop();

			//Музыка
			if(PlayerPrefs.GetInt ("Music") == 1){
				GameObject.Find("Music").GetComponent<AudioSource>().Stop ();
			}
			
			// The weapon in hand is hidden so it vanishes from view on death.
			OpenedWeapons[_currentWeapon].SetActive(false);
		}
		
		
		// Repeats every frame after winning: alpha rises 0.05 per frame, so from alpha 0 the texts
		// and screen are opaque after 20 frames.
		if(win){
			winScreen.gameObject.SetActive(true);
			Cursor.lockState	= CursorLockMode.None;
			Cursor.visible		= true;
			finishWinText.color	+= new Color(0,0,0, 0.05f);
			congratsText.color	+= new Color(0,0,0, 0.05f);
			winScreen.color		+= new Color(0,0,0, 0.05f);
			winPanel.enabled	= true;
			quitToMenuWin.interactable = true;
		}
		
		
		// Each frame after death the camera moves back 0.1 units and pitches by -1 degree, and
		// Health is held at 0.
		if(_dead){
			Health = 0;
			_finishText.color		+= new Color(0,0,0, 0.05f);
			_deathScreen.color		+= new Color(0,0,0, 0.05f);
			_cam.localPosition		-= new Vector3(0, 0, 0.1f);
			quitToMenu.interactable = true;
			tryAgain.interactable	= true;
			_cam.localEulerAngles	-= new Vector3(1, 0, 0);
		}
	}

	/// <summary>
	/// Switching is blocked while the held weapon's draw animation plays, and the scroll wheel is
	/// read only when more than one weapon is open.
	/// </summary>
	void ChangeWeapon(){ 
		if(!_tempAnim.IsPlaying("draw")){ 
			if(OpenedWeapons.Count > 1){
				if(Input.GetAxis("Mouse ScrollWheel") > 0){ 
					_changingValue = 1; 
				}else if(Input.GetAxis("Mouse ScrollWheel") < 0){ 
					_changingValue = -1; 
				}else {
					_changingValue = 0;
				}
			}
			
			if(_changingValue != 0){ 
				// Indices wrap: with 3 weapons, scrolling up from index 2 goes to 0, scrolling
				// down from 0 goes to 2, and otherwise the index moves by one.
				if(_currentWeapon + _changingValue > OpenedWeapons.Count - 1){ 
					_changingValue = 0; 
				}else if(_currentWeapon + _changingValue < 0){ 
					_changingValue = OpenedWeapons.Count - 1; 
				}else {
					_changingValue = _currentWeapon + _changingValue; 
				} 
				
				// Only the old and new weapons change visibility. The new one receives
				// SelectedWeapon, and its draw animation becomes the one that gates the next
				// switch.
				OpenedWeapons[_currentWeapon].SetActive(false);				
				_currentWeapon = _changingValue; 
				OpenedWeapons[_currentWeapon].SetActive(true);				
				OpenedWeapons[_currentWeapon].SendMessage("SelectedWeapon", SendMessageOptions.DontRequireReceiver);
				_tempAnim = OpenedWeapons[_currentWeapon].GetComponent<Animation>();
				_tempAnim.Play("draw");
			} 
		} 
	}

	/// <summary>
	/// While holding C: H removes 75 health, G sets it to 999999, and W appends the weapons at
	/// AllWeapons indices 0, 1 and 3.
	/// </summary>
	void Cheats(){
		if(Input.GetKey ("c")){
			if(Input.GetKeyDown("h"))
				Health -= 75;
			
			else if(Input.GetKeyDown("g"))
				Health = 999999;
			
			else if(Input.GetKeyDown("w")){
				OpenedWeapons.Add(AllWeapons[0]);
				OpenedWeapons.Add(AllWeapons[1]);
				OpenedWeapons.Add(AllWeapons[3]);
			}
		}
	}
		
	/// <summary>
	/// Matches by GameObject name against opened weapons only; if none match, nothing changes.
	/// </summary>
	void SelectWeapon(string WeaponType){ 
		foreach(GameObject weapon in OpenedWeapons){
			if(weapon.name == WeaponType){
				OpenedWeapons[_currentWeapon].SetActive(false);
				weapon.SetActive(true);
				weapon.GetComponent<Animation>().Play("draw");
				break;
			}
		}
	}
	 
	/// <summary>
	/// Ignored while paused.
	/// </summary>
	void AddHealth(int _health){
		if(!paused)
			Health += _health;
	}
	
	/// <summary>
	/// An owned weapon is activated before AddAmmo is sent and hidden again unless it is the weapon
	/// in hand. An unowned one is appended from AllWeapons, once for every entry with that name.
	/// </summary>
	void TakeWeapon(string WeaponType){ 
		bool found	= false;
		foreach(GameObject w in OpenedWeapons){ 
			if(w.name == WeaponType){
				found = true;
				w.SetActive(true); 
				w.SendMessage("AddAmmo", SendMessageOptions.DontRequireReceiver); 
				if(w != OpenedWeapons[_currentWeapon])
					w.SetActive(false); 
				break; 
			} 
		} 
		
		if(!found){ 
			for(int o = 0; o < AllWeapons.Count; o++){ 
				if(AllWeapons[o].name == WeaponType){ 
					OpenedWeapons.Add(AllWeapons[o]);
				} 
			} 
		} 
	}

	/// <summary>
	/// Ignored while paused; otherwise it also sends SetHealthTemp to the camera.
	/// </summary>
	void TakeDamage(int _damage){
		if(!paused){
			Health -= _damage;
			_cam.SendMessage("SetHealthTemp", true, SendMessageOptions.DontRequireReceiver);
		}
	}
}
