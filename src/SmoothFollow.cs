using UnityEngine;

/// <summary>
/// Keeps the camera behind its target along the track (z), a little above it, at a distance that
/// eases toward distance_set, looking at the target.
/// </summary>
public class SmoothFollow : MonoBehaviour {
	
	public Transform target;
	public float distance_set = 5.5f;
	public float distance = 5.5f;
	public float height = 2;
	public float damping = 3;
	
	public virtual void Start ( ) {
		
	}
	
	public virtual void LateUpdate ( ) {
		if(!target)
			return;
		distance = Mathf.Lerp(distance, distance_set, damping * Time.deltaTime);
		transform.position = new Vector3(target.position.x, target.position.y + height, target.position.z - distance);
		transform.LookAt(target);
	}
}
