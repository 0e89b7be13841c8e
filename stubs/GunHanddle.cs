// Stand-in for the weapon kit's GunHanddle and Gun, with the members that GamePlay calls.
using UnityEngine;

public class GunHanddle : MonoBehaviour
{
	public Gun[] Guns;
	public Gun CurrentGun;

	public void SwitchGun (int index)
	{
		for (int i = 0; i < Guns.Length; i++)
			Guns [i].gameObject.SetActive (i == index);
		CurrentGun = Guns [index];
	}

	public void HideAllGuns ()
	{
		foreach (Gun gun in Guns)
			gun.gameObject.SetActive (false);
	}
}

public class Gun : MonoBehaviour
{
	public int AmmoPackMax;
	public int currentBulletsInMagazine;
	public int AmmoPack;
	public int Clip;
}
