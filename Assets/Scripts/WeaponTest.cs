/*
 * Plays draw, fire and reload clips on animationGO's Animation component in response to input
 * checked every frame. Coroutines set the drawWeapon and reloading flags for a fixed wait, which
 * blocks firing and reloading until the wait ends; reloading also blocks drawing.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public partial class WeaponTest : MonoBehaviour
{
	public WeaponTest()
	{
		drawAnim = "Draw";
		fireLeftAnim = "Fire";
		reloadAnim = "Reload";
	}
	
	public virtual void Start()
	{
		StartCoroutine_Auto(DrawWeapon());
	}
	
	public virtual void Update()
	{
		if (Input.GetButtonDown("Fire1") && !reloading && !drawWeapon)
		{
			Fire();
		}
		if (Input.GetKeyDown("r") && !reloading && !drawWeapon)
		{
			StartCoroutine_Auto(Reloading());
		}
		if (Input.GetKeyDown("1") && !reloading)
		{
			StartCoroutine_Auto(DrawWeapon());
		}
	}
	
	public virtual void Fire()
	{
		animationGO.GetComponent<Animation>().CrossFadeQueued(fireLeftAnim, 0.08f, QueueMode.PlayNow);
	}
	
	public virtual IEnumerator DrawWeapon()
	{
		// A second draw started during the 0.6 second wait ends here, so its flag cannot be
		// cleared early.
		if (drawWeapon)
		{
			yield break;
		}
		
		animationGO.GetComponent<Animation>().Play(drawAnim);
		drawWeapon = true;
		yield return new WaitForSeconds(0.6f);
		drawWeapon = false;
	}
	
	public virtual IEnumerator Reloading()
	{
		if (reloading)
		{
			yield break;
		}
		
		animationGO.GetComponent<Animation>().Play(reloadAnim);
		reloading = true;
		yield return new WaitForSeconds(2f);
		reloading = false;
	}
	
	public virtual void Main()
	{
	}
}
