// Stand-in for Steamworks.NET's SteamManager script: it starts Steam when it is added,
// and hands the game Steam's callbacks once a frame.
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	static bool s_Initialized;

	public static bool Initialized { get { return s_Initialized; } }

	void OnEnable()
	{
		s_Initialized = SteamAPI.Init();
	}

	void Update()
	{
		SteamAPI.RunCallbacks();
	}
}
