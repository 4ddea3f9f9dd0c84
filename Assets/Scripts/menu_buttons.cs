/*
 * Drives every main-menu and settings button, and each instance picks its behaviour from its own
 * GameObject name. Awake links the Menu and Settings panels and seeds missing preferences. Start
 * hooks the click handler and writes each label from PlayerPrefs, QualitySettings and
 * AudioListener. Clicks change those same settings and redraw the label. Switching panels is split
 * between two instances: Options fades the menu out and messages Back to fade settings in. Back
 * does the reverse by messaging Options. Update runs these fades over the Text children of the
 * panels.
 */
using UnityEngine;
using UnityEngine.UI;
public class menu_buttons : MonoBehaviour {
	public string ButtonName;
	public Text ThisText;
	public Button ThisButton;
	private GameObject _settings;
	private GameObject _menu;
	private bool _hideButtonsSettings;
	private bool _hideButtonsMenu;
	private bool _showButtonsSettings;
	private bool _showButtonsMenu;
	private bool _increase = true;

	void Awake()
	{
		// Language is written as 0 on every Awake, before any Start reads it.
		PlayerPrefs.SetInt("Language", 0);
		ButtonName = gameObject.name;
		if(ButtonName == "Back" || ButtonName == "Language")
		{
			// Back and Language sit inside the settings panel, so their parent is that panel.
			_menu = GameObject.Find("Menu");
			_settings = transform.parent.gameObject;
		}
		if(ButtonName == "Options")
		{
			// Options sits inside the menu panel. It also supplies the first-run defaults, music
			// on and modifier 2, which the spawner and enemies read later.
			_menu = transform.parent.gameObject;
			if(!PlayerPrefs.HasKey("Music"))
			{
				PlayerPrefs.SetInt("Music", 1);
			}
			if(!PlayerPrefs.HasKey("ZombiesModifier"))
			{
				PlayerPrefs.SetFloat("ZombiesModifier", 2f);
			}
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
			// This lookup works only while Settings is still active. Awake runs for all objects
			// before any Start, so Start can hide the panel afterwards without breaking the
			// lookups made by Back or Options.
			_settings = GameObject.Find("Settings");
		}
	}

