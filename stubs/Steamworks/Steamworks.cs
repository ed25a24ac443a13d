// Stand-in for Steamworks.NET and the Steam client: a signed-in client that keeps the user's stats and
// achievements in a small file, named by the STEAM_STATS_FILE setting (steam_stats.txt in the working
// directory by default): a line "name value" a stat, a line "name" an unlocked achievement.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Steamworks
{
	public enum EResult
	{
		k_EResultOK = 1,
	}

	public struct UserStatsReceived_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
	}

	public struct GameOverlayActivated_t
	{
		public byte m_bActive;
	}

	public struct CGameID
	{
		ulong m_GameID;

		public CGameID( uint appID )
		{
			m_GameID = appID;
		}

		public static explicit operator ulong( CGameID gameID )
		{
			return gameID.m_GameID;
		}
	}

	public class Callback<T>
	{
		public static Callback<T> Create( Action<T> func )
		{
			SteamAPI.s_Handlers.Add( func );
			return new Callback<T>();
		}

		// Reaches the handlers at the next RunCallbacks
		internal static void Post( T data )
		{
			SteamAPI.s_Queue.Add( () =>
			{
				foreach ( Action<T> handler in SteamAPI.s_Handlers.OfType<Action<T>>().ToList() )
				{
					handler( data );
				}
			} );
		}
	}

	public static class SteamAPI
	{
		internal static List<Delegate> s_Handlers = new List<Delegate>();
		internal static List<Action> s_Queue = new List<Action>();

		// A new run of the game: nothing is left of the last one's handlers and callbacks
		public static bool Init()
		{
			s_Handlers.Clear();
			s_Queue.Clear();
			SteamUtils.s_Overlay = false;
			return true;
		}

		public static void RunCallbacks()
		{
			List<Action> queue = s_Queue.ToList();
			s_Queue.Clear();
			foreach ( Action callback in queue )
			{
				callback();
			}
		}
	}

	public static class SteamFriends
	{
		public static string GetPersonaName()
		{
			return Environment.UserName;
		}
	}

	public static class SteamUtils
	{
		internal static bool s_Overlay;

		public static uint GetAppID()
		{
			return 1u;
		}

		// The user opens or closes the Steam overlay
		public static void ToggleOverlay()
		{
			s_Overlay = !s_Overlay;
			Callback<GameOverlayActivated_t>.Post( new GameOverlayActivated_t { m_bActive = (byte)( s_Overlay ? 1 : 0 ) } );
		}
	}

	public static class SteamUserStats
	{
		static Dictionary<string, int> s_Stats = new Dictionary<string, int>();
		static HashSet<string> s_Achievements = new HashSet<string>();

		static string FilePath()
		{
			return Environment.GetEnvironmentVariable( "STEAM_STATS_FILE" ) ?? "steam_stats.txt";
		}

		public static bool RequestCurrentStats()
		{
			s_Stats.Clear();
			s_Achievements.Clear();
			if ( File.Exists( FilePath() ) )
			{
				foreach ( string line in File.ReadAllLines( FilePath() ) )
				{
					string[] words = line.Split( ' ' );
					if ( words.Length == 2 )
					{
						s_Stats[words[0]] = int.Parse( words[1] );
					}
					else
					{
						s_Achievements.Add( line );
					}
				}
			}
			Callback<UserStatsReceived_t>.Post( new UserStatsReceived_t { m_nGameID = (ulong)new CGameID( SteamUtils.GetAppID() ), m_eResult = EResult.k_EResultOK } );
			return true;
		}

		public static bool GetStat( string name, out int data )
		{
			s_Stats.TryGetValue( name, out data );
			return true;
		}

		public static bool GetAchievement( string name, out bool achieved )
		{
			achieved = s_Achievements.Contains( name );
			return true;
		}

		public static bool SetStat( string name, int data )
		{
			s_Stats[name] = data;
			return true;
		}

		public static bool SetAchievement( string name )
		{
			s_Achievements.Add( name );
			return true;
		}

		public static bool ResetAllStats( bool achievementsToo )
		{
			s_Stats.Clear();
			if ( achievementsToo )
			{
				s_Achievements.Clear();
			}
			return true;
		}

		public static bool StoreStats()
		{
			File.WriteAllLines( FilePath(), s_Stats.Select( stat => stat.Key + " " + stat.Value ).Concat( s_Achievements ) );
			return true;
		}
	}
}
