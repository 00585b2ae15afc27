using UnityEngine;

/// <summary>
/// The robot's script. Each EnemyBullet that hits it takes 0.1 off the manager's playerHealth, so
/// ten hits kill it, as ten kill an enemy, and fail the level.
/// </summary>
public class Player : MonoBehaviour
{
	public bool isAlive = true;

	// Cleared while the robot transforms into the car, set again once it stands.
	public bool grounded = true;

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "EnemyBullet" && isAlive == true)
		{
			Manger manager = GameObject.Find("GameManager").GetComponent<Manger>();
			manager.playerHealth -= 0.1f;
			if (manager.playerHealth <= 0f)
			{
				isAlive = false;
				manager.isalive = false;
				manager.LevelFailed();
			}
		}
	}
}
