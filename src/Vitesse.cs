/*
 * Toggles a forward/reverse lever. A tap or click on its GUI texture, or on desktop the X key or
 * the Boite button, flips gear between 1 and -1 and swaps the texture. It also tells CameraTarget
 * to face 0 or 180 degrees and brakes the car for one second. StartBoite must run before Update so
 * the texture and car references exist.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Vitesse : MonoBehaviour 
{
    public Texture2D texturaForward;
	public Texture2D texturaReverse;
	
	public GUITexture gTexture;
	
	public int gear = 1;
	public bool palancaReversa = false;
	public GameObject car;
	/// <summary>
	/// Counts pending gear changes so that only the last of several overlapping ChangeRapport runs
	/// releases the brake.
	/// </summary>
	private int changes = 0;
	
	
	public virtual void StartBoite ()
	{
       gTexture = (GUITexture)GetComponent(typeof(GUITexture));
	   car = GameObject.Find("Car");
	   
	}
	
	 public virtual IEnumerator ChangeRapport ()
	{
	  changes++;
	  car.SendMessage("EmergencyBrake");
	  yield return new WaitForSeconds(1);
	  // Example: two flips half a second apart raise changes to 2; the first wait ends at 1 and
	  // does nothing, the second reaches 0 and sends UnBrake.
	  if(--changes == 0)
	     car.SendMessage("UnBrake");
	}

	
	public virtual void Update ()
	{ 
	   
		
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
	        foreach( Touch touch in Input.touches ){
	          // Only the Began phase counts, so a held finger flips the lever once.
	          if ( gTexture.HitTest( touch.position ) && touch.phase == TouchPhase.Began ){
				if (palancaReversa){
					palancaReversa = false;
					gTexture.texture = texturaForward;					
					gear = 1;
					GameObject.Find("CameraTarget").SendMessage("SwitchDirection",0);
					StartCoroutine(ChangeRapport ());
					
				}else{
					gear = -1;
					palancaReversa = true;
					gTexture.texture = texturaReverse;
					StartCoroutine(ChangeRapport ());
					GameObject.Find("CameraTarget").SendMessage("SwitchDirection",180);
					
				}
			    
			    
			    
			    
			  }  
			}
		}
		else
		{	
			if (Input.GetMouseButtonDown(0)){
		  	   if (gTexture.HitTest (Input.mousePosition)){
				if (palancaReversa )
				{
					palancaReversa = false;
					
					gear = 1;
					gTexture.texture = texturaForward;
					StartCoroutine(ChangeRapport ());
					
					
					GameObject.Find("CameraTarget").SendMessage("SwitchDirection",0);
					
				}else{
					
					palancaReversa = true;					
					gTexture.texture = texturaReverse;
					gear = -1;
					StartCoroutine(ChangeRapport ());
					GameObject.Find("CameraTarget").SendMessage("SwitchDirection",180);
				}
		   	   }
		    }
			
			// Desktop also accepts the X key or the release of the Boite button, alongside the
			// mouse check above.
			if(Input.GetKeyDown(KeyCode.X) || Input.GetButtonUp("Boite"))
			{
			   if (palancaReversa )
				{
					palancaReversa = false;
					
					gear = 1;
					gTexture.texture = texturaForward;
					StartCoroutine(ChangeRapport ());
					
					
					GameObject.Find("CameraTarget").SendMessage("SwitchDirection",0);
					
				}else{
					
					palancaReversa = true;
					gear = -1;
					gTexture.texture = texturaReverse;
					StartCoroutine(ChangeRapport ());
					GameObject.Find("CameraTarget").SendMessage("SwitchDirection",180);
			     }
			}
		}        
    }
	
	
}
