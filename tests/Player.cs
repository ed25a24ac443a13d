using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

// Plays the game through the start, a line of input at a time, with a stats file of its own
public abstract class Player
{
	protected string m_Stats = Path.GetTempFileName();
	StringWriter m_Output = new StringWriter();

	protected Player()
	{
		System.Environment.SetEnvironmentVariable( "STEAM_STATS_FILE", m_Stats );
	}

	protected void Launch( params string[] args )
	{
		System.Console.SetOut( m_Output );
		Program.Start( args );
	}

	// Launches, opens the Game scene and runs its first frame
	protected void Enter()
	{
		Launch();
		Play( "1 Fire1" );
		Play( "1" );
	}

	// What the line printed
	protected string Play( string line )
	{
		int start = m_Output.GetStringBuilder().Length;
		Program.Step( line );
		return m_Output.GetStringBuilder().ToString( start, m_Output.GetStringBuilder().Length - start );
	}

	protected string Until( string line, System.Func<bool> done )
	{
		string printed = "";
		for ( int i = 0; i < 1200 && !done(); i++ )
		{
			printed += Play( line );
		}
		Assert.True( done() );
		return printed;
	}

	protected static GameObject[] Find( string name )
	{
		return Engine.s_Roots.Where( root => root.name == name ).ToArray();
	}

	protected static T First<T>( string name )
	{
		return Find( name )[0].GetComponent<T>();
	}

	protected static bool Dead()
	{
		return Bayonetta.s_Instance.m_State == Bayonetta.BayoState.Dead;
	}

	protected string[] Stored()
	{
		return File.ReadAllLines( m_Stats );
	}
}
