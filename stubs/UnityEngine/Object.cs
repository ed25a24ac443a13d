// Stand-in for the Unity engine's scene objects: Object, GameObject, Component, Transform and MonoBehaviour.
// Plain: the members the game's scripts call, enough to run them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool m_Destroyed;

		internal virtual bool Alive()
		{
			return !m_Destroyed;
		}

		static bool Dead( Object obj )
		{
			return (object)obj == null || !obj.Alive();
		}

		// A destroyed object equals null
		public static bool operator ==( Object a, Object b )
		{
			return Dead( a ) || Dead( b ) ? Dead( a ) && Dead( b ) : (object)a == (object)b;
		}

		public static bool operator !=( Object a, Object b )
		{
			return !( a == b );
		}

		// A copy of a prefab in the scene; what its parts point at inside the prefab is the copy's own
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			Dictionary<object, object> copies = new Dictionary<object, object>();
			GameObject copy = ( (GameObject)original ).Copy( copies );

			foreach ( object part in copies.Values )
			{
				foreach ( FieldInfo field in part.GetType().GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ) )
				{
					object value = field.GetValue( part );
					if ( value != null && copies.ContainsKey( value ) )
					{
						field.SetValue( part, copies[value] );
					}
				}
			}

			Engine.s_Roots.Add( copy );
			copy.transform.position = position;
			return copy;
		}

		// Removed with its children at the end of the frame
		public static void Destroy( Object obj )
		{
			// Only a GameObject can be destroyed here, and a component passed in throws
			// InvalidCastException. Unity would remove just that component.
			Engine.s_Dead.Add( (GameObject)obj );
		}

		public static void DontDestroyOnLoad( Object target )
		{
			( (GameObject)target ).m_Keep = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> m_Components = new List<Component>();
		internal bool m_Keep;

		// Joins the scene
		public GameObject( string name )
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.s_Roots.Add( this );
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.m_GameObject = this;
			// Only OnEnable is sent. Unity calls Awake before it, and this stub never sends Awake.
			m_Components.Add( component );
			( component as MonoBehaviour )?.Send( "OnEnable" );
			return component;
		}

		public T GetComponent<T>()
		{
			return m_Components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = m_Components.OfType<T>().ToList();
			foreach ( Transform child in transform.m_Children )
			{
				found.AddRange( child.gameObject.GetComponentsInChildren<T>() );
			}
			return found.ToArray();
		}

		internal GameObject Copy( Dictionary<object, object> copies )
		{
			// The copy keeps the original's name, where Unity adds "(Clone)" to it.
			GameObject copy = new GameObject( name );
			Engine.s_Roots.Remove( copy );
			copy.tag = tag;
			copy.transform.localPosition = transform.localPosition;
			copies[this] = copy;
			copies[transform] = copy.transform;

			foreach ( Component part in m_Components.Skip( 1 ) )
			{
				Component clone = part.Clone();
				clone.m_GameObject = copy;
				copy.m_Components.Add( clone );
				copies[part] = clone;
			}

			foreach ( Transform child in transform.m_Children )
			{
				child.gameObject.Copy( copies ).transform.SetParent( copy.transform );
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public string tag { get { return m_GameObject.tag; } }

		internal override bool Alive()
		{
			return m_GameObject.Alive();
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>();
		}

		internal Component Clone()
		{
			return (Component)MemberwiseClone();
		}

		// Once a frame
		internal virtual void Step()
		{
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		// A child follows its parent
		public Vector3 position
		{
			// Only positions add up. A parent's rotation and scale, which Unity applies, do not
			// exist here.
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		public void SetParent( Transform parent )
		{
			Engine.s_Roots.Remove( gameObject );
			m_Parent = parent;
			parent.m_Children.Add( this );
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool m_Started;

		// Calls the script's method of that name, if it has one, as Unity does
		internal void Send( string message, params object[] args )
		{
			MethodInfo method = GetType().GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			method?.Invoke( this, BindingFlags.DoNotWrapExceptions, null, args, null );
		}

		internal override void Step()
		{
			Send( "Update" );
		}
	}
}
