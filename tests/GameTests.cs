/*
 * Drives the game frame by frame through input strings in the "<frames> [names]" line format, then
 * checks scene objects, static instances and printed text such as Sound, Stat and achievement
 * lines. The tests cover leaving the title screen, jumping, shooting, hits and kills, new waves,
 * both enemy attacks, game over, restart, quit, the cursor and short-lived effects. Most tests
 * build on a game already entered, while the quit test runs Program.Main itself on redirected
 * console streams.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Player
{
	[Fact]
	public void FireOrStartOpensTheGame()
	{
		foreach ( string start in new string[] { "Fire1", "JoystickButton7" } )
		{
			Launch();
			Play( "10" );
			Assert.NotEmpty( Find( "Title" ) );
			Play( "1 " + start );
			Assert.Empty( Find( "Title" ) );
			Assert.NotEmpty( Find( "Bayonetta" ) );
		}
	}

	[Fact]
	public void JumpsTwiceInTheAirButNotThrice()
	{
		Enter();
		Play( "30 Jump" );
		Transform bayo = Bayonetta.s_Instance.transform;
		Assert.True( bayo.position.y > -0.6f );
		Play( "40" );
		// Forty more frames bring Bayonetta to rest exactly at the ground height of -1, back in
		// the Idle state.
		Assert.Equal( -1f, bayo.position.y );
		Assert.Equal( "Idle", First<Animator>( "Bayonetta" ).m_State );

		// Three presses with pauses give only two jumps because the third, made in the air, is
		// refused. Two "Sound Jump" lines split the text into three pieces.
		string jumps = Play( "1 Jump" ) + Play( "10" ) + Play( "1 Jump" ) + Play( "1" ) + Play( "1 Jump" );
		Assert.Equal( 2, Bayonetta.s_Instance.m_NumJumps );
		Assert.Equal( 3, jumps.Split( "Sound Jump" ).Length );
		Play( "30" );
		Assert.True( bayo.position.y > -0.45f );
		Until( "1", () => Bayonetta.s_Instance.m_State == Bayonetta.BayoState.Idle );
		Assert.Equal( -1f, bayo.position.y );
	}

	[Fact]
	public void EachPressFiresOneBulletAfterTheCooldown()
	{
		Enter();
		Play( "1 Fire1" );
		Assert.Equal( Bayonetta.s_Instance.m_Muzzle.position, Find( "Bullet" )[0].transform.position );
		// Holding Fire1 five more frames adds no bullet. Releasing for one frame and pressing
		// again still adds none, and only ten more held frames give the second bullet.
		Play( "5 Fire1" );
		Assert.Single( Find( "Bullet" ) );
		Assert.True( Find( "Bullet" )[0].transform.position.x > -1.5f );

		Play( "1" );
		Play( "1 Fire1" );
		Assert.Single( Find( "Bullet" ) );
		Play( "10 Fire1" );
		Assert.Equal( 2, Find( "Bullet" ).Length );
		Play( "1 Fire2" );
		Assert.Equal( 3, Find( "Bullet" ).Length );
	}

	[Fact]
	public void ShotsShoveAndHurtThenKill()
	{
		Enter();
		Zako zako = First<Zako>( "Zako" );
		Play( "1 Fire1" );
		string hit = Until( "1", () => zako.m_State == Zako.ZakoState.Damaged );
		Assert.Contains( "Sound EnemyDamage", hit );
		Assert.NotEmpty( Find( "BulletImpact" ) );
		Assert.Equal( 3, zako.m_Life );
		float x = zako.transform.position.x;
		Play( "10" );
		Assert.True( zako.transform.position.x > x );

		Play( "1 Fire2 Fire3 Fire4" );
		// zako == null becomes true once its object is destroyed, by the stub's Object equality.
		Until( "1", () => zako == null );
		Assert.NotEmpty( Find( "EnemyDeath" ) );
		Assert.Equal( "100", First<Text>( "Score" ).text );
		Assert.Equal( "100", First<Text>( "GameOver" ).text );
	}

	[Fact]
	public void NextWaveComesWhenAllAreGone()
	{
		Enter();
		Play( "1 Fire1 Fire2 Fire3 Fire4" );
		Assert.Single( Find( "Zako" ) );
		Tamogoro tamogoro = First<Tamogoro>( "Tamogoro" );
		float speed = tamogoro.m_Speed;
		Until( "1", () => tamogoro.transform.position.y < -0.45f );
		Play( "1 Fire1" );
		Play( "1 Fire2" );
		Until( "1", () => tamogoro == null );
		Play( "1" );

		// Two kills at 100 each make 200. The next wave brings two of each enemy, both kinds
		// faster than the first Tamogoro.
		Assert.Equal( 200, Score.s_Instance.m_Score );
		Assert.Equal( 2, Find( "Zako" ).Length );
		Assert.Equal( 2, Find( "Tamogoro" ).Length );
		Assert.True( First<Zako>( "Zako" ).m_Speed > speed );
		Assert.True( First<Tamogoro>( "Tamogoro" ).m_Speed > speed );
	}

	[Fact]
	public void ZakoSwingsAgainAndKillsOnTheGroundOnly()
	{
		Enter();
		Assert.Contains( "Sound ZakoAttack", Until( "1", () => First<Zako>( "Zako" ).m_State == Zako.ZakoState.Attacking ) );

		// A ten-frame jump dodges the swing under way. The Dodge stat is printed, and no new swing
		// starts within those 55 frames.
		string dodged = Play( "10 Jump" ) + Play( "45" );
		Assert.Contains( "Stat Dodge = 1", dodged );
		Assert.DoesNotContain( "Sound ZakoAttack", dodged );
		Assert.False( Dead() );

		string again = Play( "30" );
		Assert.Contains( "Sound ZakoAttack", again );
		Assert.Contains( "Granted Achievement: Axed", again );
		Assert.True( Dead() );
	}

	[Fact]
	public void TamogoroKillsInTheAir()
	{
		Enter();
		Play( "1 Fire1 Fire2 Fire3 Fire4" );
		Tamogoro tamogoro = First<Tamogoro>( "Tamogoro" );
		// An x below -1.4 puts the Tamogoro inside the TamogoroAttack zone, which spans x -1.5 to
		// -1.0.
		Until( "1", () => tamogoro.transform.position.x < -1.4f );
		Play( "1 Jump" );
		string death = Until( "1", Dead );
		// The death came in the air: Bayonetta's y is still above -0.9, with the ground at -1.
		Assert.True( Bayonetta.s_Instance.transform.position.y > -0.9f );
		Assert.Contains( "Granted Achievement: DeathFromAbove", death );
	}

	[Fact]
	public void GameOverStopsPlay()
	{
		Enter();
		Assert.Contains( "Sound Death", Until( "10", Dead ) );
		Assert.Equal( "GameOver", First<Animator>( "GameOver" ).m_State );

		string after = Play( "60" ) + Play( "1 Fire1" ) + Play( "1 Jump" ) + Play( "60" );
		Assert.Equal( 0f, First<AudioSource>( "Music" ).volume );
		Assert.DoesNotContain( "Sound ", after );
		Assert.Empty( Find( "Bullet" ) );
		Assert.Equal( -1f, Bayonetta.s_Instance.transform.position.y );
	}

	[Fact]
	public void ReturnOrStartRestarts()
	{
		Enter();
		Play( "1 Fire1 Fire2 Fire3 Fire4" );
		Until( "10", () => Score.s_Instance.m_Score == 100 );
		// LoadLevel takes effect only at the end of the frame, and new scripts get Start on the
		// next Frame. The extra empty frame lets that happen before the score is read.
		Play( "1 Return" );
		Play( "1" );
		Assert.Equal( 0, Score.s_Instance.m_Score );

		Bayonetta bayonetta = Bayonetta.s_Instance;
		Play( "1 JoystickButton7" );
		Play( "1" );
		Assert.NotSame( bayonetta, Bayonetta.s_Instance );
	}

	[Fact]
	public void EscapeOrBackQuits()
	{
		foreach ( string key in new string[] { "Escape", "JoystickButton6" } )
		{
			StringWriter output = new StringWriter();
			System.Console.SetOut( output );
			// Of the three lines, the second quits, so Main never reads "60". Only two "Frame "
			// headers print, and Split turns them into three pieces.
			System.Console.SetIn( new StringReader( "1 Fire1\n1 " + key + "\n60\n" ) );
			Program.Main( new string[0] );
			Assert.Equal( 3, output.ToString().Split( "Frame " ).Length );
		}
	}

	[Fact]
	public void CursorHidesAfterTwoStill()
	{
		Launch();
		Play( "1" );
		Assert.False( Cursor.visible );
		Play( "1 Mouse" );
		Assert.True( Cursor.visible );
		// After the Mouse frame, 110 still frames (about 1.83 s) keep the cursor shown, and 10
		// more make 2 s in all and hide it.
		Play( "110" );
		Assert.True( Cursor.visible );
		Play( "10" );
		Assert.False( Cursor.visible );
	}

	[Fact]
	public void EffectsRemoveThemselves()
	{
		Enter();
		Play( "1 Fire1" );
		Until( "1", () => Find( "BulletImpact" ).Length == 1 );
		// The delete event is due 0.5 s, or 30 frames, after the effect appears. It is still there
		// 28 frames after Until sees it and gone after 3 more.
		Play( "28" );
		Assert.NotEmpty( Find( "BulletImpact" ) );
		Play( "3" );
		Assert.Empty( Find( "BulletImpact" ) );
	}
}
