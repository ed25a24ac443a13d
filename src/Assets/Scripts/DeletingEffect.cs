/*
 * Destroys its own GameObject when DeleteMe is called.
 */
using UnityEngine;

public class DeletingEffect : MonoBehaviour
{
	public void DeleteMe()
	{
		Destroy( gameObject );
	}
}
