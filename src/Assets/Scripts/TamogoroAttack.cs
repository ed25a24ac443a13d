using UnityEngine;

public class TamogoroAttack : MonoBehaviour
{
	void OnTriggerEnter2D( Collider2D other )
	{
		if ( other.tag == "Tamogoro" )
		{
			Tamogoro tamo = other.gameObject.GetComponent<Tamogoro>();

			if ( tamo.m_State == Tamogoro.TamogoroState.Fly )
			{
				tamo.Attack();
			}
		}
	}
}
