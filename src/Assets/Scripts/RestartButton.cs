/*
 * Return or joystick button 7 restarts the game through the player's Restart.
 */
using UnityEngine;

public class RestartButton : MonoBehaviour
{
	void Update ()
	{
		if (Input.GetKey (KeyCode.Return) || Input.GetKeyDown (KeyCode.JoystickButton7))
		{
			Bayonetta.s_Instance.Restart ();
		}
	}
}
