/*
 * Resists body roll on each physics step. It compares how far the left and right suspensions are
 * extended and pushes the two wheel positions in opposite directions, in proportion to the
 * difference.
 */
using UnityEngine;

[System.Serializable]
public class AntiRollBar : MonoBehaviour 
{
    public WheelCollider WheelL;
    public WheelCollider WheelR;
    public float AntiRoll = 5000.0f;
    
    public virtual void FixedUpdate  ()
    {
        
        WheelHit hit = new WheelHit();
        // A travel of 1.0 means fully extended; an airborne wheel keeps that value and receives no
        // force.
        float travelL = 1.0f;
        float travelR = 1.0f;
     
        var groundedL = WheelL.GetGroundHit(out hit);
        if (groundedL)
            travelL = (-WheelL.transform.InverseTransformPoint(hit.point).y - WheelL.radius) / WheelL.suspensionDistance;
     
        var groundedR = WheelR.GetGroundHit(out hit);
        if (groundedR)
            travelR = (-WheelR.transform.InverseTransformPoint(hit.point).y - WheelR.radius) / WheelR.suspensionDistance;
     
        // Example: travelL 0.2 and travelR 0.6 give -2000, so the left wheel is pushed up by 2000
        // and the right one down.
        var antiRollForce = (travelL - travelR) * AntiRoll;
     
        if (groundedL)
            rigidbody.AddForceAtPosition(WheelL.transform.up * -antiRollForce,
                   WheelL.transform.position); 
        if (groundedR)
             rigidbody.AddForceAtPosition(WheelR.transform.up * antiRollForce,
                   WheelR.transform.position); 
        
    }
}
