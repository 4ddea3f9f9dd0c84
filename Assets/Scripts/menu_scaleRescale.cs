using UnityEngine;

public class menu_scaleRescale : MonoBehaviour {
	
	private Transform _t;

	void Start () {
		_t = transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
