/*
 * Trigger zone that switches a flying Tamogoro into its attack run when it enters.
 */
using UnityEngine;

public class TamogoroAttack : MonoBehaviour
{
	void OnTriggerEnter2D( Collider2D other )
	{
		if ( other.tag == "Tamogoro" )
		{
			Tamogoro tamogoro = other.gameObject.GetComponent<Tamogoro>();

			if ( tamogoro.m_State == Tamogoro.TamogoroState.Fly )
			{
				tamogoro.Attack();
			}
		}
	}
}
