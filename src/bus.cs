/*
 * Drives an object around the way points in a loop, starting at way[0]. Speed rises 5 per second
 * up to 6 and, within 4 units of the current point, falls toward a floor of 2; within 0.5 units it
 * moves on to the next point, waiting 5 seconds at index 1. It turns toward the point with a Lerp
 * on yaw, keeping the target's pitch and zero roll.
 */
using UnityEngine;

public class bus : MonoBehaviour {
    public Transform[] way;
    int index;
    CharacterController cc;
    float speed;
    float timer;
    // Use this for initialization
    void Start () {
        this.transform.position = way[0].position;
        timer = 5;
    }
    
    // Update is called once per frame
    void Update () {
        float dist = Vector3.Distance(transform.position,way[index].position);
        if( dist < 4 ) {
            speed -= Time.deltaTime*5;
            if( speed < 2 ) { speed = 2;}
        }else {
            speed += Time.deltaTime*5;
        }
        if( speed > 6 ){ speed = 6;}
        if( dist < 0.5f ) {
            // At way[1] speed is held at 0 until timer runs down from 5, then timer is reset for
            // the next visit.
            if( index == 1 ) {
                speed = 0;
                timer -= Time.deltaTime;
                if( timer > 0 ) { return ; }
                timer = 5;
            }
            index++;
            if( index >= way.Length)  { index = 0;}
        }
        Quaternion targetRotation = Quaternion.LookRotation(way[index].transform.position - transform.position); 
        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 3 * Time.deltaTime);
        transform.rotation = Quaternion.Euler(targetRotation.eulerAngles.x,transform.rotation.eulerAngles.y,0);

        transform.position += transform.forward * Time.deltaTime*speed;
    }
}
