/*
 * Relays a Player-tagged object entering this trigger to the linked enemy car, flagging it as hit
 * and starting its pursuit.
 */
using UnityEngine;

public class CarEyeDetection : MonoBehaviour
{

    public GameObject EnemyCar;
    void Start()
    {

    }

    void Update()
    {

    }
    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            EnemyCar.GetComponent<CarNavAgent>().HitCar = true;
            EnemyCar.GetComponent<CarNavAgent>().PlayerDetect();
            
        }
    }
}
