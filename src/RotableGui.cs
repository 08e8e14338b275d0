using UnityEngine;

/// <summary>
/// The steering wheel. While held, angle is the angle in degrees of the finger or mouse around the
/// wheel's centre, 0 at the top and positive to the left; let go, it is 0.
/// </summary>
[System.Serializable]
public class RotableGui : Pedal 
{
	public float angle = 0;

	public override void Update ()
	{
	   base.Update();
	   angle = 0;
	   if(valeur > 0)
	      angle = Mathf.Atan2(gTexture.pixelInset.center.x - point.x, point.y - gTexture.pixelInset.center.y) * Mathf.Rad2Deg;
	}
}
