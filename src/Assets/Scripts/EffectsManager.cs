/*
 * Global access point, set in Start, that spawns the bullet impact or enemy death prefab unrotated
 * at a given position.
 */
using UnityEngine;

public class EffectsManager : MonoBehaviour
{
	public GameObject m_BulletImpact;
	public GameObject m_EnemyDeath;

	public static EffectsManager s_Instance;

	void Start ()
	{
		s_Instance = this;
	}

	public void BulletImpact( Vector3 position )
	{
		Instantiate( m_BulletImpact, position, Quaternion.identity );
	}

	public void EnemyDeath( Vector3 position )
	{
		Instantiate( m_EnemyDeath, position, Quaternion.identity );
	}
}