	void Start()
	{
		if(ButtonName == "Options")
		{
			_settings.SetActive(false);
		}
		ThisText = GetComponent<Text>();
		ThisButton = GetComponent<Button>();

		// Every button routes its clicks to ButtonWorker, which then branches on the name.
		ThisButton.onClick.AddListener(() => {ButtonWorker();});
		// Under Language 1, the labels are replaced with the Russian set. Otherwise only the
		// graphics label is rewritten here, and the other buttons keep their authored text.
		if(PlayerPrefs.GetInt("Language") == 1)
		{
			if(ButtonName == "New Game")
			{
				ThisText.text = ("НОВАЯ ИГРА");
			}
			else if(ButtonName == "Options")
			{
				ThisText.text = ("НАСТРОЙКИ");
			}
			else if(ButtonName == "Exit")
			{
				ThisText.text = ("ВЫХОД");
			}
			else if(ButtonName == "Back")
			{
				ThisText.text = ("НАЗАД");
			}
			else if(ButtonName == "Language")
			{
				ThisText.text = ("ЯЗЫК: РУССКИЙ");
			}
			else if(ButtonName == "Graphics Level")
			{
				ThisText.text = ("УРОВЕНЬ ГРАФИКИ: " + GraphicsRus().ToUpper());
			}
		}
		else
		{
			if(ButtonName == "Graphics Level")
			{
				// The English label uses the quality level's own configured name, shown in upper
				// case.
				ThisText.text = ("GRAPHICS LEVEL: " + QualitySettings.names[QualitySettings.GetQualityLevel()].ToUpper());
			}
		}
		if(ButtonName == "Difficulty")
		{
			if(PlayerPrefs.GetInt("Language") == 1)
			{
				// Only the four exact modifier values 1, 1.3, 2 and 3.5 have labels. Any other
				// stored value leaves the text unchanged.
				if(PlayerPrefs.GetFloat("ZombiesModifier") == 1f)
				{
					ThisText.text = ("СЛОЖНОСТЬ: ЛЕГКО");
				}
				else if(PlayerPrefs.GetFloat("ZombiesModifier") == 1.3f)
				{
					ThisText.text = ("СЛОЖНОСТЬ: СРЕДНЕ");
				}
				else if(PlayerPrefs.GetFloat("ZombiesModifier") == 2f)
				{
					ThisText.text = ("СЛОЖНОСТЬ: СЛОЖНО");
				}
				else if(PlayerPrefs.GetFloat("ZombiesModifier") == 3.5f)
				{
					ThisText.text = ("СЛОЖНОСТЬ: НЕВОЗМОЖНО");
				}
			}
			else
			{
				if(PlayerPrefs.GetFloat("ZombiesModifier") == 1f)
				{
					ThisText.text = ("DIFFICULTY: EASY");
				}
				else if(PlayerPrefs.GetFloat("ZombiesModifier") == 1.3f)
				{
					ThisText.text = ("DIFFICULTY: NORMAL");
				}
				else if(PlayerPrefs.GetFloat("ZombiesModifier") == 2f)
				{
					ThisText.text = ("DIFFICULTY: HARD");
				}
				else if(PlayerPrefs.GetFloat("ZombiesModifier") == 3.5f)
				{
					ThisText.text = ("DIFFICULTY: IMPOSSIBLE");
				}
			}
		}
		if(ButtonName == "Music")
		{
			if(PlayerPrefs.GetInt("Music") == 0)
			{
				if(PlayerPrefs.GetInt("Language") == 1)
				{
					ThisText.text = ("МУЗЫКА: ВЫКЛ.");
				}
				else
				{
					ThisText.text = ("MUSIC: OFF");
				}
			}
			else if(PlayerPrefs.GetInt("Language") == 1)
			{
				ThisText.text = ("МУЗЫКА: ВКЛ.");
			}
			else
			{
				ThisText.text = ("MUSIC: ON");
			}
		}
		if(ButtonName == "Sound")
		{
			// Sound state comes from the global listener volume, not from PlayerPrefs. Any nonzero
			// volume counts as on.
			if(AudioListener.volume == 0)
			{
				if(PlayerPrefs.GetInt("Language") == 1)
				{
					ThisText.text = ("ЗВУК: ВЫКЛ.");
				}
				else
				{
					ThisText.text = ("SOUND: OFF");
				}
			}
			else if(PlayerPrefs.GetInt("Language") == 1)
			{
				ThisText.text = ("ЗВУК: ВКЛ.");
			}
			else
			{
				ThisText.text = ("SOUND: ON");
			}
		}
	}

