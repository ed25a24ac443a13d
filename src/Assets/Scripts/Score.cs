/*
 * Holds the running score and copies it into both the live text and the game-over text on each
 * AddScore.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
	public static Score s_Instance;

	public Text m_Text;
	public Text m_GameOverText;
	public int m_Score;

	void Start()
	{
		s_Instance = this;
	}


	public void AddScore( int score )
	{
		m_Score += score;
		m_Text.text = m_Score.ToString ();
		m_GameOverText.text = m_Score.ToString();
	}
}
