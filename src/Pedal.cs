using UnityEngine;

/// <summary>
/// An on-screen control on this object's GUITexture: valeur is 1 while a finger or the held mouse
/// button is on it, 0 otherwise. point is where it is held.
/// </summary>
[System.Serializable]
public class Pedal : MonoBehaviour 
{
	public int valeur = 0;
	protected Vector3 point;
	protected GUITexture gTexture;

	public virtual void Start ()
	{
	   gTexture = (GUITexture)GetComponent(typeof(GUITexture));
	}

	public virtual void Update ()
	{
	   valeur = 0;
	   foreach( Touch touch in Input.touches )
	      if(gTexture.HitTest(touch.position))
	      {
	         valeur = 1;
	         point = touch.position;
	      }

	   if(Input.GetMouseButton(0) && gTexture.HitTest(Input.mousePosition))
	   {
	      valeur = 1;
	      point = Input.mousePosition;
	   }
	}
}
