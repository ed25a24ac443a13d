/*
 * Bridges gameplay to Steam stats and achievements through Steamworks.NET. Start requests the
 * user's stats, and until OnUserStatsReceived succeeds, SetStat and UnlockAchievement write
 * nothing to Steam. Gameplay calls IncrementStat, ResetStat and TriggerAchievement by enum, which
 * index local arrays. Each Update unlocks any stat-driven achievement whose stat has reached its
 * threshold, then stores changed stats once. It also pauses time while the Steam overlay is open.
 */
using UnityEngine;
using Steamworks;

public class SteamScript : MonoBehaviour
{
	///////////////
	// ACHIEVEMENTS
	///////////////
	public enum AchievementID
	{
		DontGiveUp,
		DeathFromAbove,
		Axed,
		Zero,
		InTheFace,
		AntiGravity,
		Ninja,
		BulletBallet,
		Bonus,
		HighRoller,
		HighScore,
		Bouncey,
		UnlimitedAmmo,
		VerySpecific,
		Addicted,
		Bayonetta
	}
	
	/// <summary>
	/// Order must match AchievementID, because TriggerAchievement indexes this array with the enum
	/// value.
	/// </summary>
	private BayoAchievement[] m_Achievements = new BayoAchievement[] {
		new BayoAchievement("DontGiveUp"),
		new BayoAchievement("DeathFromAbove"),
		new BayoAchievement("Axed"),
		new BayoAchievement("Zero"),
		new BayoAchievement("InTheFace"),	
		new BayoAchievement("AntiGravity", (int)StatID.DoubleJump, 20),
		new BayoAchievement("Ninja", (int)StatID.Dodge, 10),
		new BayoAchievement("BulletBallet", (int)StatID.SpeedShots, 30),
		new BayoAchievement("Bonus"),
		new BayoAchievement("HighRoller"),	
		new BayoAchievement("HighScore"),
		new BayoAchievement("Bouncey", (int)StatID.SingleJump, 30),
		new BayoAchievement("UnlimitedAmmo", (int)StatID.Shots, 1000),
		new BayoAchievement("VerySpecific"),
		new BayoAchievement("Addicted", (int)StatID.Launch, 5),
		new BayoAchievement("Bayonetta", (int)StatID.Kills, 1000)
	};
	
	/// <summary>
	/// When set, Start wipes all Steam stats and achievements for this user before requesting them.
	/// </summary>
	public bool m_AcheivementsClear;
	
	//////////
	// STATS
	/////////
	public enum StatID
	{
		DoubleJump,
		Dodge,
		SpeedShots,
		SingleJump,
		Shots,
		Launch,
		Kills
	};
	
	/// <summary>
	/// Order must match StatID. Non-global stats stay local and are reset on restart; global ones
	/// are loaded from and written to Steam.
	/// </summary>
	private BayoStat[] m_Stats = new BayoStat[] {
		new BayoStat("DoubleJump", false),
		new BayoStat("Dodge", false),
		new BayoStat("SpeedShots", false),
		new BayoStat("SingleJump", true),
		new BayoStat("Shots", true),
		new BayoStat("Launch", true),
		new BayoStat("Kills", true)
	};
	
	
	/////////////
	// GENERIC
	/////////////
	public static SteamScript s_Instance;
	
	protected Callback<GameOverlayActivated_t> m_GameOverlayActivated;
	
	private CGameID m_GameID;
	private bool m_StatsChanged;
	
	//simple steam stats
	protected Callback<UserStatsReceived_t> m_UserStatsReceived;
	private bool m_bStatsValid;

	
	private int m_StatNumLaunch = 0;
	
	void Start ()
	{	
		s_Instance = this;
		
		if (SteamManager.Initialized) 
		{
			string name = SteamFriends.GetPersonaName();
			Debug.Log(name);
			
			if ( m_AcheivementsClear == true )
			{
				// Passing true also clears achievements, and StoreStats commits the reset.
				SteamUserStats.ResetAllStats(true);
				SteamUserStats.StoreStats();
				SteamAPI.RunCallbacks();
			}
			
			m_bStatsValid = false;
			m_GameID = new CGameID(SteamUtils.GetAppID());
			
			// request stats & achievements from Steam.
			m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
			
			m_StatsChanged = false;
			bool res = SteamUserStats.RequestCurrentStats();	// get data
			
			if(!res)
			{
				Debug.Log("RequestCurrentStats - failed");
			}
		}
		else
		{
			Application.Quit();
		}
	}

