using UnityEngine;

// A left or right button: valeur is 1 while held, as for a Pedal.
[System.Serializable]
public class BtDirection : Pedal 
{
}
