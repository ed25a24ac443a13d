/*
 * A named counter. Every Set logs the new value and, for global stats only, forwards it to
 * SteamScript so it can reach Steam.
 */
using UnityEngine;

public class BayoStat
{
	public string m_Name = "STAT";
	public int m_Value;
	public bool m_Global;

	public BayoStat( string name, bool global )
	{
		m_Name = name;
		m_Global = global;
	}

	public int Increment()
	{
		Set(m_Value + 1);
		return m_Value;
	}

	public void Set( int val )
	{
		m_Value = val;

		Debug.Log("Stat " + m_Name + " = " + m_Value);

		if ( m_Global== true )
		{
			SteamScript.s_Instance.SetStat(m_Name, m_Value);
		}
	}
}
