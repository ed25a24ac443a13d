/*
 * Plays short clips round-robin over the AudioSources found on its children, so overlapping sounds
 * each get their own source. It also fades the music.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioClip m_ShotSound;
	public AudioClip m_JumpSound;
	public AudioClip m_DeathSound;
	public AudioClip m_EnemyDamageSound;
	public AudioClip m_ZakoAttackSound;

	public AudioSource[] m_Sources;
	public int m_Idx;

	public AudioSource m_BGM;

	public static SoundManager s_Instance;

	/// <summary>
	/// Once true, Play ignores every request. Bayonetta.Die sets it right after playing the death
	/// clip.
	/// </summary>
	public bool m_PlayerDead;

	void Start()
	{
		s_Instance = this;
		m_Sources = GetComponentsInChildren<AudioSource>();
	}

	public void FadeBGM()
	{
		if ( m_BGM.volume > 0f )
		{
			m_BGM.volume -= Time.deltaTime;
		}
	}

	void Play( AudioClip clip )
	{
		if ( m_PlayerDead == false )
		{
			m_Sources[m_Idx].clip = clip;
			m_Sources[m_Idx].Play();

			m_Idx ++;
			// Wraps the index: with 4 sources the order is 0, 1, 2, 3, 0, so a fifth clip replaces
			// the first source's clip.
			if ( m_Idx >= m_Sources.Length )
			{
				m_Idx = 0;
			}
		}
	}

	public void PlayShot()
	{
		Play( m_ShotSound );
	}

	public void PlayJump()
	{
		Play( m_JumpSound );
	}

	public void PlayEnemyDamage()
	{
		Play( m_EnemyDamageSound );
	}

	public void PlayZakoAttack()
	{
		Play( m_ZakoAttackSound );
	}

	public void PlayDeath()
	{
		Play( m_DeathSound );
	}
}
