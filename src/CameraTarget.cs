using UnityEngine;

// On the object "CameraTarget", a child of the car: Vitesse turns it to face forward (0) or back (180).
[System.Serializable]
public class CameraTarget : MonoBehaviour 
{
	public virtual void SwitchDirection ( int angle )
	{
	   transform.localEulerAngles = new Vector3(0, angle, 0);
	}
}
