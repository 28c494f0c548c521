/*
 * Moves a car that steers itself between target x positions of -3.5, 0 and 3.5 and takes hits from
 * objects tagged Bullet. Each frame Update counts down timer_ and, when it runs out, AI picks
 * des_x from two sideways raycasts; LineChange then eases the car toward that x and turns the
 * wheels and body to match. Motor torque is applied only below 40 km/h, and once the shared
 * GameControl reports gameOver the car brakes and its sound stops. After the car explodes, dest_
 * makes Update return at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Opponent_AI : MonoBehaviour {
	public WheelCollider[] wheels_;
	public Transform w_l;
	public Transform w_r;
	public bool game_over;
	public float m_torq;
	public float timer_AI;
	private float timer_;
	/// <summary>
	/// Found in Awake by the GameController tag, so a scene without that tagged object throws
	/// there; Update reads its gameOver flag every frame.
	/// </summary>
	public GameControl game_control;
	public bool Ai_;
	public bool dummy;
	public bool dest_;
	/// <summary>
	/// Remaining hits: a Bullet hit decrements it while it is above 1, and the hit that finds it at
	/// 1 explodes the car, so the default 3 means the third hit.
	/// </summary>
	public int power_=3;
	private float cur_x=0, des_x=0;
	public GameObject explode;
	void Awake()
	{
		game_control = (GameControl)GameObject.FindGameObjectWithTag("GameController").GetComponent("GameControl");
		int random_=Random.RandomRange(0,10);
		if(random_>7)
		{
			if(!dummy)
			{

			}
		}
	}
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("Sound", 0) == 0)
		{
			audio.Play();
		}
		cur_x=this.gameObject.transform.position.x;
		des_x=this.gameObject.transform.position.x;
	}
	
	// Update is called once per frame
	void Update () {
		if(dest_)
			return;
		// Rigidbody speed in m/s times 3.6 gives km/h, so the 40 limit below is about 11.1 m/s.
		float speed=this.rigidbody.velocity.magnitude*3.6f;
		if(!game_control.gameOver)
		{
			if(Ai_)
			{
				// timer_ starts at 0, so AI runs on the first frame and then once every timer_AI
				// seconds.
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
			
			// Torque goes on wheels 0 and 1 below 40 km/h and is cut at or above it, which holds
			// the speed near that value.
			if(speed<40)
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
		else{
			// Brakes are set on all four wheels, so wheels_ needs at least four entries; nothing
			// here clears the brakes again.
			wheels_[0].motorTorque =0;
			wheels_[1].motorTorque =0;
			wheels_[0].brakeTorque = 100;
			wheels_[1].brakeTorque = 100;
			wheels_[2].brakeTorque = 100;
			wheels_[3].brakeTorque = 100;
			if(PlayerPrefs.GetInt("Sound", 0) == 0)
			{
				if(audio.isPlaying)
				{
					audio.Stop();
				}
			}
		}
	}
	void AI()
	{
		RaycastHit rcLef = new RaycastHit();
		RaycastHit rcRig = new RaycastHit();
		// A side counts as blocked only when its ray hits within 4.5; the left-pointing ray
		// fills rcRig and the right-pointing one fills rcLef.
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
		// Away from the centre (|cur_x| over 0.75) the car heads back to 0 when the side toward 0
		// is clear, e.g. at x = 3.5 with nothing within 4.5 toward -x, des_x becomes 0. Otherwise
		// temp 1 with the +x side clear gives 3.5, else a clear -x side gives -3.5, and with both
		// sides blocked des_x keeps its old value.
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
		// Moves 0.2*deltaTime of the remaining gap each frame, about 0.33% at 60 fps, so the
		// approach slows as it nears des_x.
		float next_x = Mathf.Lerp(gameObject.transform.position.x, des_x, Time.deltaTime*0.2f);
		Vector3 temp=this.gameObject.transform.position;
		temp.x=next_x;
		this.gameObject.transform.position=temp;
		cur_x=this.gameObject.transform.position.x;
		// The gap picks the pose: over 0.75 above des_x turns toward lower x, over 0.75 below
		// turns toward higher x, and inside that band the car straightens.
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
		// Wheel yaw returns to 0 and body yaw to -90, then world pitch and roll are zeroed so the
		// body sits level.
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
		// Wheels ease to -30 and the body to -100, ten degrees off the -90 straight heading.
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
		// Same as LineChangeleft toward +30 and -80, but with the wheels easing at rate 1 rather
		// than 2.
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
		// A Player hit zeroes the car's motion at once, and Hit_Brake sets game_over one second
		// later; the Bullet check below also runs on the same contact.
		if (obj.gameObject.tag.Equals("Player"))
        {
			this.gameObject.rigidbody.velocity = Vector3.zero;
			this.gameObject.rigidbody.angularVelocity = Vector3.zero;
			StartCoroutine(Hit_Brake());
		}
		if(obj.gameObject.tag.Equals("Bullet")&&!dest_)
		{
			if(power_>1)
			{
				power_--;
				
			}
			else
			{
				StartCoroutine(explodeSelf());
			}
		}
	}
	void OnTriggerEnter(Collider obj)
	{
		if(obj.gameObject.tag.Equals("Bullet")&&!dest_)
		{
			if(power_>1)
			{
				power_--;
				
			}
			else
			{
				StartCoroutine(explodeSelf());
			}
		}
	}
	IEnumerator explodeSelf(){
		// dest_ is set first so Update stops and later bullets are ignored; the tag becomes
		// CarDestroy after 0.8 seconds of scaled time.
		this.gameObject.rigidbody.mass=50;
		dest_=true;
		Instantiate(explode,gameObject.transform.position,Quaternion.identity);
		yield return new WaitForSeconds(0.8f);
		this.gameObject.tag="CarDestroy";
	}
	IEnumerator Hit_Brake()
	{
		yield return new WaitForSeconds(1);
		game_over = true;
	}
}
