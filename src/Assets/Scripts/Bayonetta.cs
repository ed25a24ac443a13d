/*
 * Drives the player as a state machine of Idle, Jumping, Falling and Dead that moves only a
 * vertical offset above the start position, while per-key cooldowns fire bullets. Each frame
 * Update reads input, advances the state, ticks the shot timers and writes the position. Jumps,
 * shots and deaths feed stats and achievements through SteamScript, and score thresholds read from
 * Score unlock more. Start must run before the shoot arrays are used, because it sizes them from
 * m_ShootKeys.
 */
using UnityEngine;

public class Bayonetta : MonoBehaviour
{
	public enum BayoState
	{
		Idle,
		Jumping,
		Falling,
		Dead,
	}

	public float m_ShotSpeed = 1f;

	public float m_Jump = 0.9f;
	public float m_JumpSpeed = 5f;
	public float m_JumpMax = 1f;
	public float m_FallMax = -1f;
	public float m_JumpAccel = 5f;
	public float m_JumpScale = 0.1f;
	public float m_Gravity = 1f;

	public float m_ShootAnimTime = 0.1f;
	public float m_ShootTimer = 0.2f;

	private Animator m_Animator;

	public SoundManager m_SoundManager;
	public GameObject m_BulletPrefab;
	public Transform m_Muzzle;

	public BayoState m_State;
	private float m_Height;
	private float m_JumpHeight;
	/// <summary>
	/// Counts jumps since the last landing. Jump allows two, so a second press in the air is a
	/// double jump.
	/// </summary>
	public int m_NumJumps = 0;

	public float m_Accel;
	public bool m_JumpDebounce;

	/// <summary>
	/// Window for the SpeedShots stat: every 5 seconds the stat is zeroed, so it counts only the
	/// shots in the current window.
	/// </summary>
	private float m_SpeedShotTimer;

	private Vector3 m_BasePosition;

	/// <summary>
	/// Input axis names. Entry i has its own cooldown in m_ShootTimers[i] and its own release latch
	/// in m_ShootDebounce[i].
	/// </summary>
	public string[] m_ShootKeys;
	public float[] m_ShootTimers;
	public bool[] m_ShootDebounce;

	private float m_ShootPoseTime;

	public static Bayonetta s_Instance;

	public Animator m_GameOverUI;

	public void Restart()
	{
		SteamScript.s_Instance.TriggerAchievement( SteamScript.AchievementID.DontGiveUp );

		// Zeroes per-run stats before the scene reload so counters such as DoubleJump start over,
		// while global stats keep their values.
		SteamScript.s_Instance.ResetLocalStats();

		Application.LoadLevel("Game");
	}

	void Start()
	{
		s_Instance = this;

		m_Animator = GetComponent<Animator>();
		m_Animator.SetTrigger("Idle");

		m_BasePosition = transform.position;

		m_ShootTimers = new float[m_ShootKeys.Length];
		m_ShootDebounce = new bool[m_ShootKeys.Length];

		for (int i = 0; i < m_ShootTimers.Length; i++)
		{
			m_ShootTimers[i] = 0f;
			m_ShootDebounce[i] = false;
		}
	}

	void Jump()
	{
		if (m_NumJumps < 2)
		{
			m_Animator.SetTrigger("Jump");

			m_State = BayoState.Jumping;
			m_Accel = m_JumpAccel;

			m_NumJumps++;
			m_SoundManager.PlayJump();

			// Stays latched until the Jump axis returns to 0 in Update, so holding the button
			// gives one jump rather than one per frame.
			m_JumpDebounce = true;

			if ( m_NumJumps == 2 )
			{
				SteamScript.s_Instance.IncrementStat( SteamScript.StatID.DoubleJump );
			}
		}
	}

	void Idle()
	{
		m_Animator.SetTrigger("Idle");

		m_State = BayoState.Idle;
		m_NumJumps = 0;
		m_JumpHeight = 0f;

		m_Height = 0f;
	}

	void Fall()
	{
		m_Animator.SetTrigger("Fall");

		m_State = BayoState.Falling;
	}

	public void Die( bool inAir )
	{
		if ( m_State != BayoState.Dead )
		{
			// A ground hazard (inAir false) kills only while Idle, so jumping over it avoids
			// death. An air hazard kills in any live state.
			if ( inAir || m_State == BayoState.Idle )
			{
				if ( inAir == true )
				{
					SteamScript.s_Instance.TriggerAchievement( SteamScript.AchievementID.DeathFromAbove );
				}
				else
				{
					SteamScript.s_Instance.TriggerAchievement( SteamScript.AchievementID.Axed );
				}
				
				if ( Score.s_Instance.m_Score == 0 )
				{
					SteamScript.s_Instance.TriggerAchievement( SteamScript.AchievementID.Zero);
				}

				if ( Score.s_Instance.m_Score == 5700 )
				{
					SteamScript.s_Instance.TriggerAchievement( SteamScript.AchievementID.VerySpecific );
				}

				if ( Score.s_Instance.m_Score >= 8000 && Score.s_Instance.m_Score < 13000 )
				{
					SteamScript.s_Instance.TriggerAchievement( SteamScript.AchievementID.HighRoller );
				}

				m_Animator.SetTrigger("Die");
				// PlayDeath runs before m_PlayerDead is set, because SoundManager drops every clip
				// once that flag is true.
				m_SoundManager.PlayDeath();

				m_State = BayoState.Dead;
				m_SoundManager.m_PlayerDead = true;

				m_GameOverUI.SetTrigger("GameOver");
			}
		}
	}

