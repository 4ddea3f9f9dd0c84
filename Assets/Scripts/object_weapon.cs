/*
 * A pickup that the player collects by touching it. It either hands over its WeaponType or grants
 * 10 health, then turns off its visuals, plays its sound, and destroys itself once the sound ends.
 */
using UnityEngine;

public class object_weapon : MonoBehaviour {
	
	public string WeaponType = "fukk";
	private bool _picked;
	private AudioSource _audio;
	// Use this for initialization
	void Start () 
	{
		_audio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_picked)
		{
			if(!_audio.isPlaying)
			{
				Destroy(gameObject);
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			// _picked makes the pickup trigger only once, even while its sound is still playing.
			if(!_picked)
			{
				// Only weapon pickups hide their Model child. Health pickups keep it visible.
				if(WeaponType != "health")
				{
					other.SendMessage ("TakeWeapon", WeaponType, SendMessageOptions.DontRequireReceiver);
					transform.FindChild("Model").gameObject.SetActive(false);
				}
				else
				{
					other.SendMessage ("AddHealth", 10, SendMessageOptions.DontRequireReceiver);
				}
				_audio.Play();
				_picked = true;
				GetComponent<Light>().enabled = false;
				GetComponent<ParticleSystem>().Stop();
			}
		}
	}
}
