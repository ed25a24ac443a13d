/*
 * Shows the mouse cursor for 2 seconds after any mouse movement and hides it once that timer runs
 * out.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour
{
	private float m_Timer;
	private Vector3 m_LastPos;

	void Start ()
	{
		Cursor.SetCursor( null, Vector2.zero, CursorMode.Auto );
		m_LastPos = Input.mousePosition;
	}
	
	void Update ()
	{
		Vector3 mousePos = Input.mousePosition;

		if ( m_LastPos != mousePos )
		{
			m_LastPos = mousePos;
			m_Timer = 2f;
		}

		if ( m_Timer > 0f )
		{
			m_Timer -= Time.deltaTime;
		}

		Cursor.visible = ( m_Timer > 0f );
	}
}
