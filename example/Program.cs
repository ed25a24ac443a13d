// The start: does Unity's part. Builds the "Title" and "Game" scenes from the game's scripts, then for each line read,
// "<frames> [names held...]", runs that many frames of 1/60 s and prints the scene. Names are axes (Jump, Fire1..Fire4),
// keys (Return, Escape, JoystickButton6, JoystickButton7), Mouse (moves the mouse) and Overlay (opens or closes Steam's
// overlay). "--clear" sets SteamScript's m_AcheivementsClear.
using System.Collections.Generic;
using System.Globalization;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands in for Unity's player loop: Start registers the two scene builders and loads Title, then
/// each Step turns one input line into held names, a run of frames and a printout, all through the
/// static Engine and Input state.
/// </summary>
public static class Program
{
	static int s_Frame;

	public static void Main( string[] args )
	{
		Start( args );
		string line;
		// Quit is checked before each read, so once a frame calls Application.Quit no later line
		// is read; the end of input also ends the run.
		while ( !Engine.s_Quit && ( line = System.Console.ReadLine() ) != null )
		{
			Step( line );
		}
	}

	public static void Start( string[] args )
	{
		// Invariant culture keeps float text and int.Parse the same on every machine, so Print
		// writes 0.50 and never 0,50.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The lambda keeps args, so every build of Title, not only the first, gets the same
		// --clear flag.
		Engine.s_Scenes["Title"] = () => Title( System.Array.IndexOf( args, "--clear" ) >= 0 );
		Engine.s_Scenes["Game"] = Game;
		s_Frame = 0;
		Engine.Start( "Title" );
	}

	public static void Step( string line )
	{
		string[] words = line.Split( ' ', System.StringSplitOptions.RemoveEmptyEntries );
		if ( words.Length == 0 )
		{
			return;
		}

		// The set is replaced rather than added to, so a name holds only for this line's frames.
		// Engine.Frame copies it to Input.s_Last after each frame, so a key reads as down only in
		// the line's first frame, and only if the line before did not hold it.
		Input.s_Held = new HashSet<string>( words );
		// Overlay toggles once per line, before the frames. Its callback waits in SteamAPI's queue
		// until the next RunCallbacks, which SteamManager's Update calls.
		if ( Input.s_Held.Contains( "Overlay" ) )
		{
			SteamUtils.ToggleOverlay();
		}

		// int.Parse throws on a first word that is not a number. Once Quit is set the loop stops
		// mid-line, and the rest of the count is dropped.
		for ( int i = int.Parse( words[0] ); i > 0 && !Engine.s_Quit; i-- )
		{
			if ( Input.s_Held.Contains( "Mouse" ) )
			{
				Input.mousePosition.x += 1f;
			}
			Engine.Frame( 1f / 60f );
			s_Frame++;
		}
		Print();
	}

	// A line a top-level object: name, position, Animator state, texts, volume
	static void Print()
	{
		System.Console.WriteLine( "Frame " + s_Frame );
		foreach ( GameObject root in Engine.s_Roots )
		{
			// Only roots are printed. Prefabs, taken out of Engine.s_Roots, never show, and
			// children show only through the texts found below their root.
			string line = root.name + " " + root.transform.position;
			Animator animator = root.GetComponent<Animator>();
			if ( animator != null && animator.m_State != null )
			{
				line += " " + animator.m_State;
			}
			foreach ( Text text in root.GetComponentsInChildren<Text>() )
			{
				line += " \"" + text.text + "\"";
			}
			// Only an AudioSource on the root itself is read, so Music prints its volume and the
			// Sounds sources, which sit on children, do not.
			AudioSource source = root.GetComponent<AudioSource>();
			if ( source != null )
			{
				line += " volume " + source.volume.ToString( "F2" );
			}
			System.Console.WriteLine( line );
		}
		System.Console.WriteLine( Cursor.visible ? "Cursor shown" : "Cursor hidden" );
	}