	///////////////
	// ACHIEVEMENTS
	///////////////
	public int IncrementStat( StatID id )
	{
		return m_Stats[(int)id].Increment();
	}

	public void ResetStat( StatID id )
	{
		m_Stats[(int)id].Set( 0 );
	}

	public void ResetLocalStats()
	{
		foreach( BayoStat stat in m_Stats )
		{
			// Only per-run stats are zeroed. Because DoubleJump resets each run, AntiGravity needs
			// 20 double jumps within one run.
			if ( stat.m_Global == false )
			{
				stat.Set( 0 );
			}
		}
	}
	
	private void OnUserStatsReceived(UserStatsReceived_t pCallback)
	{
		if ( !SteamManager.Initialized )
			return;
		
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			if (EResult.k_EResultOK == pCallback.m_eResult)
			{
				Debug.Log("Received stats and achievements from Steam\n");
				
				foreach( BayoAchievement achieve in m_Achievements )
				{
					// Loads the unlocked flag straight into the entry, so achievements already
					// earned are not triggered again.
					bool ret = SteamUserStats.GetAchievement(achieve.m_Name, out achieve.m_Achieved );
					if (ret)
					{
						Debug.Log("Achievement " + achieve.m_Name + " = " + achieve.m_Achieved + "\n");
					}
					else
					{
						Debug.LogWarning("SteamUserStats.GetAchievement failed for Achievement " + achieve.m_Name + "\nIs it registered in the Steam Partner site?");
					}
				}
				
				foreach( BayoStat stat in m_Stats )
				{
					// Local stats are not loaded, so they keep their in-session values.
					if ( stat.m_Global == true )
					{
						bool ret = SteamUserStats.GetStat(stat.m_Name, out stat.m_Value);
						if (ret)
						{
							Debug.Log("Stat " + stat.m_Name + " = " + stat.m_Value + "\n");
						}
						else
						{
							Debug.LogWarning("SteamUserStats.GetStat failed for Stat " + stat.m_Name + "\nIs it registered in the Steam Partner site?");
						}
					}
				}
				
				// Set before IncrementStat so the Launch increment is written to Steam. Addicted
				// unlocks at 5 launches.
				m_bStatsValid = true;
				
				IncrementStat( StatID.Launch );
			}
			else
			{
				Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
			}
		}
	}
	
	////////////
	// OVERLAY
	///////////
	private void OnEnable()					
	{
		if ( SteamManager.Initialized )
		{
			m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create( OnGameOverlayActivated );
		}
	}
	
	void OnGameOverlayActivated( GameOverlayActivated_t pCallback )
	{
		if (pCallback.m_bActive != 0)
		{
			Debug.Log("Steam Overlay has been activated");
			// A time scale of 0 freezes all movement that uses Time.deltaTime while the overlay is
			// open.
			Time.timeScale = 0;
		}
		else
		{
			Debug.Log("Steam Overlay has been closed");
			Time.timeScale = 1;
		}
	}
	
	
	public void SetStat( string name, int val )
	{
		if (m_bStatsValid)
		{
			SteamUserStats.SetStat(name, val);
			Debug.Log( "Steam Stat: " + name + " set to " + val );
			// Marks a pending write; Update calls StoreStats once for all changes made this frame.
			m_StatsChanged = true;
		}
	}
	
	public void TriggerAchievement( AchievementID id )
	{
		m_Achievements[(int)id].Trigger();
	}

	public void UnlockAchievement( string name )
	{
		if (m_bStatsValid)
		{
			SteamUserStats.SetAchievement(name);
			m_StatsChanged = true;
			Debug.Log( "Granted Achievement: " + name );
		}
	}
	
	
	void Update()
	{
		// Check for achievement triggers
		foreach( BayoAchievement achieve in m_Achievements )
		{
			if ( !achieve.m_Achieved && 
				 achieve.m_StatID >= 0 )
			{
				// For example, BulletBallet unlocks when SpeedShots reaches 30, which takes 30
				// shots before Bayonetta zeroes the stat at the end of each 5-second window.
				if ( m_Stats[achieve.m_StatID].m_Value >= achieve.m_TriggerVal )
				{
					achieve.Trigger();
				}
			}
		}
		
		// Store stats in the Steam database if necessary
		if (m_StatsChanged)
		{
			m_StatsChanged = false;
			SteamUserStats.StoreStats();
		}
	}

}
