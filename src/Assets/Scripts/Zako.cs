/*
 * Moves an enemy through three states: walking left, being shoved right for a timed stun after
 * each hit, and attacking again each time a timer runs out. Update acts on m_State, which Walk,
 * Damage and Attack set along with an animator trigger, so Start must fetch the Animator first.
 * OnShot plays an effect and then calls Damage, which destroys the enemy and records score and
 * stats once life reaches zero.
 */
using UnityEngine;

public class Zako : MonoBehaviour {

	public enum ZakoState
	{
		Walk,
		Damaged,
		Attacking
	}

	private Animator m_Animator;
	public ZakoState m_State;

	private float m_DamageTimer;
	private float m_AttackTimer;

	public float m_Speed = 1f;
	public float m_DamagedTime = 1f;
	public float m_ShoveSpeed = 0.1f;
	public float m_AttackTime = 3f;

	public int m_Life = 4;

	void Start () {
		m_Animator = GetComponent<Animator>();

		Walk();
	}

	void Walk()
	{
		m_State = ZakoState.Walk;
		m_Animator.SetTrigger("Walk");
	}

	void Damage()
	{
		m_Life--;

		m_State = ZakoState.Damaged;
		m_Animator.SetTrigger("Damaged");
		m_DamageTimer = m_DamagedTime;

		SoundManager.s_Instance.PlayEnemyDamage();

		if(m_Life <= 0)
		{
			// Destroy takes effect at the end of the frame, so the score and stat calls below
			// still run.
			GameObject.Destroy(this.gameObject);
			Score.s_Instance.AddScore(100);

			SteamScript.s_Instance.TriggerAchievement(SteamScript.AchievementID.InTheFace);
			SteamScript.s_Instance.IncrementStat(SteamScript.StatID.Kills);
		}
	}

	public void Attack()
	{
		m_State = ZakoState.Attacking;
		m_Animator.SetTrigger("Attack");
		m_AttackTimer = m_AttackTime;

		SoundManager.s_Instance.PlayZakoAttack();
	}

	public void AttackEnd()
	{
		// A dodge is counted only if the player survived the attack.
		if(Bayonetta.s_Instance.m_State != Bayonetta.BayoState.Dead)
		{
			SteamScript.s_Instance.IncrementStat(SteamScript.StatID.Dodge);
		}
	}

	void Update () {
		switch(m_State)
		{
			case ZakoState.Walk:
			{
				transform.position -= Vector3.right * m_Speed * Time.deltaTime;
				break;
			}
			case ZakoState.Damaged: 
			{
				transform.position += Vector3.right * m_ShoveSpeed * Time.deltaTime;
				m_DamageTimer -= Time.deltaTime;
				if(m_DamageTimer <= 0f)
				{
					Walk();
				}
				break;
			}
			case ZakoState.Attacking:
			{
				m_AttackTimer -= Time.deltaTime;
				if(m_AttackTimer <= 0f)
				{
					// Calling Attack again resets the timer, so with m_AttackTime 3 the attack
					// repeats every 3 seconds until something else changes the state.
					Attack();
				}
				break;
			}
		}
	}

	public void OnShot(Bullet b)
	{
		// Life is checked before Damage lowers it, so 1 means this hit is fatal; with 4 lives,
		// three impact effects come before the death effect.
		if(m_Life == 1)
		{
			EffectsManager.s_Instance.EnemyDeath(this.transform.position + new Vector3(0f,0.2f,0f));
		}
		else
		{
			EffectsManager.s_Instance.BulletImpact(b.transform.position);
		}

		Damage();


	}
}
