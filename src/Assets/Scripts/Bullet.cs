/*
 * Moves a bullet right at the speed given to Shoot, resetting the rigidbody velocity every frame.
 * On hitting an object tagged Zako or Tamogoro, it calls that object's OnShot and destroys itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	public Rigidbody2D m_RigidBody;
	private float m_Velocity;

	public void Shoot( float speed )
	{
		m_Velocity = speed;
	}

	void Update()
	{ 
		m_RigidBody.velocity = Vector3.right * m_Velocity;
	}

	void OnCollisionEnter2D( Collision2D coll )
	{
		if ( coll.collider.tag == "Zako" )
		{
			Zako zako = coll.collider.GetComponent<Zako>();
			zako.OnShot( this );

			Destroy( gameObject );
		}

		if ( coll.collider.tag == "Tamogoro" )
		{
			Tamogoro tamogoro = coll.collider.GetComponent<Tamogoro>();
			tamogoro.OnShot( this );

			Destroy( gameObject );
		}
	}
}