	void Update()
	{
		// Each fade step changes the alpha of every Text child by 0.04, which takes about 25
		// frames between 0 and 1. The loop stops at the first Text child to reach the limit. A
		// hide then deactivates the panel and resets its local position to the origin.
		if(_hideButtonsSettings)
		{
			for(int i = 0; i < _settings.transform.childCount; i++)
			{
				if(_settings.transform.GetChild(i).GetComponent<Text>() != null)
				{
					Text _t = _settings.transform.GetChild(i).GetComponent<Text>();
					_t.color -= new Color(0, 0, 0, 0.04f);
					if(_settings.transform.GetChild(i).GetComponent<Text>().color.a <= 0)
					{
						_settings.transform.localPosition = new Vector3(0, 0, 0);
						_settings.SetActive(false);
						_hideButtonsSettings = false;
						break;
					}
				}
			}
		}
		if(_hideButtonsMenu)
		{
			for(int i = 0; i < _menu.transform.childCount; i++)
			{
				if(_menu.transform.GetChild(i).GetComponent<Text>() != null)
				{
					Text _t = _menu.transform.GetChild(i).GetComponent<Text>();
					_t.color -= new Color(0, 0, 0, 0.04f);
					if(_menu.transform.GetChild(i).GetComponent<Text>().color.a <= 0)
					{
						_menu.transform.localPosition = new Vector3(0, 0, 0);
						_menu.SetActive(false);
						_hideButtonsMenu = false;
						break;
					}
				}
			}
		}
		// Showing only raises the alpha; it does not reactivate the panel, so ButtonWorker
		// activates it before requesting the fade.
		if(_showButtonsMenu)
		{
			for(int i = 0; i < _menu.transform.childCount; i++)
			{
				if(_menu.transform.GetChild(i).GetComponent<Text>() != null)
				{
					Text _t = _menu.transform.GetChild(i).GetComponent<Text>();
					_t.color += new Color(0, 0, 0, 0.04f);
					if(_menu.transform.GetChild(i).GetComponent<Text>().color.a >= 1)
					{
						_showButtonsMenu = false;
						break;
					}
				}
			}
		}
		if(_showButtonsSettings)
		{
			for(int i = 0; i < _settings.transform.childCount; i++)
			{
				if(_settings.transform.GetChild(i).GetComponent<Text>() != null)
				{
					Text _t = _settings.transform.GetChild(i).GetComponent<Text>();
					_t.color += new Color(0, 0, 0, 0.04f);
					if(_settings.transform.GetChild(i).GetComponent<Text>().color.a >= 1)
					{
						_showButtonsSettings = false;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps quality levels 0–2 to their own labels. Every higher level falls into the default
	/// label.
	/// </summary>
	private string GraphicsRus()
	{
		switch (QualitySettings.GetQualityLevel())
		{
			case 0:
				return "Низкий";
			case 1:
				return "Средний";
			case 2:
				return "Высокий";
			default:
				return "Ультра";
		}
	}
	/// <summary>
	/// This method and ShowButtonsSettings are called by name through SendMessage from the other
	/// panel's button. Only the flag is set here, and Update does the fading.
	/// </summary>
	private void ShowButtonsMenu()
	{
		_showButtonsMenu = true;
	}

	private void ShowButtonsSettings()
	{
		_showButtonsSettings = true;
	}

	void OnMouseEnter()
	{
		// Hovering lowers green and blue by 0.5 to tint the text. Exit adds the same amount back,
		// so the two calls must stay paired to restore the colour.
		ThisText.color -= new Color(0, 0.5f, 0.5f, 0);
	}

	void OnMouseExit()
	{
		ThisText.color += new Color(0, 0.5f, 0.5f, 0);
	}

	void ButtonWorker() 
	{
		if(ButtonName == "New Game")
		{
			Application.LoadLevel("Game1");
		}
		// New Game is checked in its own if. Every other name goes through this else-if chain.
		if (ButtonName == "Campaign") {
			Application.LoadLevel("Campaign");
		}
		else if(ButtonName == "Options")
		{
			_settings.SetActive(true);
			// The two panels switch in opposite directions in the same frames. Back fades settings
			// in while this instance fades the menu out.
			GameObject.Find("Back").SendMessage("ShowButtonsSettings", SendMessageOptions.DontRequireReceiver);
			_hideButtonsMenu = true;
		}
		else if(ButtonName == "Back")
		{
			_menu.SetActive(true);
			_hideButtonsSettings = true;
			GameObject.Find("Options").SendMessage("ShowButtonsMenu", SendMessageOptions.DontRequireReceiver);
		}

		else if(ButtonName == "Music")
		{
			// Music is only stored as 0 or 1 here. Whatever reads the key elsewhere decides
			// playback.
			if(PlayerPrefs.GetInt("Music") == 0)
			{
				PlayerPrefs.SetInt("Music", 1);
				if(PlayerPrefs.GetInt("Language") == 1)
				{
					ThisText.text = "МУЗЫКА: ВКЛ.";
				}
				else
				{
					ThisText.text = "MUSIC: ON";
				}
			}
			else
			{
				PlayerPrefs.SetInt("Music", 0);
				if(PlayerPrefs.GetInt("Language") == 1)
				{
					ThisText.text = "МУЗЫКА: ВЫКЛ.";
				}
				else
				{
					ThisText.text = "MUSIC: OFF";
				}
			}
		}
		else if(ButtonName == "Sound")
		{
			// Toggles the listener volume between 0 and 1. Any nonzero volume turns sound off.
			if(AudioListener.volume != 0)
			{
				AudioListener.volume = 0;
				if(PlayerPrefs.GetInt("Language") == 1)
				{
					ThisText.text = "ЗВУК: ВЫКЛ.";
				}
				else
				{
					ThisText.text = "SOUND: OFF";
				}
			}
			else
			{
				AudioListener.volume = 1;
				if(PlayerPrefs.GetInt("Language") == 1)
				{
					ThisText.text = "ЗВУК: ВКЛ.";
				}
				else
				{
					ThisText.text = "SOUND: ON";
				}
			}
		}
		else if(ButtonName == "Difficulty")
		{
			// Difficulty cycles 1 → 1.3 → 2 → 3.5 → 1. Any unrecognised value restarts the cycle
			// at 1.
			if(PlayerPrefs.GetFloat("ZombiesModifier") == 1f)
			{
				PlayerPrefs.SetFloat("ZombiesModifier", 1.3f);
			}
			else if(PlayerPrefs.GetFloat("ZombiesModifier") == 1.3f)
			{
				PlayerPrefs.SetFloat("ZombiesModifier", 2f);
			}
			else if (PlayerPrefs.GetFloat("ZombiesModifier") == 2f)
			{
				PlayerPrefs.SetFloat("ZombiesModifier", 3.5f);
			}
			else
			{
				PlayerPrefs.SetFloat("ZombiesModifier", 1f);
			}
			if(PlayerPrefs.GetInt("Language") == 1)
			{
				if(PlayerPrefs.GetFloat("ZombiesModifier") == 1f)
				{
					ThisText.text = ("СЛОЖНОСТЬ: ЛЕГКО");
				}
				else if(PlayerPrefs.GetFloat("ZombiesModifier") == 1.3f)
				{
					ThisText.text = ("СЛОЖНОСТЬ: СРЕДНЕ");
				}
				else if(PlayerPrefs.GetFloat("ZombiesModifier") == 2f)
				{
					ThisText.text = ("СЛОЖНОСТЬ: СЛОЖНО");
				}
				else if(PlayerPrefs.GetFloat("ZombiesModifier") == 3.5)
				{
					ThisText.text = ("СЛОЖНОСТЬ: НЕВОЗМОЖНО");
				}
			}
			else
			{
				if(PlayerPrefs.GetFloat("ZombiesModifier") == 1f)
				{
					ThisText.text = ("DIFFICULTY: EASY");
				}
				else if(PlayerPrefs.GetFloat("ZombiesModifier") == 1.3f)
				{
					ThisText.text = ("DIFFICULTY: NORMAL");
				}
				else if(PlayerPrefs.GetFloat("ZombiesModifier") == 2f)
				{
					ThisText.text = ("DIFFICULTY: HARD");
				}
				else if(PlayerPrefs.GetFloat("ZombiesModifier") == 3.5f)
				{
					ThisText.text = ("DIFFICULTY: IMPOSSIBLE");
				}
			}
		}
		else if(ButtonName == "Graphics Level")
		{
			// The level bounces between 0 and 3. For example, 1 → 2 → 3 → 2 → 1 → 0 → 1. The
			// direction flips only on reaching an end and is kept per instance.
			if(QualitySettings.GetQualityLevel() == 3)
			{
				_increase = false;
			}
			else if(QualitySettings.GetQualityLevel() == 0)
			{
				_increase = true;
			}
			if(_increase)
			{
				QualitySettings.IncreaseLevel();
			}
			else
			{
				QualitySettings.DecreaseLevel();
			}
			if(PlayerPrefs.GetInt("Language") == 1)
			{
				ThisText.text = ("УРОВЕНЬ ГРАФИКИ: " + GraphicsRus().ToUpper());
			}
			else
			{
				ThisText.text = ("GRAPHICS LEVEL: " + QualitySettings.names[QualitySettings.GetQualityLevel()].ToUpper());
			}
		}
		else if(ButtonName == "Exit")
		{
			Application.Quit();
		}
	}
}
