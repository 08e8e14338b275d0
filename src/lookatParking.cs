/*
 * Turns this object toward a parking target each frame once StartLook has run; changeTarget sets
 * that target.
 */
using UnityEngine;

[System.Serializable]
public class lookatParking : MonoBehaviour 
{
    private GameObject parking;
    private bool IsStarted = false;


	public virtual void StartLook ()
	{
      IsStarted = true;
	}

	public virtual void changeTarget ( Transform t )
	{
       parking = t.gameObject;
	}


	public virtual void Update ()
	{
	   if(IsStarted)
	      transform.LookAt(parking.transform);
	}

}
