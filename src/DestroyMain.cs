/*
 * Destroys any object tagged "Hurdle" that enters this object's trigger.
 */
using UnityEngine;

public class DestroyMain : MonoBehaviour {
	
	public virtual void Start ( ) {
		
	}
	
	public virtual void Update (  ) {
		
	}
	
	public virtual void OnTriggerEnter ( Collider bj  )  {
		if(bj.gameObject.transform.tag.Equals("Hurdle"))
		{
			Destroy(bj.gameObject);
		}
	}
}
