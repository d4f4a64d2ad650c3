/*
 * Holds a weapon's current ammo and its maximum.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
	public int WeaponAmmo;
	public int maxWeaponAmmo;
}
