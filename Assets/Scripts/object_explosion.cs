/*
 * On creation, sends TakeDamage with Damage once to every collider within Radius.
 */
using UnityEngine;

public class object_explosion : MonoBehaviour {

	private Collider[] _cols;
	public float Radius = 4;
	public int Damage = 50;
	// Use this for initialization
	void Start () 
	{
		_cols = Physics.OverlapSphere(transform.position, Radius);
		foreach(Collider _c in _cols)
		{	
			_c.SendMessage("TakeDamage", Damage, SendMessageOptions.DontRequireReceiver);
		}
	}

}
