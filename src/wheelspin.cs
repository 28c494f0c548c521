/*
 * Turns wheelTransform about its local z axis to match the WheelCollider's rpm: rpm/60 times -360
 * degrees per second, so 60 rpm gives -360.
 */
using UnityEngine;

public class wheelspin: MonoBehaviour {

	public Transform wheelTransform;
	public WheelCollider wheelCollider;

	void Start () {
		wheelCollider = gameObject.GetComponent(typeof(WheelCollider)) as WheelCollider;
	}
	
	// Update is called once per frame
	void Update () {
		wheelTransform.Rotate(0, 0 , wheelCollider.rpm / 60 * -360 * Time.deltaTime);
	}
}
