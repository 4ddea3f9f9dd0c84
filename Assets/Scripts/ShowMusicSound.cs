/*
 * Rewrites its own Text label every frame: an object named "sound" reports whether listener volume
 * is nonzero, one named "music" reports the stored Music preference.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowMusicSound : MonoBehaviour {

	void Update () {
		if(gameObject.name == "sound"){
			if(AudioListener.volume != 0){
				GetComponent<Text>().text 	= "SOUND: ON";
			}else{
				GetComponent<Text>().text 	= "SOUND: OFF";
			}
		}

		if(gameObject.name == "music"){
			if(PlayerPrefs.GetInt("Music") == 0){
				GetComponent<Text>().text 	= "MUSIC: OFF";
			}else{
				GetComponent<Text>().text 	= "MUSIC: ON";
			}
		}
	}
}
