/*
 * Handles the rider's aiming and shooting. With IK on, OnAnimatorIK picks the nearest "Enemy" not
 * far behind and turns head and right hand toward it; FireGun spends ammo and spawns a bullet,
 * passing that target on when there is one. GunEnable and GunDisable swap the visible gun between
 * hand and pocket, and Update pins the local position to zero while the running blend tree plays.
 */
using UnityEngine;

public class BikerControl : MonoBehaviour {
	
	public GameObject gun_inhand,gun_pocket;
	
	//animator code
	public bool ik_ = false;
	public GameObject target_obj,target_rotation;
	public Animator animator;
	
	public GameObject bullet,bullet_point;
	public int ammo_count;
	
	public virtual void Start ( ) {
		
	}
	
	/// <summary>
	/// Each call flips ik_, so two calls restore the previous state.
	/// </summary>
	public virtual void IKEnable ( ) {
		if(ik_==false)
			ik_ = true;//assign target
		else
			ik_ = false;
	}
	 
	/// <summary>
	/// The target is picked again on every IK pass, so FireGun uses whichever enemy was nearest at
	/// the last pass.
	/// </summary>
	public virtual void OnAnimatorIK ( ) {
			if(animator)//check animator availability
			if(ik_)//do we need
			{
				
			target_obj =  GetTarget();
			if(target_obj!=null)
			{
				animator.SetLookAtWeight(1);
				animator.SetLookAtPosition(target_obj.transform.position);//set the look target position, if one has been assigned
			}
		
				if(target_obj!=null)
				{
				//target veertical aim
				Vector3 pos_ = new Vector3(target_obj.transform.position.x,target_obj.transform.position.y + 1.2f,target_obj.transform.position.z);
					
				// Aims 1.2 units above the target's origin; target_rotation is turned toward that
				// point and its rotation becomes the hand rotation.
				target_rotation.transform.LookAt(pos_);
				//set weight
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand,1);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand,1);
				animator.SetIKPosition(AvatarIKGoal.RightHand,pos_);//target position
				animator.SetIKRotation(AvatarIKGoal.RightHand,target_rotation.transform.rotation);//target ik rotation
				
				}
				
			}
			else
			{
				//set weight
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand,0);
				// Zero weights hand control of the head and right hand back to the animation.
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand,0);
				animator.SetLookAtWeight(0);
			}
		
		}//if animator
		
		/// <summary>
		/// Compares squared distances, which keeps the same order without square roots. Enemies
		/// more than 2 units behind in z are skipped: with the rider at z 50, one at z 47 is
		/// ignored and one at z 49 counts. Returns null when none qualify.
		/// </summary>
		public virtual GameObject  GetTarget ( ) {
		// find all the enemies with required tag.
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject closest = null;
		float distance = Mathf.Infinity; 
		Vector3 position = transform.position; 
		foreach(GameObject go in gos)
		{ 
			Vector3 diff = go.transform.position - position;
			float curDistance = diff.sqrMagnitude; 
			if(curDistance < distance)
				if(go.transform.position.z > gameObject.transform.position.z - 2)//behind player offset check
			{
				
				closest = go;
				distance = curDistance;
			}
		}
		return closest;//return closest target.
	}
	
	public virtual void Update (  ) {
		
		
		// Only in the "Blend Tree" state: each local axis is zeroed in turn, holding the rider at
		// its parent's origin.
		if(animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Blend Tree"))//if running animation layer exist
		{
			//reset position
			transform.localPosition = new Vector3(0, transform.localPosition.y , transform.localPosition.z);
			transform.localPosition = new Vector3(transform.localPosition.x, 0 , transform.localPosition.z);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y , 0);
		}
		
	}
	
	public virtual void LateUpdate (  ) {
		
	}
	
	public virtual void  GunEnable (){
		gun_inhand.SetActive(true);
		gun_pocket.SetActive(false);
	}
	public virtual void  GunDisable (){
		gun_inhand.SetActive(false);
		gun_pocket.SetActive(true);
	}
	
	public virtual void  FireGun () {
		Debug.Log("Thuss Thuss");
		
		// With no ammo left nothing happens besides the log line.
		if(ammo_count > 0)
		{
			ammo_count--;
		
		if(PlayerPrefs.GetInt("Sound",0)==0)
			audio.Play();
		
		if(target_obj!=null)
			{
				
				//target veertical aim
				Vector3 pos_ = new Vector3(target_obj.transform.position.x,target_obj.transform.position.y + 1.2f,target_obj.transform.position.z);
			
				GameObject bullet_clone = (GameObject)Instantiate(bullet,bullet_point.transform.position,bullet_point.transform.rotation);
			// Detaching the clone keeps it from moving with whatever parent it may have been
			// spawned under.
			bullet_clone.transform.parent = null;
			// The bullet receives the target's transform only when one exists; the else branch
			// spawns it without a target.
			bullet_clone.SendMessage("SelectTarget",target_obj.transform);
			}
			else
			{
				GameObject bullet_clone = (GameObject)Instantiate(bullet,bullet_point.transform.position,bullet_point.transform.rotation);
			bullet_clone.transform.parent = null;
		
			}
		}
	}
}
