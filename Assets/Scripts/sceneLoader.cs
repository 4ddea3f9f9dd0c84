/*
 * Loads the scene with the given name when Load is called.
 */
using UnityEngine;

public class sceneLoader : MonoBehaviour {

	public void Load(string name){
		Application.LoadLevel (name);
	}
}
