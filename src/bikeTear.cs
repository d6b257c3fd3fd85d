/*
 * Spins two parts of the object found by name. Start finds Cylinder098, PedalPivot and HandleSet
 * by substring among descendants; Update rotates the first two about local z by angle degrees each
 * frame, and angle grows 0.3 per second, so the spin speeds up.
 */
using UnityEngine;

public class bikeTear : MonoBehaviour {
    GameObject zenrin;
    GameObject pedal;
    GameObject handle;
    float angle;
    // Use this for initialization
    void Start () {
        zenrin = FindDeep(this.gameObject,"Cylinder098");
        pedal = FindDeep(this.gameObject,"PedalPivot");
        handle = FindDeep(this.gameObject,"HandleSet");
    }
    
    // Update is called once per frame
    void Update () {
        zenrin.transform.Rotate(new Vector3(0,0,angle));
        pedal.transform.Rotate(new Vector3(0,0,angle));
        angle += Time.deltaTime*0.3f;
        if( angle >=360f){ angle = angle-360f;}
    }
    
    /// <summary>
    /// Returns the first Transform, the object itself included, whose name contains the text, or
    /// null.
    /// </summary>
    private GameObject FindDeep(GameObject self, string name){
        Transform[] children = self.GetComponentsInChildren<Transform>();
        foreach (Transform child in children){
            if (child.name.IndexOf (name) >= 0){
                return child.gameObject;
            }
        }
        return null;
    }
}
