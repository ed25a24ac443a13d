/*
 * Title screen: the Fire1 axis or joystick button 7 loads the Game scene.
 */
using UnityEngine;

public class StartGame : MonoBehaviour
{
	void Update()
	{
		if (Input.GetAxis( "Fire1") > 0f || Input.GetKeyDown( KeyCode.JoystickButton7 ) )
		{
			LoadGame();
		}
	}

	public void LoadGame()
	{
		Application.LoadLevel ("Game");
	}
}