	void Shoot( int index )
	{
		m_ShootPoseTime = m_ShootAnimTime;

		m_Animator.SetTrigger("Shoot");

		m_ShootTimers[index] = m_ShootTimer;

		m_SoundManager.PlayShot();

		GameObject bulletObj = Instantiate(m_BulletPrefab, m_Muzzle.position, Quaternion.identity) as GameObject;
		Bullet bullet = bulletObj.GetComponent<Bullet>();
		bullet.Shoot( m_ShotSpeed );

		SteamScript.s_Instance.IncrementStat( SteamScript.StatID.Shots );
		SteamScript.s_Instance.IncrementStat( SteamScript.StatID.SpeedShots );
	}

	bool WantJump()
	{
		return ( m_JumpDebounce == false && Input.GetAxis ("Jump") > 0f );
	}

	public void ExitGame()
	{
		Application.Quit();
	}

	void Update()
	{
		if ( Input.GetKey( KeyCode.Escape ) || Input.GetKeyDown (KeyCode.JoystickButton6 ) )
		{
			ExitGame();
		}

		m_SpeedShotTimer -= Time.deltaTime;

		if ( m_SpeedShotTimer <= 0f )
		{
			m_SpeedShotTimer = 5f;
			SteamScript.s_Instance.ResetStat( SteamScript.StatID.SpeedShots );
		}

		if ( Input.GetAxis("Jump") == 0f )
		{
			m_JumpDebounce = false;
		}

		if ( Score.s_Instance.m_Score >= 5000 )
		{
			SteamScript.s_Instance.TriggerAchievement( SteamScript.AchievementID.Bonus );
		}

		if ( Score.s_Instance.m_Score >= 13000 )
		{
			SteamScript.s_Instance.TriggerAchievement( SteamScript.AchievementID.HighScore );
		}

		switch (m_State)
		{
			case BayoState.Idle:
				{
					if ( WantJump() )
					{
						Jump ();
					}

					break;
				}

			case BayoState.Jumping:
				{
					// Gravity drains m_Accel each frame. With the defaults (gravity 1, scale 0.1)
					// it drops 0.1 per second, and height rises by min(m_Accel, m_JumpMax) × 0.1
					// per second.
					m_Accel -= m_Gravity * Time.deltaTime * m_JumpScale;

					if ( WantJump() )
					{
						Jump();
					}

					// Once m_Accel turns negative, the next frame runs Falling. This frame still
					// adds a height step using the negative value.
					if ( m_Accel < 0f )
					{
						Fall();
					}

					float jump = Mathf.Min( m_Accel, m_JumpMax );

					m_Height += jump * Time.deltaTime * m_JumpScale;
					break;
				}

			case BayoState.Falling:
				{
					m_Accel -= m_Gravity * Time.deltaTime * m_JumpScale;
					// The upper bound is m_Accel itself, so this only floors the value at
					// m_FallMax, which caps fall speed.
					m_Accel = Mathf.Clamp( m_Accel, m_FallMax, m_Accel );

					if ( WantJump() )
					{
						Jump();
					}

					m_Height += m_Accel * Time.deltaTime * m_JumpScale;

					// On landing, a descent that used only one jump counts toward SingleJump
					// before Idle resets the jump count and height.
					if ( m_Height <= 0f )
					{
						if ( m_NumJumps == 1 )
						{
							SteamScript.s_Instance.IncrementStat( SteamScript.StatID.SingleJump );
						}

						Idle();
					}

					break;
				}

			case BayoState.Dead:
				{
					// m_FallMax is negative, so the body sinks after death and stops at height 0.
					m_Height += m_FallMax * Time.deltaTime * m_JumpScale;

					if ( m_Height < 0f )
					{
						m_Height = 0f;
					}

					SoundManager.s_Instance.FadeBGM();
					break;
				}
		}

		if ( m_State != BayoState.Dead )
		{
			// Shooting Animations
			if ( m_ShootPoseTime > 0f )
			{
				m_ShootPoseTime -= Time.deltaTime;

				if ( m_ShootPoseTime <= 0f )
				{
					switch ( m_State )
					{
						case BayoState.Idle: { m_Animator.SetTrigger("Idle"); break; }
						case BayoState.Jumping: { m_Animator.SetTrigger("Jump"); break; }
						case BayoState.Falling: { m_Animator.SetTrigger("Fall"); break; }
					}
				}
			}
			
			//Gun Timers
			for ( int i = 0; i < m_ShootTimers.Length; i++ )
			{
				if ( Input.GetAxis( m_ShootKeys[i] ) == 0f )
				{
					m_ShootDebounce[i] = false;
				}

				if ( m_ShootTimers[i] > 0f )
				{
					// The clamp keeps the timer from going below 0; its upper bound is the current
					// value.
					m_ShootTimers[i] = Mathf.Clamp( m_ShootTimers[i] - Time.deltaTime, 0f, m_ShootTimers[i]);
				}
				else
				{ 
					// Fires only when the cooldown is over and the key has been released since the
					// last shot.
					if ( !m_ShootDebounce[i] && Input.GetAxis( m_ShootKeys[i] ) > 0f )
					{
						m_ShootDebounce[i] = true;
						Shoot( i );
					}
				}
			}
		}

		// Set Location
		Vector3 position = m_BasePosition;
		position.y += m_Height;

		transform.position = position;
	}
}
