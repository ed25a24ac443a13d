// Stand-in for the Unity engine's maths, animation, audio, cursor, log and UI text types.
// Plain: the members the game's scripts call. Nothing is drawn; a sound played is printed.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2( float x, float y )
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2( 0f, 0f ); } }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right { get { return new Vector3( 1f, 0f, 0f ); } }

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static bool operator ==( Vector3 a, Vector3 b ) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=( Vector3 a, Vector3 b ) { return !( a == b ); }

		public static float Distance( Vector3 a, Vector3 b )
		{
			Vector3 d = a - b;
			return (float)System.Math.Sqrt( d.x * d.x + d.y * d.y + d.z * d.z );
		}

		public static Vector3 MoveTowards( Vector3 current, Vector3 target, float maxDistanceDelta )
		{
			float distance = Distance( current, target );
			return distance <= maxDistanceDelta ? target : current + ( target - current ) * ( maxDistanceDelta / distance );
		}

		public override string ToString()
		{
			return string.Format( CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z );
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public static class Mathf
	{
		public static float Min( float a, float b ) { return System.Math.Min( a, b ); }
		public static float Clamp( float value, float min, float max ) { return System.Math.Max( min, System.Math.Min( max, value ) ); }
		public static float Sin( float f ) { return (float)System.Math.Sin( f ); }
		public static float Lerp( float a, float b, float t ) { return a + ( b - a ) * Clamp( t, 0f, 1f ); }
	}

	public static class Random
	{
		static System.Random s_Random = new System.Random();

		public static int Range( int min, int max ) { return s_Random.Next( min, max ); }
		public static float Range( float min, float max ) { return min + (float)s_Random.NextDouble() * ( max - min ); }
	}

	public static class Debug
	{
		public static void Log( object message ) { System.Console.WriteLine( message ); }
		public static void LogWarning( object message ) { System.Console.WriteLine( message ); }
	}

	public class Texture2D : Object
	{
	}

	public enum CursorMode
	{
		Auto,
	}

	// The system's cursor
	public static class Cursor
	{
		public static bool visible = true;

		/// <summary>
		/// The texture, hotspot and mode are ignored, where Unity would change the cursor image.
		/// </summary>
		public static void SetCursor( Texture2D texture, Vector2 hotspot, CursorMode cursorMode )
		{
		}
	}

	// Keeps the last trigger as its state, and runs the animation events that the scene gives a state, after their time
	public class Animator : Component
	{
		public string m_State;
		float m_Time;
		int m_Done;
		List<(string, float, System.Action<GameObject>)> m_Events = new List<(string, float, System.Action<GameObject>)>();

		/// <summary>
		/// The trigger's name becomes the state at once. Unity's Animator only sets a parameter
		/// that its controller's transitions read.
		/// </summary>
		public void SetTrigger( string name )
		{
			m_State = name;
			m_Time = 0f;
			m_Done = 0;
		}

		public void AddEvent( string state, float time, System.Action<GameObject> function )
		{
			m_Events.Add( ( state, time, function ) );
		}

		internal override void Step()
		{
			m_Time += Time.deltaTime;
			int reached = 0;
			foreach ( (string state, float time, System.Action<GameObject> function) in m_Events.ToArray() )
			{
				if ( state == m_State && time <= m_Time && reached++ == m_Done )
				{
					m_Done++;
					function( gameObject );
				}
			}
		}
	}

	public class AudioClip : Object
	{
	}

	// The speakers' stand-in prints each clip played
	public class AudioSource : Component
	{
		public AudioClip clip;
		float m_Volume = 1f;

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp( value, 0f, 1f ); }
		}

		public void Play()
		{
			System.Console.WriteLine( "Sound " + clip.name );
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
