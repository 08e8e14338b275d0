using UnityEngine;

/// <summary>
/// Drives this vehicle from the scene's Vcontroller while enabled. The first two wheels steer.
/// Between EmergencyBrake and UnBrake the wheels brake fully with no torque.
/// </summary>
[System.Serializable]
public class CarControl : MonoBehaviour 
{
	public WheelCollider[] wheels;
	public Vcontroller controller;
	public float maxSteerAngle = 30.0f;
	public float maxTorque = 200.0f;
	public float maxBrakeTorque = 1000.0f;
	private bool emergency = false;

	public virtual void FixedUpdate ()
	{
	   // Positive vx is left, and a positive steerAngle turns right.
	   wheels[0].steerAngle = wheels[1].steerAngle = -controller.vx * maxSteerAngle;
	   foreach( WheelCollider wheel in wheels )
	   {
	      wheel.motorTorque = emergency ? 0 : controller.vy * maxTorque;
	      wheel.brakeTorque = emergency ? maxBrakeTorque : controller.brake * maxBrakeTorque;
	   }
	}

	public virtual void EmergencyBrake ()
	{
	   emergency = true;
	}

	public virtual void UnBrake ()
	{
	   emergency = false;
	}
}
