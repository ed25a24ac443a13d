/*
 * Holds one achievement's Steam name, an optional stat index and threshold, and a local unlocked
 * flag. Trigger asks SteamScript to unlock it only on the first call.
 */
using UnityEngine;

public class BayoAchievement
{
	public string m_Name = "ACHIEVMENT";
	/// <summary>
	/// A value of -1 means no stat drives this achievement, and SteamScript.Update skips such
	/// entries.
	/// </summary>
	public int m_StatID = -1;
	public int m_TriggerVal = -1;

	public bool m_Achieved;

	public BayoAchievement( string name )
	{
		m_Name = name;
		m_StatID = -1;
		m_TriggerVal = 0;
		m_Achieved = false;
	}

	public BayoAchievement( string name, int statID, int trigger )
	{
		m_Name = name;
		m_StatID = statID;
		m_TriggerVal = trigger;
		m_Achieved = false;
	}

	public void Trigger()
	{
		if ( m_Achieved == false )
		{
			SteamScript.s_Instance.UnlockAchievement( m_Name );
			m_Achieved = true;
		}
	}

	public bool Achieved()
	{
		return m_Achieved;
	}
}
