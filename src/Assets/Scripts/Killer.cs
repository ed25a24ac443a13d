/*
 * Kills the player on trigger contact, passing along whether this hazard counts as airborne.
 */
using UnityEngine;

public class Killer : MonoBehaviour
{
	public bool m_InAir;

	void OnTriggerEnter2D( Collider2D other )
	{
		if ( other.tag == "Bayonetta" )
		{
			Bayonetta bayonetta = other.GetComponent<Bayonetta>();
			bayonetta.Die( m_InAir );
		}
	}
}
