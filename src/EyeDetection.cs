using UnityEngine;

public class EyeDetection : MonoBehaviour {

    public GameObject EnemyRobot;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag=="Player")
        {
            // HitRobot is never reset, so the robot chases every frame after first sight.
            EnemyRobot.GetComponent<NavAgent>().HitRobot = true;
            EnemyRobot.GetComponent<NavAgent>().PlayerDetection();
        }
    }
}
