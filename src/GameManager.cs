using UnityEngine;

/// <summary>
/// Starts the driving scene. ControlleMode is the player's choice on the Home page: "wheel",
/// "touch", "gyro" or "joystick". Vcontroller sits on this object.
/// </summary>
[System.Serializable]
public class GameManager : MonoBehaviour 
{
	public static string ControlleMode = "wheel";

	public Transform parking;
	public lookatParking pointer;

	public virtual void Start ()
	{
	   ((Vitesse)GameObject.Find("BoiteVitesse").GetComponent(typeof(Vitesse))).StartBoite();
	   ((Vcontroller)GetComponent(typeof(Vcontroller))).StartController();

	   cameraController cam = (cameraController)GameObject.Find("CarCamera").GetComponent(typeof(cameraController));
	   cam.SetPos(new Vector2(cam.distance, cam.height));
	   cam.StartCam();

	   pointer.changeTarget(parking);
	   pointer.StartLook();
	}
}
