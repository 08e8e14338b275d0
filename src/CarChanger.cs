using UnityEngine;

[System.Serializable]
public class CarChanger : MonoBehaviour 
{
	// The car and bus GameObjects
	public GameObject  bus;
	public GameObject  car;
	public GameObject  polCar;
	
	// The main camera
	public GameObject  cam;
	public cameraController cameraScript;
	
	// The behaviour scripts attached to the car and bus
	public CarControl carScript;
	public CarControl busScript;
	public CarControl polScript;
	
	// Do some initialisation
	
	public virtual void  Start (){
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		
		cameraScript = (cameraController) cam.GetComponent(typeof(cameraController));
		
		cameraScript.distance = 7;
		
		// Find the car behaviour
		carScript = (CarControl) car.GetComponent(typeof(CarControl));
		busScript = (CarControl) bus.GetComponent(typeof(CarControl));
		
		// Make sure the bus behaviour is off
		busScript.enabled = false;
		
	   // Find the police car behaviour
		polScript = (CarControl) polCar.GetComponent(typeof(CarControl));
			
		// Make sure the police car behaviour is off
		polScript.enabled = false;
		
	}
	
	public virtual void  Update (){
		
	}
	
	// Show a GUI Button allowing us to switch between the car, bus or police car
	
	public virtual void  OnGUI (){
		// Each button enables exactly one CarControl and points the camera at that vehicle. The
		// bus uses distance 12, the car and police car 7. Buttons are stacked 30 pixels apart.
		if(GUI.Button(new Rect(150, 50 , 100, 20), "Car" )) {
			
			polScript.enabled = false;
			
			carScript.enabled = true;
			
			busScript.enabled = false;
						
			cameraScript.target = car.transform;
			
			cameraScript.distance = 7;
			
			
			
			
			
		}
		
		
		     
		if(GUI.Button(new Rect(150, 80 , 100, 20), "Bus" )) {
			
			polScript.enabled = false;
			
			carScript.enabled = false;
		
			busScript.enabled = true;
			
			
			cameraScript.target = bus.transform;

			cameraScript.distance = 12;
			
			
		}
		
		
		if(GUI.Button(new Rect(150, 110, 100, 20), "Police Car" )) {
			
			polScript.enabled = true;
			
			carScript.enabled = false;
		
			busScript.enabled = false;						
			
			cameraScript.target = polCar.transform;

			cameraScript.distance = 7;
			
			
		}
	}
}