	static void Title( bool clear )
	{
		new GameObject( "Title" ).AddComponent<StartGame>();

		GameObject steam = new GameObject( "Steam" );
		GameObject.DontDestroyOnLoad( steam );
		// SteamManager goes in before SteamScript because its OnEnable runs SteamAPI.Init, which
		// clears every callback handler; a handler registered earlier would be lost.
		steam.AddComponent<SteamManager>();
		steam.AddComponent<SteamScript>().m_AcheivementsClear = clear;
		steam.AddComponent<CursorManager>();
	}

	static void Game()
	{
		GameObject sounds = new GameObject( "Sounds" );
		for ( int i = 0; i < 4; i++ )
		{
			Child( sounds, "Source", 0f, 0f ).AddComponent<AudioSource>();
		}
		SoundManager soundManager = sounds.AddComponent<SoundManager>();
		soundManager.m_ShotSound = Clip( "Shot" );
		soundManager.m_JumpSound = Clip( "Jump" );
		soundManager.m_DeathSound = Clip( "Death" );
		soundManager.m_EnemyDamageSound = Clip( "EnemyDamage" );
		soundManager.m_ZakoAttackSound = Clip( "ZakoAttack" );
		soundManager.m_BGM = new GameObject( "Music" ).AddComponent<AudioSource>();
		soundManager.m_BGM.clip = Clip( "Music" );
		soundManager.m_BGM.Play();

		EffectsManager effects = new GameObject( "Effects" ).AddComponent<EffectsManager>();
		effects.m_BulletImpact = Effect( "BulletImpact" );
		effects.m_EnemyDeath = Effect( "EnemyDeath" );

		GameObject gameOver = new GameObject( "GameOver" );
		gameOver.AddComponent<RestartButton>();
		Score score = new GameObject( "Score" ).AddComponent<Score>();
		score.m_Text = score.gameObject.AddComponent<Text>();
		score.m_GameOverText = gameOver.AddComponent<Text>();
		score.m_Text.text = score.m_GameOverText.text = "0";

		GameObject bayo = Box( Place( new GameObject( "Bayonetta" ), -2f, -1f ), 0.5f, 1f, false );
		bayo.tag = "Bayonetta";
		bayo.AddComponent<Animator>();
		Bayonetta bayonetta = bayo.AddComponent<Bayonetta>();
		bayonetta.m_SoundManager = soundManager;
		bayonetta.m_GameOverUI = gameOver.AddComponent<Animator>();
		bayonetta.m_Muzzle = Child( bayo, "Muzzle", 0.35f, 0.3f ).transform;
		bayonetta.m_ShootKeys = new string[] { "Fire1", "Fire2", "Fire3", "Fire4" };
		bayonetta.m_ShotSpeed = 6f;
		// a jump rises half a unit and lasts a second
		bayonetta.m_JumpScale = 1f;
		bayonetta.m_Gravity = 4f;
		bayonetta.m_JumpAccel = 2f;
		bayonetta.m_JumpMax = 2f;
		bayonetta.m_FallMax = -2f;

		// Bullet stays a prefab, out of the scene. Each copy's Rigidbody2D moves it by its
		// velocity every frame, and Instantiate points the copy's m_RigidBody at the copy's own
		// body.
		GameObject bullet = Box( Prefab( "Bullet" ), 0.1f, 0.1f, false );
		bullet.AddComponent<Bullet>().m_RigidBody = bullet.AddComponent<Rigidbody2D>();
		bayonetta.m_BulletPrefab = bullet;

		// the zones before Bayonetta where enemies attack
		Box( Place( new GameObject( "ZakoAttack" ), -0.75f, -1f ), 0.5f, 1f, true ).AddComponent<ZakoAttack>();
		// The Tamogoro zone is 0.5 by 3 at (-1.25, 0.5), so it covers x -1.5 to -1.0 and y -1.0 to
		// 2.0, just right of Bayonetta's box at x -2.25 to -1.75.
		Box( Place( new GameObject( "TamogoroAttack" ), -1.25f, 0.5f ), 0.5f, 3f, true ).AddComponent<TamogoroAttack>();

		// a Zako stops at its zone; its axe's hitbox is on for a moment of each swing
		GameObject zako = Box( Prefab( "Zako" ), 0.5f, 1f, false );
		zako.tag = "Zako";
		Animator swing = zako.AddComponent<Animator>();
		zako.AddComponent<Zako>().m_AttackTime = 1f;
		// The axe trigger sits 1.25 left of its Zako. With the Zako at -0.75, the ZakoAttack
		// zone's centre, the axe is centred on x -2.0, where Bayonetta stands.
		Box( Child( zako, "Axe", -1.25f, 0f ), 1f, 1f, true ).AddComponent<Killer>();
		Axe( zako, false );
		// Each event gets the GameObject it runs on instead of capturing zako. MemberwiseClone
		// gives every copy's Animator this same event list, so a captured zako would change the
		// prefab. The order is axe on at 0.3 s, off at 0.5 s, then AttackEnd at 0.6 s.
		swing.AddEvent( "Attack", 0.3f, z => Axe( z, true ) );
		swing.AddEvent( "Attack", 0.5f, z => Axe( z, false ) );
		swing.AddEvent( "Attack", 0.6f, z => z.GetComponent<Zako>().AttackEnd() );

		GameObject tamogoro = Box( Prefab( "Tamogoro" ), 0.5f, 0.5f, false );
		tamogoro.tag = "Tamogoro";
		tamogoro.AddComponent<Animator>();
		tamogoro.AddComponent<Tamogoro>().m_BounceScale = 0.25f;
		Box( Child( tamogoro, "Claws", 0f, 0f ), 0.2f, 0.2f, true ).AddComponent<Killer>().m_InAir = true;

		// waves come from the right: Zako on the ground, Tamogoro above
		GameObject waves = new GameObject( "Waves" );
		WaveManager waveManager = waves.AddComponent<WaveManager>();
		waveManager.m_Zako = zako;
		waveManager.m_Tamogoro = tamogoro;
		waveManager.m_BaseSpeed = 0.5f;
		waveManager.m_SpeedPerLevel = 0.05f;
		waveManager.m_SpawnLeft = Child( waves, "SpawnLeft", 3f, -1f ).transform;
		waveManager.m_SpawnRight = Child( waves, "SpawnRight", 5f, -1f ).transform;
		waveManager.m_SpawnTop = Child( waves, "SpawnTop", 3f, 0.3f ).transform;
		waveManager.m_SpawnBottom = Child( waves, "SpawnBottom", 3f, -0.1f ).transform;
	}

