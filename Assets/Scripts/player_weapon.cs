/*
 * Runs one first-person gun: hitscan shots along the camera's forward axis, clip and reserve ammo,
 * timed reloads and the ammo readout. Update starts a reload on R, otherwise fires or advances a
 * reload in progress, then redraws the shared AmmoText. Reload completion waits until the reload
 * animation has stopped, which is checked on later frames. The player controller reaches
 * SelectedWeapon and AddAmmo by message.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Оружия героя 
/// </summary>
public class player_weapon : MonoBehaviour {

	public int		Damage					= 15;		
	public int		MaxAmmo					= 120;		
	public int		MaxClipAmmo				= 30;		
	/// <summary>
	/// Reserve rounds outside the clip.
	/// </summary>
	private int		_ammo;						
	private int		_clipAmmo;					
	/// <summary>
	/// Minimum seconds between shots, counted down by _shootsTimer.
	/// </summary>
	public float	ShootsReloadTime		= 0.2f;		
	public bool		IsAutomatic;				
	public bool		UnlimitedAmmo;				
	public bool		Explosive;					
	private float	_shootsTimer;				

	/// <summary>
	/// Index 0 plays on firing, 1 when a reload starts, 2 when selected, 3 on an empty trigger
	/// pull.
	/// </summary>
	public AudioClip[]		Sounds 					= new	AudioClip[5];
	public float			DistanceOfAttack		= 1000;
	/// <summary>
	/// World-space offset added to the ray origin.
	/// </summary>
	public Vector3			DiffirentPosOfAttack	= Vector3.zero;
	private Transform		_t;
	private Animation		_a;
	private AudioSource		_audio;
	private bool			_isReloading;

	private ParticleSystem	_effect;
	private Text			_ammoText;

	private RaycastHit		_hit;
	private Transform		_cam;

	//Эффекты попаданий
	public GameObject[]		EffectsDamage;
	

	void Start () {
		_t			= transform;				
		// The parent is taken as the camera, so shots aim along the parent's forward axis.
		_cam		= _t.parent;
		_a			= GetComponent<Animation>();
		_audio		= GetComponent<AudioSource>();
		_effect		= _t.FindChild("Effect").GetComponent<ParticleSystem>();

		_ammo		= MaxAmmo;
		_clipAmmo	= MaxClipAmmo;

		_ammoText	= GameObject.Find ("AmmoText").GetComponent<Text>();
	}

	void Update () {
		
		if (Input.GetKeyDown("r") && _clipAmmo < MaxClipAmmo && _ammo > 0)
			Reloading();

		
		if (!_isReloading)
			Shoot();
		else
			Reloading();
		
		if (!UnlimitedAmmo) {
			//Патроны
			if(PlayerPrefs.GetInt ("Language") == 0){
				_ammoText.text	= "Ammo: " + _clipAmmo + "/" + _ammo;
			}else{
				_ammoText.text	= "ПАТРОНЫ: " + _clipAmmo + "/" + _ammo;
			}
		}
		else {
			_ammoText.text	= string.Empty;
		}
	}
	
	/// <summary>
	/// Can arrive before this object's Start has run, so it fetches the AudioSource itself if
	/// needed.
	/// </summary>
	void SelectedWeapon(){ 
		if(_audio == null){
			_audio = GetComponent<AudioSource>();
		}
		_audio.clip = Sounds[2];
		_audio.Play();
	}
	
	void Shoot(){
		
		// Automatic weapons fire while the button is held and others once per press; the cooldown
		// must be spent, the clip loaded and no draw animation playing.
		if ((IsAutomatic && Input.GetMouseButton(0) || (!IsAutomatic && Input.GetMouseButtonDown(0)))
			&& _shootsTimer <= 0 && _clipAmmo > 0 && !_a.IsPlaying("draw")){
				
				if (Physics.Raycast(_t.position + DiffirentPosOfAttack, _cam.forward, out _hit, DistanceOfAttack)){
					
					// Colliders tagged Player never receive damage from the ray; any other
					// collider is sent TakeDamage.
					if (_hit.collider.tag != "Player")
						_hit.collider.SendMessage("TakeDamage", Damage, SendMessageOptions.DontRequireReceiver);
					
					//Effects
					GameObject clone;
					if (Explosive){
						clone = Instantiate(EffectsDamage[0], _hit.point ,Quaternion.identity) as GameObject;
					}else if(_hit.collider.tag == "Enemy"){
						// An enemy hit gets an effect parented to its Model child, but only while
						// that enemy is not dead.
						if(!_hit.collider.gameObject.GetComponent<object_enemy>()._dead){
							clone = Instantiate(EffectsDamage[0], _hit.point ,Quaternion.identity) as GameObject;
							clone.transform.parent = _hit.collider.transform.FindChild("Model");
						}
					}else if(_hit.collider.tag == "Terrain"){
						clone = Instantiate(EffectsDamage[2], _hit.point ,Quaternion.identity) as GameObject;
					}else{
						clone = Instantiate(EffectsDamage[1], _hit.point ,Quaternion.identity) as GameObject;
					}
					//-- Effects
				}
				
				_effect.Play();		
				_audio.clip = Sounds[0];
				_audio.Play();
				_a.Stop();
				_a.Play("fire");
				// Restarts the cooldown.
				_shootsTimer = ShootsReloadTime;
				if (!UnlimitedAmmo)
					_clipAmmo--;
			}else if (_clipAmmo <= 0 && _ammo > 0)
				Reloading();
			else if (Input.GetMouseButtonDown(0) && _clipAmmo == 0){
				_audio.clip = Sounds[3];
				_audio.Play();
			}
		
		if (_shootsTimer > 0)
			_shootsTimer -= Time.deltaTime;
	}
	
	void AddAmmo(){
		// Adds one clip's worth to the reserve, capped at MaxAmmo: with 30 per clip and a 120 cap,
		// a reserve of 100 becomes 120, not 130.
		if (_ammo + MaxClipAmmo < MaxAmmo)
			_ammo += MaxClipAmmo;
		else
			_ammo = MaxAmmo;
	}


	/// <summary>
	/// Works in two phases: the first call starts the reload animation and sets _isReloading, then
	/// Update keeps calling until the animation stops and the clip is filled. Example: clip 10 of
	/// 30 with a reserve of 50 ends at 30 and 30; with a reserve of 15 the clip becomes 25 and the
	/// reserve 0.
	/// </summary>
	void Reloading(){
		if (!_a.IsPlaying("reload") && !_isReloading) {
			_audio.clip = Sounds[1];
			_audio.Play();
			_a.Stop();
			_a.Play("reload");
			_isReloading = true;
		}else if(!_a.IsPlaying("reload") && _isReloading){
			if (_ammo - (MaxClipAmmo - _clipAmmo) > 0) {
				_ammo -= MaxClipAmmo - _clipAmmo;
				_clipAmmo = MaxClipAmmo;
			}else {
				_clipAmmo += _ammo;
				_ammo = 0;
			}
			_isReloading = false;
		}
	}	
}
