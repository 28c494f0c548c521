/*
 * Spawns one road piece inc_ units ahead once the camera comes within 20 units of init_.z, then
 * removes itself. Example: init_.z 0 spawns at 23.44677 and self-destructs past z 100.
 */
using UnityEngine;

public class CreatRoad : MonoBehaviour {
	
	//road variables
	public GameObject road_;
	public Vector3 init_;
	public float next_pos;
	public float inc_ = 23.44677f;
	
	public GameObject cam_;//get cam position
	public bool bool_;
	
	public virtual void Start ( ) {
		cam_ = GameObject.FindGameObjectWithTag("MainCamera");
		bool_ = false;
	}
	
	public virtual void Update (  ) {
		if(cam_.transform.position.z > init_.z -20)
		{
			if(bool_ == false)
			{
				bool_ = true;
				init_.z += inc_;
				Instantiate(road_,new Vector3(init_.x,init_.y,init_.z),Quaternion.identity);
			}
		}
		
		if(cam_.transform.position.z > init_.z - inc_ + 100)
		Destroy(this.gameObject);
	}
}
