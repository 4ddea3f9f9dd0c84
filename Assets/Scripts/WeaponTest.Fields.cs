/*
 * Inspector values for WeaponTest: three animation names, the animated object and two flags.
 */
using UnityEngine;

public partial class WeaponTest
{
	public string drawAnim;
	public string fireLeftAnim;
	public string reloadAnim;
	public GameObject animationGO;
	public bool reloading;
	public bool drawWeapon;
}
