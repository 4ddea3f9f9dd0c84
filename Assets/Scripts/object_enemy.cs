/*
 * Controls one enemy. It chases the player on a NavMesh, attacks when close with a clear line of
 * sight, and takes damage through TakeDamage messages. When Health drops to zero it dies once: it
 * updates shared PlayerPrefs counters, may drop an item, and destroys itself after five seconds.
 * The live count in "Zombies" goes up in Start and down in Death, and the spawner reads it to cap
 * the number of enemies. The animator bools attacking, walking and dead are kept mutually
 * exclusive by each state method.
 */
using UnityEngine;

public class object_enemy : MonoBehaviour {

	public bool Boss;
	public GameObject[] Drops;
	private Transform _model;
	private Animator _a;
	public int Health = 100;
	public int Damage = 10;
	public float AttackDistance = 1.5f;
	public int reward;
	public float TimeToDamage = 0.6f;
	public GameObject GetDamageEffect;
	private Transform _player;
	private Transform _t;
	private NavMeshAgent _navmesh;
	private AudioSource _audio;
	public bool _dead;
	public AudioClip AttackSnd;
	public AudioClip[] DeathSnds;
	public GameObject LastAudio;
	player_controller _ply;
	

	private float timer;
	private float deathTimer;
	/// <summary>
	/// Raycast hit reused across frames to test line of sight to the player.
	/// </summary>
	RaycastHit _hit;
	public ParticleSystem[] Effects;
	// Use this for initialization
	void Start () 
	{
		_player = GameObject.Find("Player").transform;
		_ply = _player.GetComponent<player_controller>();
		_navmesh = GetComponent<NavMeshAgent>();
		_t = transform;
		_model = _t.FindChild("Model");
		_a = _model.GetComponent <Animator>();
		_audio = GetComponent<AudioSource>();
		PlayerPrefs.SetInt("Zombies", PlayerPrefs.GetInt("Zombies") + 1);
        // The speed scale is modifier / 1.75, clamped to between 1 and 2. Modifier 1 gives 1,
        // modifier 2 gives about 1.14 and modifier 3.5 gives 2.
        _navmesh.speed*= Mathf.Clamp(PlayerPrefs.GetFloat("ZombiesModifier")/1.75f, 1f, 2f);

	}
	


	
	// Update is called once per frame
	void Update () 
	{
		// deathTimer stays 0 until Death sets it to 5. It then counts down, and the enemy and its
		// detached model are destroyed on the first frame it goes below 0.
		if(deathTimer > 0)
		{
			deathTimer -= Time.deltaTime;
		}
		if(deathTimer < 0)
		{
			Destroy(_model.gameObject);
			Destroy(gameObject);
		}
		// timer is the attack cooldown. When it runs out, clearing attacking lets Attack fire
		// again.
		if(timer > 0)
		{
			timer -= Time.deltaTime;
		}
		if(timer < 0)
		{
			timer = 0;
			_a.SetBool("attacking", false);
		}
		if(Health > 0)
		{
            var rayDirection = _player.position - _t.position;
            // The test compares the square root of the distance. With AttackDistance 1.5, attacks
            // start once the player is within 2.25 units.
            if (Mathf.Sqrt(rayDirection.magnitude) < AttackDistance)
            {
                if (Physics.Raycast(_t.position + _t.up, _player.position - _t.position - new Vector3(0, 0.5f, 0), out _hit, 1000))
                {
                    if (_hit.collider.tag == "Player")
                    {
                        _navmesh.enabled = true;
                        if (_navmesh.enabled)
                        {
                            _navmesh.enabled = false;
                        }
                        if (!_ply._dead && !_ply.win) {
                            Attack();
                        }
                    }
                    else
                    {
                        Moving();
                    }
                }
                else
                {
                    Moving();
                }
            }
            else
            {
                Moving();
            }
		}
		else
		{
			Death();
		}
		if(!_dead)
		{
            // The model turns on the horizontal plane only, since the height of both points is
            // zeroed.
            _model.rotation = Quaternion.LookRotation(new Vector3(_player.position.x, 0, _player.position.z) - new Vector3(_t.position.x, 0, _t.position.z));


		}
	}

	/// <summary>
	/// One damage message and one sound are sent per attack cycle. TimeToDamage then sets the gap
	/// before the next one, 0.6 s by default.
	/// </summary>
	private void Attack()
	{
		if (!_a.GetBool ("attacking")) {
			
			foreach (ParticleSystem _p in Effects) {
				_p.Play ();
			}
			_a.SetBool ("attacking", true);
			_a.SetBool ("walking", false);
			_a.SetBool ("dead", false);
			_audio.clip = AttackSnd;
			if (!_ply._dead) {
				_audio.Play ();
			}
			_player.SendMessage ("TakeDamage", Damage, SendMessageOptions.DontRequireReceiver);
			timer = TimeToDamage;
		}
	}

	private void Moving()
	{
		if(!_navmesh.enabled)
		{
			_navmesh.enabled = true;
		}
		// The target is 2 units short of the player along this enemy's facing, so it stops before
		// overlapping the player.
		_navmesh.destination = _player.position - _t.forward * 2f;
		if(!_a.GetBool("walking"))
		{
			_a.SetBool("attacking", false);
			_a.SetBool("walking", true);
			_a.SetBool("dead", false);
		}
	}
	/// <summary>
	/// Reached through SendMessage from the player's weapons and from explosions, so it can stay
	/// private.
	/// </summary>
	private void TakeDamage(int _damage)
	{
		Health = Health - _damage;
	}

	private void Death()
	{
			// Death runs every frame while Health is at or below zero. Both guards make the body
			// run only once.
			if(!_a.GetBool("dead") && !_dead)
			{
				PlayerPrefs.SetInt("Zombies", PlayerPrefs.GetInt("Zombies")-1);
				_a.SetBool("attacking", false);
				_a.SetBool("walking", false);
				_a.SetBool("dead", true);
				// The death sound plays on a separately spawned object, so it does not depend on
				// this enemy's own AudioSource.
				GameObject _au = (GameObject)Instantiate(LastAudio, _t.position, Quaternion.identity);
				_au.GetComponent<AudioSource>().clip = DeathSnds[Random.Range(0, DeathSnds.Length)];
				_au.GetComponent<AudioSource>().Play();
				_dead = true;
				_model.parent = null;
				// Null slots in Drops mean no drop. For example, with 4 slots and 2 of them null,
				// an item drops half the time.
				int _dropIndex = Random.Range(0, Drops.Length);
				if(Drops[_dropIndex] != null)
				{
					Instantiate(Drops[_dropIndex], _t.position + _t.up/2, Quaternion.identity);
				}
				if(!Boss)
				{
					PlayerPrefs.SetInt("ZombiesKilled", PlayerPrefs.GetInt("ZombiesKilled")+1);
				}
				if(Boss)
				{
					PlayerPrefs.SetInt("BossesKilled", PlayerPrefs.GetInt("BossesKilled")+1);
				}
				PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + reward);
				// The collider and agent are turned off so the corpse neither blocks nor moves
				// during its 5 s before destruction.
				GetComponent<CapsuleCollider>().enabled = false;
				GetComponent<NavMeshAgent>().enabled = false;
				deathTimer = 5;
			}
	}
}
