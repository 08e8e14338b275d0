/*
 * Follows a target from behind. After StartCam, each LateUpdate eases the camera's yaw and height
 * toward the target's, places it distance units behind along that yaw and looks at the target.
 * SetPos stores a base distance and height, and SwitchCam toggles between those values and a far
 * view.
 */
using UnityEngine;

[System.Serializable]
public class cameraController : MonoBehaviour 
{
    public Transform target;
    private bool orbit = false;
    public bool StuntCam = false;
    public float distance = 10.0f;
    private float maxDistance = 0; 
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
    public int yMinLimit = -20;
    public int yMaxLimit = 80; 
    private float x = 0.0f;
    private float y = 0.0f;
    private bool Started = false;

    private float BaseDistance;
    private float BaseHeight;
    private bool CloseCam = true;

    public virtual void StartCam ()
    {
       Vector3 angles = transform.eulerAngles;	
       x = angles.y;
	   y = angles.x;

	   maxDistance = distance;
	   // Any inspector-set target is replaced by the object named CameraTarget; LateUpdate does
	   // nothing until Started is set here.
	   target = GameObject.Find("CameraTarget").transform;
 	   Started = true;
       
    }

    public virtual void SwitchCam ()
    {
       if(CloseCam)
       {
	       // Far view example: distance 7 and height 5 become 28 and 100.
	       distance *= 4;
		   height *= 20;
	       CloseCam = false;
	   }
	   else
	   {
	      // Restores the values from the last SetPos; if SetPos never ran, BaseDistance and
	      // BaseHeight are still 0.
	      CloseCam = true;
		  distance = BaseDistance;
		  height = BaseHeight;
	   }
		  
    }

	public virtual void SetPos ( Vector2 v  )
	{
	  // v.x is the distance and v.y the height; both also become the base values that SwitchCam
	  // returns to.
	  BaseDistance = distance = v.x;
	  BaseHeight = height = v.y;
	}


    public virtual void LateUpdate() 
	{
	    if(Started)
	    {
		   
	        float wantedRotationAngle = target.eulerAngles.y;
	        float wantedHeight = target.position.y + height;
        
	        float currentRotationAngle = transform.eulerAngles.y;
	        float currentHeight = transform.position.y;
        
	        // Damp the rotation around the y-axis
	        currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
	        // Damping times deltaTime is the fraction of the gap closed per frame, for example 2 ×
	        // 0.02 gives 4% at 50 fps.
	        currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        
	        // Convert the angle into a rotation
	        var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
        
	        // Set the position of the camera on the x-z plane to:
	        // distance meters behind the target
	        transform.position = target.position;
	        // Only yaw is used, so the camera stays level behind the target whatever the target's
	        // pitch or roll.
	        transform.position -= currentRotation * Vector3.forward * distance;
        
	        // Set the height of the camera
	        transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
 
 
	        // Always look at the target
	        transform.LookAt (target);
		}
	}
	
	/// <summary>
	/// Wraps at most one turn before clamping: -380 with limits -20 to 80 becomes -20 and stays
	/// -20.
	/// </summary>
	public static float ClampAngle (float angle, float min,  float max) 	{
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}

}