	static void Axe( GameObject zako, bool on )
	{
		// The first Killer below a Zako is its axe. Engine.Touch skips a disabled collider, so
		// turning it off means no contact.
		zako.GetComponentsInChildren<Killer>()[0].GetComponent<Collider2D>().enabled = on;
	}

	// A clip that removes its effect when it ends
	static GameObject Effect( string name )
	{
		GameObject effect = Prefab( name );
		Animator clip = effect.AddComponent<Animator>();
		// The trigger is set on the prefab, which never steps, so each copy starts in this state
		// with its clip time at 0.
		clip.SetTrigger( name );
		clip.AddEvent( name, 0.5f, e => e.GetComponent<DeletingEffect>().DeleteMe() );
		effect.AddComponent<DeletingEffect>();
		return effect;
	}

	// Kept out of the scene, to be copied
	static GameObject Prefab( string name )
	{
		GameObject prefab = new GameObject( name );
		// The GameObject constructor adds the object to s_Roots. Removing it keeps the prefab from
		// stepping or printing, and Instantiate adds each copy back.
		Engine.s_Roots.Remove( prefab );
		return prefab;
	}

	static GameObject Place( GameObject obj, float x, float y )
	{
		obj.transform.position = new Vector3( x, y, 0f );
		return obj;
	}

	static GameObject Child( GameObject parent, string name, float x, float y )
	{
		GameObject child = new GameObject( name );
		child.transform.SetParent( parent.transform );
		child.transform.localPosition = new Vector3( x, y, 0f );
		return child;
	}

	static GameObject Box( GameObject obj, float width, float height, bool trigger )
	{
		BoxCollider2D box = obj.AddComponent<BoxCollider2D>();
		box.size = new Vector2( width, height );
		box.isTrigger = trigger;
		return obj;
	}

	static AudioClip Clip( string name )
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}
}
