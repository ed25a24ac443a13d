// Stand-in for the Unity player: the scenes, the frame loop, time, input and 2D physics contacts.
// Plain: what the game's scripts call, and what the start (example/) needs to drive a frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		// Builds a scene by its name
		public static Dictionary<string, System.Action> s_Scenes = new Dictionary<string, System.Action>();
		public static List<GameObject> s_Roots = new List<GameObject>();
		public static bool s_Quit;
		internal static string s_NextScene;
		internal static List<GameObject> s_Dead = new List<GameObject>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> s_Contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		// A new run of the game from its first scene
		public static void Start( string scene )
		{
			s_Roots.Clear();
			s_Contacts.Clear();
			s_Quit = false;
			Time.timeScale = 1f;
			Input.s_Held = Input.s_Last = new HashSet<string>();
			s_Scenes[scene]();
		}

		static void LoadScene( string scene )
		{
			foreach ( GameObject root in s_Roots.Where( root => !root.m_Keep ).ToList() )
			{
				Remove( root );
			}
			s_Scenes[scene]();
		}

		static void Remove( GameObject root )
		{
			s_Roots.Remove( root );
			foreach ( Transform part in root.GetComponentsInChildren<Transform>() )
			{
				part.gameObject.m_Destroyed = true;
			}
		}

		public static void Frame( float frameTime )
		{
			Time.deltaTime = frameTime * Time.timeScale;

			List<Component> parts = s_Roots.SelectMany( root => root.GetComponentsInChildren<Component>() ).ToList();
			foreach ( MonoBehaviour script in parts.OfType<MonoBehaviour>() )
			{
				if ( !script.m_Started )
				{
					script.m_Started = true;
					script.Send( "Start" );
				}
			}
			foreach ( Component part in parts )
			{
				part.Step();
			}
			Touch( parts.OfType<BoxCollider2D>().Where( box => box.enabled ).ToList() );

			foreach ( GameObject root in s_Dead )
			{
				Remove( root );
			}
			s_Dead.Clear();
			Input.s_Last = Input.s_Held;

			if ( s_NextScene != null )
			{
				LoadScene( s_NextScene );
				s_NextScene = null;
			}
		}

		// Both sides of each new contact hear of it
		static void Touch( List<BoxCollider2D> boxes )
		{
			HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for ( int i = 0; i < boxes.Count; i++ )
			{
				for ( int j = i + 1; j < boxes.Count; j++ )
				{
					BoxCollider2D a = boxes[i];
					BoxCollider2D b = boxes[j];
					Vector3 apart = a.transform.position - b.transform.position;

					// Overlap is tested on centres and sizes alone, for any two enabled boxes.
					// Unity also needs a Rigidbody2D on one side and sends stay and exit messages,
					// which this stub never does.
					if ( System.Math.Abs( apart.x ) * 2f < a.size.x + b.size.x && System.Math.Abs( apart.y ) * 2f < a.size.y + b.size.y
						&& contacts.Add( ( a, b ) ) && !s_Contacts.Contains( ( a, b ) ) )
					{
						if ( a.isTrigger || b.isTrigger )
						{
							Send( a, "OnTriggerEnter2D", b );
							Send( b, "OnTriggerEnter2D", a );
						}
						else
						{
							Send( a, "OnCollisionEnter2D", new Collision2D { collider = b } );
							Send( b, "OnCollisionEnter2D", new Collision2D { collider = a } );
						}
					}
				}
			}
			s_Contacts = contacts;
		}

		static void Send( Collider2D to, string message, object arg )
		{
			foreach ( MonoBehaviour script in to.gameObject.m_Components.OfType<MonoBehaviour>().ToList() )
			{
				script.Send( message, arg );
			}
		}
	}

	public static class Application
	{
		// At the end of the frame
		public static void LoadLevel( string name )
		{
			Engine.s_NextScene = name;
		}

		public static void Quit()
		{
			Engine.s_Quit = true;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public enum KeyCode
	{
		Return,
		Escape,
		JoystickButton6,
		JoystickButton7,
	}

	// Axes and keys by name: held this frame, and in the frame before
	public static class Input
	{
		public static HashSet<string> s_Held = new HashSet<string>();
		internal static HashSet<string> s_Last = new HashSet<string>();
		public static Vector3 mousePosition;

		public static float GetAxis( string axisName )
		{
			// An unknown axis gives 0 here, where Unity throws. A held axis is 1 at once, without
			// the smoothing Unity's button axes have.
			return s_Held.Contains( axisName ) ? 1f : 0f;
		}

		public static bool GetKey( KeyCode key )
		{
			return s_Held.Contains( key.ToString() );
		}

		public static bool GetKeyDown( KeyCode key )
		{
			return GetKey( key ) && !s_Last.Contains( key.ToString() );
		}
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2( 1f, 1f );
	}

	public class Collision2D
	{
		public Collider2D collider;
	}

	// Moves its object by its velocity
	public class Rigidbody2D : Component
	{
		public Vector3 velocity;

		/// <summary>
		/// Unlike Unity, no gravity pulls the body and nothing it hits stops it; velocity alone
		/// moves it.
		/// </summary>
		internal override void Step()
		{
			transform.position += velocity * Time.deltaTime;
		}
	}
}
