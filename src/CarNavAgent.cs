/*
 * Drives an enemy car on a NavMesh: it patrols random points, chases and shoots a target once
 * alerted, and is destroyed after enough bullet hits. Start adds one to the GameManager's Manger
 * enemy count, and death adds one to its dead count. The tag picks the behaviour: Type2 patrols
 * from Start, Type3 pursues every frame, and any car with HitCar set pursues too. HitCar is set
 * here on a bullet hit, or by CarEyeDetection when the player enters its trigger.
 */
using UnityEngine;
using UnityEngine.AI;

public class CarNavAgent : MonoBehaviour
{
    public Transform PlayerRobot;
    public Transform Car;
    public Transform[] PatrollPoint;

    private NavMeshAgent CarAgent;

    private int DestinationPoint;
    public float Carlife=10;
    public float FollowDistance=20;

    public bool HitCar;
    public bool IsAlive;
    private Transform myTrasnform;

    public GameObject Blast;
    public GameObject[] Tyre;

    private void Start()
    {
        // Looked up by name, so the scene needs an object called GameManager that carries a Manger
        // component.
        GameObject.Find("GameManager").GetComponent<Manger>().NoOfEnemies++; 
        CarAgent = GetComponent<NavMeshAgent>();
        HitCar = false;
        IsAlive = true;
        if(gameObject.tag=="Type2")
        {
            NextDestination();

        }
    }

 
  private void Update()
    {

        if(gameObject.tag == "Type3")
        {
            PlayerDetect();
        }
        if(HitCar==true)
        {
            PlayerDetect();
        }
        foreach(GameObject obj in Tyre)
        {
            obj.transform.Rotate(45, 0, 0);
        }
    }

    public void NextDestination()
    {
        // Integer Random.Range excludes the upper bound, so with 4 points the index is 0 to 3, and
        // the same point can be picked twice in a row.
        DestinationPoint = Random.Range(0,PatrollPoint.Length);
        CarAgent.destination = PatrollPoint[DestinationPoint].position;
    }
    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag=="Destination")
        {
            NextDestination();
        }
    }
    private void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag=="CarBullet")
        {
            HitCar = true;
            Carlife--;
            
            // Starting from 10, the tenth bullet brings Carlife to 0 and triggers the blast, the
            // delayed destroys and the dead count.
            if (Carlife==0)
            {
                IsAlive = false;
               
               Instantiate(Blast,transform.position,transform.rotation);
                Destroy(GetComponent<bl_MiniMapItem>().cacheItem, 0.5f);
                Destroy(gameObject, 0.1f);
                GameObject.Find("GameManager").GetComponent<Manger>().DeadEnemies++;
            }
        }
    }
    
    public void PlayerDetect()
    {
        // Switching selects the target: true chases the Car transform and false chases
        // PlayerRobot, and both branches require Manger.isalive.
        if (GameObject.Find("GameManager").GetComponent<Manger>().Switching == true && GameObject.Find("GameManager").GetComponent<Manger>().isalive == true)
        {
            
            CarAgent.stoppingDistance = 40f;
            CarAgent.destination = Car.transform.position;
            transform.LookAt(Car);
            // Fires on each call while the car is within the 40-unit stopping distance, so it
            // holds at range and keeps shooting.
            if (CarAgent.remainingDistance <= 40f)
            {
               
                CarAgent.GetComponent<WeaponLauncher>().Shoot();
            }
        }
        if (GameObject.Find("GameManager").GetComponent<Manger>().Switching == false && IsAlive == true && GameObject.Find("GameManager").GetComponent<Manger>().isalive == true)
        {   
         
            CarAgent.stoppingDistance = 40f;
            CarAgent.destination = PlayerRobot.position;
            transform.LookAt(PlayerRobot);
            if (CarAgent.remainingDistance <= 40f)
            {
               
                CarAgent.GetComponent<WeaponLauncher>().Shoot();
            }
        }
    }
}
