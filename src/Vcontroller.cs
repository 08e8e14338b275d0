/*
 * Turns the chosen control scheme's input into steering (vx), throttle (vy) and brake values each
 * frame, and drives the brake, reverse and indicator lights from them. StartController must run
 * before Update. It reads GameManager.ControlleMode, keeps the matching input objects, deactivates
 * other input prefabs, and looks up the pedals, gearbox and light objects that Update relies on.
 * Update signs the throttle with the gearbox's gear, so reverse turns the throttle negative.
 */
using UnityEngine;

[System.Serializable]
public class Vcontroller : MonoBehaviour 
{
   	 public float vx;
	 public float vy;
	 public int brake = 0;
	 public int gear = 0;
	 /// <summary>
	 /// Set only in StartController; Update branches on it each frame.
	 /// </summary>
	 public ControlMode Mode;


	 private GameObject TouchPrefab;
	 private BtDirection BtLeft;
	 private BtDirection BtRight;
		
	 private GameObject WheelPrefab;
	 private RotableGui Volant;

	 private GameObject GyroPrefab;

	 private Pedal Accel;
	 private Pedal Frein;
	 private Vitesse Boite;

	 private GameObject BrakeLight;
	 private GameObject BackLight;

	 private GameObject  ClignotantGauche;
	 private GameObject  ClignotantDroite;
	

	 /// <summary>
	 /// Touch steering target: +1 while the left button is held, -1 for the right, otherwise 0.
	 /// </summary>
	 private float tx;
	


	public virtual void StartController ()
	{

	      if(GameManager.ControlleMode == "wheel")
		   {
			   Mode = ControlMode.Wheel;
			   Volant = (RotableGui)GameObject.Find("Steering").GetComponent(typeof(RotableGui));
			   WheelPrefab = GameObject.Find("WheelPrefab");

			   GameObject.Find("TouchPrefab").SetActive(false);
			   GameObject.Find("GyroPrefab").SetActive(false);



		   }
		   
		   if(GameManager.ControlleMode == "touch")
		   {
			   Mode = ControlMode.Touch;
			   TouchPrefab = GameObject.Find("TouchPrefab");
			   BtLeft = (BtDirection)GameObject.Find("LeftBT").GetComponent(typeof(BtDirection));
			   BtRight = (BtDirection)GameObject.Find("RightBT").GetComponent(typeof(BtDirection));

			   GameObject.Find("WheelPrefab").SetActive(false);
			   GameObject.Find("GyroPrefab").SetActive(false);

		   }
		   
		   
		   if(GameManager.ControlleMode == "gyro")
		   {
			   Mode = ControlMode.Gyro;
		   

			   GameObject.Find("WheelPrefab").SetActive(false);
			   GameObject.Find("TouchPrefab").SetActive(false);
				
		   }
		   
		   if(GameManager.ControlleMode == "joystick")
		   {
			   Mode = ControlMode.joystick;
			   GameObject.Find("WheelPrefab").SetActive(false);
			   GameObject.Find("TouchPrefab").SetActive(false);
				
		   }

		   Accel = (Pedal)GameObject.Find("Accel").GetComponent(typeof(Pedal));
		   Frein = (Pedal)GameObject.Find("Frein").GetComponent(typeof(Pedal));

		   Boite = (Vitesse)GameObject.Find("BoiteVitesse").GetComponent(typeof(Vitesse));
		  
		   
		   Debug.Log("Mode de control "+Mode);

		   

		   
		   

		   BrakeLight = GameObject.Find("BrakeLight");
		   BackLight = GameObject.Find("BackLight");

		   ClignotantGauche = GameObject.Find("CliG");
		   ClignotantDroite = GameObject.Find("CliD");

		   ClignotantGauche.gameObject.SetActive(false);
		   ClignotantDroite.gameObject.SetActive(false);

	}
	
	public virtual void Update ()
	{
	  // The on-screen wheel angle is divided by 160, so 80 degrees gives vx 0.5.
	  if(Mode == ControlMode.Wheel)
		   vx = Volant.angle / 160;

		if(Mode == ControlMode.Touch)
		{
		  tx = 0;
		  if(BtLeft.valeur > 0)
		     tx = +1;
		  
		  // Right is checked after left, so holding both buttons yields -1.
		  if(BtRight.valeur > 0)
		     tx = -1;

		  // Eases vx toward tx instead of jumping; at 60 fps each frame closes about 2.5/60, or
		  // 4%, of the gap.
		  vx = Mathf.Lerp(vx,tx,2.5f*Time.deltaTime);
		}

		// Tilting toward positive x steers negative; a tilt of 0.5 g gives vx -1.
		if(Mode == ControlMode.Gyro)
		   vx = -Input.acceleration.x *2;


	    if(Mode == ControlMode.joystick)
		{
		  brake = 0;
		  vx = -Input.GetAxis("Horizontal");
		  // Multiplying by Boite.gear (1 or -1) flips the throttle when reverse is engaged; a
		  // negative Accel axis also sets brake.
		  vy = Input.GetAxis("Accel") * Boite.gear;
		  if( Input.GetAxis("Accel") < 0)
		     brake = 1;

		}
		else
		{
		  // Both pedal values come from the on-screen Pedal objects; the brake light shows only
		  // when brake equals 1.
		  vy = Accel.valeur * Boite.gear;
		  brake = Frein.valeur;
		}
		  

		  if(brake == 1)
		     BrakeLight.gameObject.SetActive(true);
		  else
		     BrakeLight.gameObject.SetActive(false);

		  if(Boite.gear == -1)
		     BackLight.gameObject.SetActive(true);
		  else
		     BackLight.gameObject.SetActive(false);


		   // Indicators light only past a 0.25 dead zone: vx 0.3 lights the left one, and vx -0.1
		   // turns both off.
		   if(Mathf.Abs(vx) > 0.25f)
		   {
		      if(vx > 0)
			  {
			     
			     ClignotantGauche.gameObject.SetActive(true);
			     ClignotantDroite.gameObject.SetActive(false);
		      }
		      if(vx < 0)
			  {
			     
			     ClignotantDroite.gameObject.SetActive(true);
			     ClignotantGauche.gameObject.SetActive(false);
		      }
		      
		      

		   }
		   else
		   {
		   		ClignotantGauche.gameObject.SetActive(false);
		   		ClignotantDroite.gameObject.SetActive(false);	
		   }
		  // Sends SwitchCam to the object named CarCamera.
		  if(Input.GetKeyDown(KeyCode.C))
		     GameObject.Find("CarCamera").SendMessage("SwitchCam");
		}

}
