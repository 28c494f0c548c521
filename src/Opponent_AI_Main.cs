/*
 * Runs the same lane-changing drive as Opponent_AI without GameControl, sound or bullet damage.
 * Update calls AI every timer_AI seconds when Ai_ is set, LineChange eases the car toward the
 * chosen x, and motor torque is applied below 120 km/h. There is no stop condition: it keeps
 * driving every frame, and a Player collision only zeroes its motion once and sets game_over a
 * second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Opponent_AI_Main : MonoBehaviour {
	public WheelCollider[] wheels_;
	public Transform w_l;
	public Transform w_r;
	public bool game_over;
	public float m_torq;
	public float timer_AI;
	/// <summary>
	/// Public and starting at 0, so AI runs on the first frame unless a positive value is set in
	/// the inspector.
	/// </summary>
	public float timer_=0;
	public bool Ai_;
	/// <summary>
	/// Both start at the spawn x in Start, so the car holds its x until AI first picks a target.
	/// </summary>
	private float cur_x=0, des_x=0;
	void Awake()
	{
	
	}
	// Use this for initialization
	void Start () {
		cur_x=this.gameObject.transform.position.x;
		des_x=this.gameObject.transform.position.x;
	}
	
	// Update is called once per frame
	void Update () {
		// Speed in km/h; the 120 limit below is about 33.3 m/s.
		float speed=this.rigidbody.velocity.magnitude*3.6f;
			if(Ai_)
			{
				if(timer_>0)
				{
					timer_=timer_-Time.deltaTime;
				}
				else
				{
					timer_=timer_AI;
					AI();
				}
			}
			LineChange();		
			if(speed<120)
			{
				wheels_[0].motorTorque =m_torq;
				wheels_[1].motorTorque =m_torq;
			}
			else
			{
				wheels_[0].motorTorque =0;
				wheels_[1].motorTorque =0;
			}
	}
	void AI()
	{
		RaycastHit rcLef = new RaycastHit();
		RaycastHit rcRig = new RaycastHit();
		// A side counts as blocked only when its ray hits within 4.5.
		bool hitRig = Physics.Raycast(new Vector3(transform.position.x, transform.position.y+1, transform.position.z), new Vector3(-1, 0, 0), out rcRig, 100);
		bool hitLef = Physics.Raycast(new Vector3(transform.position.x, transform.position.y+1, transform.position.z), new Vector3(1, 0, 0), out rcLef, 100);
		bool des_L=false,des_R=false;
		if(hitLef&&rcLef.distance<=4.5f)
		{	
		des_L=false;
		}else{
			des_L=true;
		}
		if(hitRig&&rcRig.distance<=4.5f)
		{	
		des_R=false;
		}
		else{
			des_R=true;
		}
		// Off centre by more than 0.75, the car returns to 0 when the side toward 0 is clear
		// within 4.5; otherwise temp 1 and a clear +x side give 3.5, a clear -x side gives -3.5,
		// and if both are blocked des_x is unchanged.
		if(cur_x>0.75f&&des_R!=false)
		{
			des_x=0;
		}
		else if(cur_x<-0.75f&&des_L!=false)
		{
			des_x=0;
		}
		else{
			int temp=Random.Range(0,2);
			if(temp>0&&des_L!=false)
			{
				des_x=3.5f;	
			}
			else if(des_R)
			{
				des_x=-3.5f;
			}
		}
	}
	public void LineChange()
	{
		// Each frame closes 0.2*deltaTime of the gap, so at 60 fps a 3.5 gap shrinks by about
		// 0.012 on the first frame.
		float next_x = Mathf.Lerp(gameObject.transform.position.x, des_x, Time.deltaTime*0.2f);
		Vector3 temp=this.gameObject.transform.position;
		temp.x=next_x;
		this.gameObject.transform.position=temp;
		cur_x=this.gameObject.transform.position.x;
		// More than 0.75 from des_x the car turns toward it; inside that band it straightens.
		if(cur_x>des_x+0.75f)
		{
			LineChangeleft();
		}
		else if(cur_x<des_x-0.75f)
		{
			LineChangeright();
		}
		else
		{
			StraightLine();
		}
	}
	public void StraightLine()
	{
		// Also zeroes world pitch and roll at the end, keeping the body level on straights.
		float leftHandWheelAngles_ = Mathf.LerpAngle(w_l.localEulerAngles.y,0, Time.deltaTime*4);
		Vector3 templeftHandWheelAngles_=w_l.localEulerAngles;
		templeftHandWheelAngles_.y=leftHandWheelAngles_;
		w_l.localEulerAngles =templeftHandWheelAngles_;
		float rightHandWheelAngles_ = Mathf.LerpAngle(w_r.localEulerAngles.y,0, Time.deltaTime*4);
		Vector3 temprightHandWheelAngles_=w_r.localEulerAngles;
		temprightHandWheelAngles_.y=rightHandWheelAngles_;
		w_r.localEulerAngles = temprightHandWheelAngles_;
		float directsnAngles_ = Mathf.LerpAngle(gameObject.transform.localEulerAngles.y,-90, Time.deltaTime*2);
		Vector3 tempDirectnAngles_=gameObject.transform.localEulerAngles;
		tempDirectnAngles_.y=directsnAngles_;
		gameObject.transform.localEulerAngles=tempDirectnAngles_;
		Vector3 temp_rot_x=gameObject.transform.eulerAngles;
		temp_rot_x.x=0;
		gameObject.transform.eulerAngles=temp_rot_x;
		Vector3 temp_rot_z=gameObject.transform.eulerAngles;
		temp_rot_z.z=0;
		gameObject.transform.eulerAngles=temp_rot_z;
	}
	public void LineChangeleft()
	{
		float leftHandWheelAngles_ = Mathf.LerpAngle(w_l.localEulerAngles.y,-30, Time.deltaTime*2);
		Vector3 templeftHandWheelAngles_=w_l.localEulerAngles;
		templeftHandWheelAngles_.y=leftHandWheelAngles_;
		w_l.localEulerAngles =templeftHandWheelAngles_;
		float rightHandWheelAngles_ = Mathf.LerpAngle(w_r.localEulerAngles.y,-30, Time.deltaTime*2);
		Vector3 temprightHandWheelAngles_=w_r.localEulerAngles;
		temprightHandWheelAngles_.y=rightHandWheelAngles_;
		w_r.localEulerAngles = temprightHandWheelAngles_;
		float directsnAngles_ = Mathf.LerpAngle(gameObject.transform.localEulerAngles.y,-100, Time.deltaTime*1);
		Vector3 tempDirectnAngles_=gameObject.transform.localEulerAngles;
		tempDirectnAngles_.y=directsnAngles_;
		gameObject.transform.localEulerAngles=tempDirectnAngles_;
	}
	public void LineChangeright()
	{
		// Targets +30 wheel yaw and -80 body yaw, with the wheels easing at rate 1 rather than the
		// 2 used for the other side.
		float leftHandWheelAngles_ = Mathf.LerpAngle(w_l.localEulerAngles.y,30, Time.deltaTime*1);
		Vector3 templeftHandWheelAngles_=w_l.localEulerAngles;
		templeftHandWheelAngles_.y=leftHandWheelAngles_;
		w_l.localEulerAngles =templeftHandWheelAngles_;
		float rightHandWheelAngles_ = Mathf.LerpAngle(w_r.localEulerAngles.y,30, Time.deltaTime*1);
		Vector3 temprightHandWheelAngles_=w_r.localEulerAngles;
		temprightHandWheelAngles_.y=rightHandWheelAngles_;
		w_r.localEulerAngles = temprightHandWheelAngles_;
		float directsnAngles_ = Mathf.LerpAngle(gameObject.transform.localEulerAngles.y,-80, Time.deltaTime*1);
		Vector3 tempDirectnAngles_=gameObject.transform.localEulerAngles;
		tempDirectnAngles_.y=directsnAngles_;
		gameObject.transform.localEulerAngles=tempDirectnAngles_;
	}
	void OnCollisionEnter(Collision obj)
	{
		// The contact zeroes linear and angular velocity once; torque in Update then speeds the
		// car up again on following frames.
		if (obj.gameObject.tag.Equals("Player"))
        {
			this.gameObject.rigidbody.velocity = Vector3.zero;
			this.gameObject.rigidbody.angularVelocity = Vector3.zero;
			StartCoroutine(Hit_Brake());
			
		}
	}
	IEnumerator Hit_Brake()
	{
		yield return new WaitForSeconds(1);
		game_over = true;
	}
}
