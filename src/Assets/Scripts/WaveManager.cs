/*
 * Tracks spawned Zako and Tamogoro scripts, drops destroyed ones each frame, and starts the next
 * wave once both lists are empty. Wave n spawns n of each in columns stepping right from the left
 * spawn point, with speed rising by wave. Start publishes the instance through the static field.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaveManager : MonoBehaviour
{

	public GameObject m_Zako;
	public GameObject m_Tamogoro;

	public bool m_Active = true;

	private List<Zako> m_Zakos = new List<Zako>();
	private List<Tamogoro> m_Tamogoros = new List<Tamogoro>();

	public float m_BaseSpeed = 0.2f;
	public float m_SpeedPerLevel = 0.02f;

	public int Wave = 0;

	public float m_SpawnOffset = 0.5f;

	public static WaveManager s_WaveManager;

	public Transform m_SpawnLeft;
	public Transform m_SpawnRight;
	public Transform m_SpawnTop;
	public Transform m_SpawnBottom;
	
	private float m_SpawnX;

	private void Start()
	{
		s_WaveManager = this;
	}

	private void Update()
	{
		// Walk backwards so RemoveAt does not shift unvisited items; Unity's == null also matches
		// destroyed objects.
		for(int i = m_Zakos.Count - 1; i >= 0; i--)
		{
			if(m_Zakos[i] == null)
			{
				m_Zakos.RemoveAt(i);
			}
		}

		for (int i = m_Tamogoros.Count - 1; i >= 0; i--)
		{
			if (m_Tamogoros[i] == null)
			{
				m_Tamogoros.RemoveAt(i);
			}
		}

		// Both lists start empty, so wave 1 begins on the first Update.
		if(m_Zakos.Count == 0 && m_Tamogoros.Count == 0)
		{
			NextWave();
		}
	}

	private void SpawnZako(int level)
	{
		// Places x inside the current column, 10% to 90% across its width.
		float x = m_SpawnX + Random.Range(0.1f, 0.9f) * m_SpawnOffset;
		float y = m_SpawnLeft.position.y;

		GameObject zako = GameObject.Instantiate(m_Zako, new Vector3(x, y, 0f), Quaternion.identity) as GameObject;
		Zako zakoScript = zako.GetComponent<Zako>();
		// Example: wave 3 gives 0.2 + 0.02 * 3 = 0.26.
		zakoScript.m_Speed = m_BaseSpeed + m_SpeedPerLevel * level;
		m_Zakos.Add(zakoScript);
	}

	private void SpawnTamogoro(int level)
	{
		float x = m_SpawnX + Random.Range(0.1f, 0.9f) * m_SpawnOffset;
		float y = Mathf.Lerp(m_SpawnBottom.position.y, m_SpawnTop.position.y, Random.Range(0.1f, 0.9f));

		GameObject tamogoro = GameObject.Instantiate(m_Tamogoro, new Vector3(x, y, 0f), Quaternion.identity) as GameObject;
		Tamogoro tamogoroScript = tamogoro.GetComponent<Tamogoro>();
		tamogoroScript.m_Speed = m_BaseSpeed + m_SpeedPerLevel * level;
		m_Tamogoros.Add(tamogoroScript);
	}


	private void NextWave()
	{
		Wave++;
		// Each wave restarts its columns at the left spawn point.
		m_SpawnX = m_SpawnLeft.position.x;

		for(int i = 0; i < Wave; i++)
		{
			SpawnZako(Wave);
			SpawnTamogoro(Wave);
			m_SpawnX += m_SpawnOffset;
		}

	}
}
