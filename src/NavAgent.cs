/*
 * Enemy robot with the same patrol, alert and shoot logic as CarNavAgent, plus run, shoot and
 * die_back animations. It adds itself to Manger in Awake and reacts to the RobotDestination and
 * RobotBullet tags. EyeDetection sets HitRobot and calls PlayerDetection when a Player-tagged
 * object enters its trigger.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavAgent : MonoBehaviour {
    public Transform player;
    public Transform Car;
    public float FollowDistance = 20;
    public Transform[] PatrollingPoints;    
    private int DestionationPoint = 0;
    private NavMeshAgent Agent;

    public bool HitRobot;
    private Transform myTrasnform;
    public float life = 10;
    
    public bool IsAlive;
    public GameObject Blast;
   
    void Awake()
    {
        // Awake runs before any Start for objects loaded with the scene, so those robots are
        // counted before the first frame.
        GameObject.Find("GameManager").GetComponent<Manger>().NoOfEnemies++;
       
    }
    void Start()
    {
        Agent = GetComponent<NavMeshAgent>();

        IsAlive = true;
        HitRobot = false;

        if (gameObject.tag == "Type2")
        {
            NextPoint();

        }
    }
    
    void Update()
    {
        if(gameObject.tag== "Type3")
        {
            PlayerDetection();
        }
        // HitRobot is never cleared in this class, so once a bullet or the eye trigger sets it,
        // the robot pursues every frame.
        if(HitRobot==true)
        {
            PlayerDetection();
        }
        if(gameObject.tag=="Type1")
        {

        }

    }
    public void NextPoint()
    {
        // Integer Random.Range excludes the upper bound, so with 3 points the index is 0 to 2, and
        // repeats are possible.
        DestionationPoint = Random.Range(0,PatrollingPoints.Length);
        Agent.destination = PatrollingPoints[DestionationPoint].position;
    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "RobotDestination")
        {
            NextPoint();
        }
    }
    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "RobotBullet")
        {
            HitRobot = true;
            life--;
            // With the default life of 10, the tenth RobotBullet collision reaches 0 and runs the
            // death sequence once.
            if (life==0)
            {
                IsAlive = false;
    
                Agent.GetComponent<Animation>().Play("die_back");
                // Setting the destination to its own position halts the agent, so die_back plays
                // in place during the 0.5 seconds before the object is destroyed.
                Agent.destination = transform.position;
                Instantiate(Blast, transform.position, transform.rotation);
                Destroy(GetComponent<bl_MiniMapItem>().cacheItem, 0.5f);
                Destroy(gameObject ,0.5f);
                // Matches the single NoOfEnemies increment from Awake, so Manger can compare dead
                // enemies against the total.
                GameObject.Find("GameManager").GetComponent<Manger>().DeadEnemies++;
            }
        }
    }
    public void PlayerDetection()
    {
        if (GameObject.Find("GameManager").GetComponent<Manger>().Switching == true && IsAlive == true && GameObject.Find("GameManager").GetComponent<Manger>().isalive == true)
        {
            Agent.stoppingDistance = 40f;
            Agent.destination = Car.transform.position;
            transform.LookAt(Car);
            if (Agent.remainingDistance <= 40f)
            {
               
                Agent.GetComponent<WeaponLauncher>().Shoot();
                Agent.GetComponent<Animation>().Play("shoot");
                // The speed is set after Play on every call made within range, so the shoot clip
                // runs at 0.3 speed.
                GetComponent<Animation>()["shoot"].speed = 0.3f;
            }
            // Beyond 40 units the run clip plays while the agent closes in toward the stopping
            // distance.
            if (Agent.remainingDistance > 40)
            {
                Agent.GetComponent<Animation>().Play("run");
            }
        }
       
        if (GameObject.Find("GameManager").GetComponent<Manger>().Switching == false && IsAlive == true && GameObject.Find("GameManager").GetComponent<Manger>().isalive == true)
        {
            Agent.stoppingDistance = 40f;
            Agent.destination = player.position;
            transform.LookAt(player);
            if (Agent.remainingDistance <= 40f)
            {
          
                Agent.GetComponent<WeaponLauncher>().Shoot();
                Agent.GetComponent<Animation>().Play("shoot");
                GetComponent<Animation>()["shoot"].speed = 0.3f;
            }
           else if (Agent.remainingDistance > 40)
            {
                Agent.GetComponent<Animation>().Play("run");
            }
        }
    }

 }   
