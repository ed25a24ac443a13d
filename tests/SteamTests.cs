/*
 * Tests the stats and achievements layer by driving the game through Player, one input line per
 * step, and reading back the test's own stats file. Stats are stored as "Name value" lines and
 * achievements as bare names, so each test checks both the printed "Stat"/"Granted" output and the
 * stored lines.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SteamTests : Player
{
	[Fact]
	public void FifthLaunchIsAddicted()
	{
		for ( int launch = 1; launch <= 5; launch++ )
		{
			Launch();
			// The first frame prints the count from before this launch, while the file already
			// holds the new count: the third launch prints 2 and stores "Launch 3".
			Assert.Contains( "Stat Launch = " + ( launch - 1 ) + "\n", Play( "1" ) );
			Assert.Contains( "Launch " + launch, Stored() );
			Assert.Equal( launch == 5, Stored().Contains( "Addicted" ) );
		}
	}

	[Fact]
	public void GlobalStatsAddUpAndLocalOnesStayLocal()
	{
		for ( int launch = 1; launch <= 2; launch++ )
		{
			Enter();
			Assert.Contains( "Stat SpeedShots = 4", Play( "1 Fire1 Fire2 Fire3 Fire4" ) );
			Assert.Contains( "Stat DoubleJump = 1", Play( "1 Jump" ) + Play( "5" ) + Play( "1 Jump" ) + Play( "100" ) );
			Play( "1 Jump" );
			Play( "70" );
			Assert.Equal( 100, Score.s_Instance.m_Score );
			// Shots add up across launches, 4 each, so the second launch stores 8, while the next
			// assert keeps DoubleJump, Dodge and SpeedShots out of the file.
			Assert.Contains( "Shots " + 4 * launch, Stored() );
			Assert.Contains( "Kills " + launch, Stored() );
			Assert.Contains( "SingleJump " + launch, Stored() );
			Assert.DoesNotContain( Stored(), line => line.StartsWith( "DoubleJump" ) || line.StartsWith( "Dodge" ) || line.StartsWith( "SpeedShots" ) );
		}
		Assert.Contains( "Stat SpeedShots = 0", Play( "300" ) );

		string restart = Play( "1 Return" );
		Assert.Contains( "Stat DoubleJump = 0", restart );
		Assert.Contains( "Stat Dodge = 0", restart );
	}

	[Fact]
	public void StatAchievementsUnlockAtTheirValue()
	{
		// Values sit just below their thresholds: 995 shots plus 8 volleys of 4 gives the 1027
		// checked below.
		File.WriteAllLines( m_Stats, new string[] { "Shots 995", "Kills 999", "SingleJump 29" } );
		Enter();
		for ( int volley = 0; volley < 8; volley++ )
		{
			Play( "1 Fire1 Fire2 Fire3 Fire4" );
			Play( "13" );
		}
		Play( "1 Jump" );
		Play( "70" );
		Assert.Contains( "Shots 1027", Stored() );
		foreach ( string achievement in new string[] { "BulletBallet", "UnlimitedAmmo", "Bayonetta", "Bouncey" } )
		{
			Assert.Contains( achievement, Stored() );
		}
	}

	[Fact]
	public void EventAchievementsUnlockOnce()
	{
		Enter();
		string played = Until( "10", Dead ) + Play( "1 Return" ) + Play( "1" );

		Play( "1 Fire1 Fire2 Fire3 Fire4" );
		Score.s_Instance.AddScore( 5600 );
		played += Until( "10", Dead ) + Play( "1 Return" ) + Play( "1" );

		Score.s_Instance.AddScore( 8000 );
		played += Until( "10", Dead ) + Play( "1 Return" ) + Play( "1" );

		Score.s_Instance.AddScore( 13000 );
		played += Play( "2" );

		// Substring(21) drops the fixed-width prefix before the name, and the order is the order
		// of the grants over three lives.
		Assert.Equal( new string[] { "Axed", "Zero", "DontGiveUp", "Bonus", "InTheFace", "DeathFromAbove", "VerySpecific", "HighRoller", "HighScore" },
			played.Split( '\n' ).Where( line => line.StartsWith( "Granted" ) ).Select( line => line.Substring( 21 ) ) );
		// Only achievement lines lack a space, so 9 means each achievement was stored once.
		Assert.Equal( 9, Stored().Count( line => !line.Contains( ' ' ) ) );
	}

	[Fact]
	public void ClearWipesTheStore()
	{
		File.WriteAllLines( m_Stats, new string[] { "Launch 4", "Shots 10", "Axed" } );
		// --clear leaves only this launch's count.
		Launch( "--clear" );
		Play( "1" );
		Assert.Equal( new string[] { "Launch 1" }, Stored() );
	}

	[Fact]
	public void OverlayPausesTheGame()
	{
		Enter();
		Play( "1 Overlay" );
		Assert.Equal( 0f, Time.timeScale );
		Transform zako = Find( "Zako" )[0].transform;
		Vector3 position = zako.position;
		Play( "60" );
		Assert.Equal( position, zako.position );

		Play( "1 Overlay" );
		Assert.Equal( 1f, Time.timeScale );
		Play( "10" );
		Assert.NotEqual( position, zako.position );
	}
}
