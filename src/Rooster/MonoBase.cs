/*
 * Base behaviour that caches its Transform in trans and offers empty virtual hooks for enable,
 * disable and 2D physics messages for subclasses to override.
 */
using UnityEngine;

namespace Rooster
{
	public class MonoBase : MonoBehaviour
	{
	    [HideInInspector]
	    public Transform trans;

	    /// <summary>
	    /// Overrides should call base.Awake, or trans stays null.
	    /// </summary>
	    public virtual void Awake()
	    {
	        trans = transform;
	    }

		public virtual void OnEnable()
		{

		}

		public virtual void OnDisable()
		{

		}

	    public virtual void OnTriggerEnter2D(Collider2D col)
	    {

	    }

	    public virtual void OnTriggerExit2D(Collider2D col)
	    {

	    }

	    public virtual void OnCollisionEnter2D(Collision2D col)
	    {

	    }

	    public virtual void OnCollisionExit2D(Collision2D col)
	    {

	    }
	}
}
