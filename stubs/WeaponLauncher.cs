// Stand-in for the weapon asset's launcher, which can't be had here: Shoot() fires a copy of its
// projectile from the launcher's position and rotation, no faster than its fire rate, and each copy
// goes after its life time.
using UnityEngine;

public class WeaponLauncher : MonoBehaviour
{
	public GameObject projectile;
	public float fireRate = 0.2f;
	public float lifeTime = 2f;
	float nextShot;

	public void Shoot()
	{
		if (Time.time < nextShot)
			return;
		nextShot = Time.time + fireRate;
		Destroy(Instantiate(projectile, transform.position, transform.rotation), lifeTime);
	}
}
