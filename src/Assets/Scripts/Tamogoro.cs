/*
 * Flying enemy that drifts left while bobbing on a sine wave around its start height. Being shot
 * puts it in Damaged, which shoves it right for m_DamagedTime and then returns it to flying or
 * attacking. With the default life, the second hit destroys it and adds 100 score and a Kills
 * stat. After TamogoroAttack switches it to Attacking, it homes on the player and stops in End
 * once it arrives.
 */
using UnityEngine;

public class Tamogoro : MonoBehaviour
{	
	private Animator m_Animator;

	private float m_DamageTimer;
	private float m_Height;

	public float m_Speed = 1f;
	public float m_DamagedTime = 1f;
	public float m_ShoveSpeed = 0.1f;
	public int m_Life = 2;

	public enum TamogoroState
	{
		Fly,
		Damaged,
		Attacking,
		End
	}

	public TamogoroState m_State;

	private float m_Bounce;
	public float m_BounceSpeed = 1f;
	public float m_BounceScale = 0.5f;

	void Start()
	{
		m_Animator = GetComponent<Animator>();
		
		Fly();

		m_Height = transform.position.y;
		// A random start phase keeps enemies from bobbing in step.
		m_Bounce = Random.Range( 0, 360 );
	}

	void Fly()
	{
		m_State = TamogoroState.Fly;
		m_Animator.SetTrigger("Fly");
	}

	void Damage()
	{
		m_Life--;
		m_State = TamogoroState.Damaged;
		m_Animator.SetTrigger ("Damaged");
		m_DamageTimer = m_DamagedTime;

		SoundManager.s_Instance.PlayEnemyDamage();

		if ( m_Life <= 0 )
		{
			// Destroy takes effect at the end of the frame, so the score and stat lines below
			// still run.
			Destroy( gameObject );
			Score.s_Instance.AddScore( 100 );

			SteamScript.s_Instance.IncrementStat( SteamScript.StatID.Kills );
		}
	}

	bool m_Attacking;
	bool m_AttackAnim;

	public void Attack()
	{
		m_State = TamogoroState.Attacking;
		m_Attacking = true;

		if ( m_AttackAnim )
		{
			m_Animator.SetTrigger("Attack");
		}
		else
		{
			m_Animator.SetTrigger("Fly");
		}
	}

	float GetBounce()
	{
		return Mathf.Sin( m_Bounce * m_BounceSpeed * m_Speed ) * m_BounceScale;
	}

	void Update()
	{
		switch ( m_State )
		{
			case TamogoroState.Fly :
			{
				Vector3 position = transform.position;
				position.x -= m_Speed * Time.deltaTime;

				m_Bounce += Time.deltaTime;
				position.y = m_Height + GetBounce();

				transform.position = position;

				break;
			}

			case TamogoroState.Damaged :
			{
				Vector3 position = transform.position;
				position.x += m_ShoveSpeed * Time.deltaTime;

				m_Bounce += Time.deltaTime;
				// While attacking, height is left unchanged so the shove does not snap it back
				// onto the bob path.
				if ( !m_Attacking )
				{
					position.y = m_Height + GetBounce();
				}

				transform.position = position;


				m_DamageTimer -= Time.deltaTime;
				if ( m_DamageTimer <= 0f )
				{
					if ( m_Attacking )
					{
						Attack();
					}
					else
					{
						Fly();
					}
				}
				break;
			}

			case TamogoroState.Attacking :
			{
				if ( !m_AttackAnim )
				{
					float dist = transform.position.x - Bayonetta.s_Instance.transform.position.x;
					// The x gap is signed, so this is also true once the enemy has passed the
					// player. The attack animation starts only once.
					if ( dist < 0.3f )
					{
						m_Animator.SetTrigger("Attack");
						m_AttackAnim = true;
					}
				}

				if ( Vector3.Distance(transform.position, Bayonetta.s_Instance.transform.position ) < 0.01f )
				{
					m_Animator.SetTrigger("Fly");
					m_State = TamogoroState.End;
				}
				else
				{
					transform.position = Vector3.MoveTowards( transform.position, Bayonetta.s_Instance.transform.position, m_Speed * Time.deltaTime );
				}
				break;
			}
		}
	}

	public void OnShot( Bullet b )
	{
		// Life 1 means this hit kills, so the death effect plays instead of an impact.
		if ( m_Life == 1 )
		{
			EffectsManager.s_Instance.EnemyDeath( transform.position );
		}
		else
		{
			EffectsManager.s_Instance.BulletImpact( b.transform.position );
		}

		Damage();
	}
}
