/*
 * Spawns a random enemy prefab at this object's position whenever its interval has elapsed and its
 * renderer is off-screen, as long as the live enemy count kept in PlayerPrefs is below a cap. The
 * difficulty modifier scales the cap, the interval and the growth period once at start. After that
 * the cap rises by 5 each period.
 */
using UnityEngine;

public class game_spawner : MonoBehaviour {

	public GameObject[] Enemies;
	public float Timer = 10f;
	private float _realTimer = 10f;
    public int MaxZombies = 40;
	private Renderer _r;
	private Transform _t;
    private float _spawnerUpTime = 120f;
    private float _spawnerTimer;
    private float _zombieMod;
	// Use this for initialization
	void Start () 
	{
		_t = transform;
		_r = GetComponent<Renderer>();
        _zombieMod = PlayerPrefs.GetFloat("ZombiesModifier");
        // With modifier 2, the cap goes from 40 to 80, the growth period from 120 s to 60 s and
        // the interval from 10 s to 5 s.
        MaxZombies = Mathf.FloorToInt(MaxZombies * _zombieMod);
        _spawnerUpTime /= _zombieMod;
        Timer /= _zombieMod;
	}
	
	// Update is called once per frame
	void Update () 
	{
		_realTimer -= Time.deltaTime;
		if(_realTimer <= 0)
		{
			if(_r.isVisible == false)
			{
				Spawn();
			}
		}
        _spawnerTimer += Time.deltaTime;
        if (_spawnerTimer >= _spawnerUpTime) {
            MaxZombies += 5;
            _spawnerTimer = 0;
        }
	}

	private void Spawn()
	{
		// The countdown restarts even when the cap blocks a spawn, so the next attempt comes one
		// full interval later. Each real spawn shortens the interval by 0.1 × modifier until it is
		// no longer above 3.
		_realTimer = Timer;
		if(PlayerPrefs.GetInt("Zombies") < MaxZombies)
		{
			Instantiate(Enemies[Random.Range(0, Enemies.Length)], _t.position, Quaternion.identity);
			if(Timer > 3)
			{
				Timer -= 0.1f * _zombieMod;
			}
		}
	}
}
