/*
 * Drives the player's bike each frame. Accelerometer tilt sets its roll and sideways drift. Two
 * on-screen touch zones and forward/back device tilt raise Fire_Btn for boost and Stunt_Btn for
 * stunts, and these flags choose wheel torques, animator parameters and the speed cap speed_.
 * Trigger contacts pay cash into PlayerPrefs and refill ammo and boost. Crashes switch to a
 * ragdoll, slow time and hand off to GameControl after a delay. Awake must size the touch zones
 * before Update polls them; in Update the touch handlers run first, the driving logic reads the
 * flags, then HitAnimation and HeadNod run, and game_over latches so crash handling runs once.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class BikeControl : MonoBehaviour
{
    /// <summary>
    /// Default tuning values; a lastFingerId of -1 means no finger owns a button, and 0.3 s is the
    /// tap window each button opens on a first press.
    /// </summary>
    public BikeControl()
    {
        max_speed = 220;
        norm_speed = 140;
        brake_torq = 500;
        tilt_max = 30;
        m_torq = 1050;
        special_action = 1;
        lastFingerId = -1;
        tapTimeDelta = 0.3f;
        StuntlastFingerId = -1;
        StunttapTimeDelta = 0.3f;
    }

    public WheelCollider wheel_front;
    public WheelCollider wheel_back;
    public Texture[] Rider_Tex;
    public Texture[] bike1_Tex;
    public Texture[] bike2_Tex;
    public GameObject[] nos_;
    public float tilt_speed;
    public Animator anim;
    public Animator anim_biker;
    public float max_speed;
    public float norm_speed;
    public float brake_torq;
    public float speed_;
    public float tilt_max;
    public GameObject rg_doll;
    public GameObject rg_doll_rigid;
    public GameObject cur_body_hide;
    public SmoothFollow maincam;
    public GameControl game_control;
    public bool game_over;
    public float m_torq;
    public bool start_;
    public AudioClip eng_start;
    public AudioClip eng_drive;
    public AudioClip crash_clip;
    public AudioSource cheer;
    public bool cheer_;
    /// <summary>
    /// Next stunt number to request, cycling 1 through 4 each time a stunt reaches the Action
    /// state.
    /// </summary>
    private int special_action;
    public Texture help_;
    public Texture help_1;
    public BikerControl biker_;
    public CamRayCast camRay;
    public GameObject cam1;
    public GameObject cam2;
    public bool help_bool;
    /// <summary>
    /// Only x is used: the rounded lateral tilt in hundredths, which Update turns into sideways
    /// drift.
    /// </summary>
    public Vector3 a;
    /// <summary>
    /// Current speed in km/h, computed in Update, shown by OnGUI and used to scale crash forces.
    /// </summary>
    private float speed_cur;
    /// <summary>
    /// Seconds left before another car pass can pay out; CashHandle sets it to 2 and Update counts
    /// it down.
    /// </summary>
    private float cash_time;
    private float angle_z;
    public Vector3 nod_cur;
    public float nod_time;
    public float nod_time1;
    public GUIStyle text_;
    public GUIStyle boost_btn;
    public GUIStyle stunt_btn;
    public GUIStyle punch_btn;
    public GUIStyle kick_btn;
    public GUIStyle shoot_btn;
    public GUIStyle meeter_;
    public GUIStyle meeter_km;
    public GUIStyle ammo_style;
    /// <summary>
    /// Boost fuel, kept between 0 and 100 by OnTriggerEnter; boosting needs it above 0.
    /// </summary>
    public float boost_amoutn;
    public GameObject showcash_anim;
    public GameObject showcash_anim10;
    public GameObject showcash_anim15;
    public bool hit_left;
    public bool hit_right;
    public AudioSource ohNo;
    public AudioSource ammo_collect;
    public AudioSource nitros_;
    private float fingerDownTime;
    public int tapCount;
    public float tapTimeWindow;
    public Rect touchZone;
    public bool touchPad;
    public int lastFingerId;
    public float tapTimeDelta;
    public bool Fire_Btn;
    public bool Fire_Btn_down;
    public float Swidth;
    public float Sheight;
    public Vector2 ratio;
    public int StunttapCount;
    public float StunttapTimeWindow;
    public Rect StunttouchZone;
    public bool StunttouchPad;
    public int StuntlastFingerId;
    public float StunttapTimeDelta;
    public bool Stunt_Btn;
    public bool Stunt_Btn_down;

    /// <summary>
    /// A Sound preference of 0 is treated as sound on throughout this class; the small z velocity
    /// gives the rigidbody its first push.
    /// </summary>
    public virtual void Start()
    {
        speed_ = norm_speed;
        Vector3 velocity = rigidbody.velocity;
        velocity.z = 1.2f;
        rigidbody.velocity = velocity;
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            cheer.Play();
            StartCoroutine_Auto(BikeEngine());
        }
    }

    /// <summary>
    /// Waits 8 seconds, then raises help_bool, pauses the engine audio and sets Time.timeScale to
    /// 0, which freezes physics and scaled timers.
    /// </summary>
    public virtual IEnumerator helpPause()
    {
        yield return new WaitForSeconds(8);
        help_bool = true;
        audio.Pause();
        Time.timeScale = 0;
    }

    public virtual void showhelp()
    {
        if (!help_bool)
        {
            help_bool = true;
        }
        else
        {
            help_bool = false;
        }
    }

    /// <summary>
    /// Plays the start clip after 1.3 s, then switches the same AudioSource to the driving clip 3 s
    /// later.
    /// </summary>
    public virtual IEnumerator BikeEngine()
    {
        yield return new WaitForSeconds(1.3f);
        audio.clip = eng_start;
        audio.Play();
        yield return new WaitForSeconds(3);
        audio.clip = eng_drive;
        audio.Play();
    }

    public virtual void Update()
    {
        // Once the game is over, the nitro sound is stopped every frame while sound is enabled.
        if (game_over && PlayerPrefs.GetInt("Sound", 0) == 0 && nitros_.isPlaying)
        {
            nitros_.Stop();
        }
        if (cash_time > 0)
        {
            cash_time -= Time.deltaTime;
        }
        // While paused, only engine audio is paused; input, steering and torque updates are
        // skipped, so the wheels keep their last torques.
        if (game_control.pause_)
        {
            if (audio.isPlaying)
            {
                audio.Pause();
            }
        }
        else
        {
            StuntButton();
            FireButton();
            // help_bool keeps the engine silent while help is shown; otherwise this restarts audio
            // paused by the pause branch.
            if (!audio.isPlaying && !game_over && !help_bool)
            {
                audio.Play();
            }
            // Rigidbody speed in m/s times 3.6 gives km/h.
            float speed = rigidbody.velocity.magnitude * 3.6f;
            speed_cur = speed;
            // Tilt is doubled, then limited to length 1, and steering grows with speed: tilt.x 0.5
            // at 100 km/h gives 0.5·100/140·1.5 ≈ 0.54 with norm_speed 140, while at 120 km/h and
            // above an extra 0.5 factor applies, so 140 km/h gives 0.375.
            Vector3 tilt = Input.acceleration * 2f;
            if (tilt.sqrMagnitude > 1)
            {
                tilt.Normalize();
            }
            if (speed < 120)
            {
                tilt.x = tilt.x * speed / norm_speed * 1.5f;
            }
            else
            {
                tilt.x = tilt.x * 0.5f * (speed / norm_speed) * 1.5f;
            }
            // Stored in hundredths and rounded; 0.375 becomes 38, which later drifts the bike 38/5
            // = 7.6 units per second sideways.
            a.x = Mathf.Round(tilt.x * 100);
            if (!anim.GetBool("crash"))
            {
                // Boost needs the fire flag, a started ride and fuel left; it raises the speed cap
                // to max_speed and sets special 25 on both animators.
                if (Fire_Btn && start_ && !(boost_amoutn <= 0))
                {
                    anim.SetInteger("special", 25);
                    anim_biker.SetInteger("special", 25);
                    speed_ = max_speed;
                    Vector3 angles = gameObject.transform.eulerAngles;
                    angles.z = tilt_max * tilt.x;
                    gameObject.transform.eulerAngles = angles;
                    wheel_back.brakeTorque = 0f;
                    wheel_front.motorTorque = -400.5f * m_torq;
                    // Nitro effects start only after the animator enters the Nitro state; the 1.6
                    // pitch also serves as a marker, so the nitro sound starts once per boost and
                    // not every frame.
                    if (!nos_[0].active && anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Nitro"))
                    {
                        nos_[0].active = true;
                        nos_[1].active = true;
                        if (audio.pitch != 1.6f && PlayerPrefs.GetInt("Sound", 0) == 0)
                        {
                            nitros_.Play();
                        }
                        audio.pitch = 1.6f;
                        maincam.distance_set = 7.5f;
                    }
                }
                else if (audio.pitch != 1)
                {
                    // Leaving boost restores normal pitch and stops the nitro sound once, since
                    // pitch then equals 1 and this branch is skipped.
                    audio.pitch = 1f;
                    if (PlayerPrefs.GetInt("Sound", 0) == 0)
                    {
                        nitros_.Stop();
                    }
                }
                // Below the current cap (norm_speed, or max_speed while boosting) the front wheel
                // is driven at -m_torq; at or above it, or before the start animation, both wheels
                // brake at 300. This runs after the boost branch, so it sets the final front motor
                // torque for the frame.
                if (speed < speed_ && start_)
                {
                    wheel_back.brakeTorque = 0f;
                    wheel_front.brakeTorque = 0f;
                    wheel_front.motorTorque = -1 * m_torq;
                }
                else
                {
                    wheel_back.brakeTorque = 300f;
                    wheel_front.brakeTorque = 300f;
                    wheel_front.motorTorque = 0f;
                }
                // start_ latches true once the animator reaches drivestart and is never cleared
                // here; until then neither driving nor boost applies.
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.drivestart"))
                {
                    start_ = true;
                }
                // cheer_ marks a stunt that was requested before Action began, so each stunt pays
                // 10 cash once and advances special_action, with 4 wrapping to 1.
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Action"))
                {
                    Stunt_Btn = false;
                    if (cheer_)
                    {
                        if (cheer_)
                        {
                            CashHandle(10);
                        }
                        cheer_ = false;
                        if (special_action < 4)
                        {
                            special_action += 1;
                        }
                        else
                        {
                            special_action = 1;
                        }
                    }
                }
                // A stunt is only requested when fire is not held; cheer_ is armed only while the
                // animator is not yet in Action.
                if (!Fire_Btn && Stunt_Btn)
                {
                    if (special_action <= 4)
                    {
                        anim.SetInteger("special", special_action);
                    }
                    anim_biker.SetInteger("special", special_action);
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Action"))
                    {
                        cheer_ = true;
                    }
                    Vector3 angles = gameObject.transform.eulerAngles;
                    angles.z = tilt_max * tilt.x;
                    gameObject.transform.eulerAngles = angles;
                }
                else if (!Fire_Btn || !(boost_amoutn > 0))
                {
                    // Reached when no stunt is requested and boost is not held or has no fuel. The
                    // camera returns to 5.5 and the speed cap to norm_speed, and nitro effects
                    // turn off. Animation parameters are reset unless a Blend Tree state, or the
                    // biker's MotorbikeShoot state, is playing.
                    maincam.distance_set = 5.5f;
                    if (anim.GetInteger("special") != 0 && !anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Blend Tree"))
                    {
                        anim.SetInteger("special", 0);
                        anim.SetInteger("Hit", 0);
                    }
                    if (anim_biker.GetInteger("special") != 0 && !anim_biker.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.MotorbikeShoot") && !anim_biker.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Blend Tree"))
                    {
                        anim_biker.SetInteger("special", 0);
                        anim_biker.SetInteger("Hit", 0);
                        anim.SetInteger("Hit", 0);
                    }
                    wheel_back.motorTorque = 0f;
                    speed_ = norm_speed;
                    Vector3 angles = gameObject.transform.eulerAngles;
                    // Ordinary riding leans up to tilt_max + 10 degrees per unit of tilt, 40 for
                    // tilt_max 30, against tilt_max during stunts and boost.
                    angles.z = (tilt_max + 10) * tilt.x;
                    gameObject.transform.eulerAngles = angles;
                    anim.SetFloat("speed", 0f);
                    if (nos_[0].active)
                    {
                        nos_[0].active = false;
                        nos_[1].active = false;
                    }
                }
                // Yaw is forced to 180 every frame, so steering comes only from roll and the x
                // drift below, clamped to the span -6 to 11.
                Vector3 facing = transform.eulerAngles;
                facing.y = 180;
                transform.eulerAngles = facing;
                Vector3 position = gameObject.transform.position;
                position.x += Time.deltaTime * a.x / 5;
                gameObject.transform.position = position;
                position = gameObject.transform.position;
                position.x = Mathf.Clamp(position.x, -6f, 11f);
                gameObject.transform.position = position;
            }
            else
            {
                // After a crash the back wheel brakes hard and all spin is removed.
                wheel_back.brakeTorque = 4000f;
                wheel_front.motorTorque = 0f;
                rigidbody.angularVelocity = Vector3.zero;
            }
            // Both run even after a crash; HeadNod runs last, so the flags it sets from tilt are
            // the ones held into the next frame unless a touch handler changes them.
            HitAnimation();
            HeadNod();
        }
    }

    /// <summary>
    /// With neither button held, look_right from the camera raycast triggers kick 2 and takes
    /// precedence over look_left's kick 1; each is skipped while its kick state is already playing,
    /// and the biker gets special 5.
    /// </summary>
    public virtual void HitAnimation()
    {
        if (!Fire_Btn && !Stunt_Btn)
        {
            if (camRay.look_right && !anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Kick2"))
            {
                anim.SetInteger("Hit", 2);
                anim_biker.SetInteger("Hit", 2);
                anim_biker.SetInteger("special", 5);
                return;
            }
            if (camRay.look_left && !anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Kick1"))
            {
                anim.SetInteger("Hit", 1);
                anim_biker.SetInteger("Hit", 1);
                anim_biker.SetInteger("special", 5);
            }
        }
    }

    /// <summary>
    /// Tipping the device below -0.3 on z sets Fire_Btn unless a stunt is held, and above 0.3 it
    /// sets Stunt_Btn; the band between clears both. For example, z = -0.5 with no stunt held sets
    /// Fire_Btn and clears Stunt_Btn, while z = 0 clears both.
    /// </summary>
    public virtual void HeadNod()
    {
        if (Input.acceleration.z < -0.3f && !Stunt_Btn)
        {
            Fire_Btn = true;
        }
        else if (Input.acceleration.z > 0.3f)
        {
            Stunt_Btn = true;
        }
        if (Input.acceleration.z >= -0.3f)
        {
            Fire_Btn = false;
        }
        if (Input.acceleration.z < 0.3f)
        {
            Stunt_Btn = false;
        }
    }

    /// <summary>
    /// The HUD is drawn in a 1280×800 reference space that AutoResize scales to the screen.
    /// </summary>
    public virtual void OnGUI()
    {
        if (game_over)
        {
            if (PlayerPrefs.GetInt("Sound", 0) == 0)
            {
                nitros_.Stop();
            }
        }
        else if (!game_control.pause_ && !game_control.gameOver)
        {
            AutoResize((int)Swidth, (int)Sheight);
            if (biker_.ammo_count > 0)
            {
            }
            // Distance in km is the z position divided by 200. The speed shown is capped at
            // speed_, so 230 km/h reads 220 while boosting with max_speed 220. The same label is
            // drawn at the left edge and at mid-width.
            float km = gameObject.transform.position.z / 200;
            if (speed_cur < speed_)
            {
                GUI.Label(new Rect(Swidth / 2, Sheight - 140, 205, 42), speed_cur.ToString("F0") + " km/h \n  " + km.ToString("F0") + " km", meeter_);
                GUI.Label(new Rect(0, Sheight - 140, 205, 42), speed_cur.ToString("F0") + " km/h \n  " + km.ToString("F0") + " km", meeter_);
            }
            else
            {
                GUI.Label(new Rect(Swidth / 2, Sheight - 140, 205, 42), speed_.ToString("F0") + " km/h \n  " + km.ToString("F0") + " km", meeter_);
                GUI.Label(new Rect(0, Sheight - 140, 205, 42), speed_.ToString("F0") + " km/h \n  " + km.ToString("F0") + " km", meeter_);
            }
            // The saved high score keeps the furthest distance reached so far.
            if (km > PlayerPrefs.GetFloat("HighScore", 0))
            {
                PlayerPrefs.SetFloat("HighScore", km);
            }
        }
    }

    /// <summary>
    /// Scales GUI drawing from the given reference size to the real screen; 1280×800 drawn on a
    /// 2560×1600 screen doubles both axes.
    /// </summary>
    public static void AutoResize(int screenWidth, int screenHeight)
    {
        Vector2 resizeRatio = new Vector2(Screen.width / (float)screenWidth, Screen.height / (float)screenHeight);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1f));
    }

    /// <summary>
    /// Ammo pickups reset the count to 12; boost pickups add 35 up to 100 (80 becomes 100) and are
    /// ignored when the tank is already full.
    /// </summary>
    public virtual void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.tag.Equals("Ammo"))
        {
            biker_.ammo_count = 12;
            if (PlayerPrefs.GetInt("Sound", 0) == 0)
            {
                ammo_collect.Play();
            }
        }
        if (obj.gameObject.tag.Equals("Boost") && boost_amoutn < 100)
        {
            boost_amoutn += 35;
            if (boost_amoutn > 100)
            {
                boost_amoutn = 100;
            }
        }
    }

    /// <summary>
    /// Only 100, 10 and 15 are recognised; each adds to the saved Cash total, plays its popup and
    /// blocks car payouts for 2 seconds. The first 100 award also marks help as seen and hides it.
    /// </summary>
    public virtual void CashHandle(int cash)
    {
        if (cash == 100)
        {
            cash_time = 2;
            int cash_total = PlayerPrefs.GetInt("Cash", 0) + 100;
            showcash_anim.SendMessage("PlayAnimation", 0);
            if (PlayerPrefs.GetInt("Help", 0) == 0)
            {
                PlayerPrefs.SetInt("Help", 1);
                CancelInvoke("showhelp");
                help_bool = false;
            }
            PlayerPrefs.SetInt("Cash", cash_total);
        }
        if (cash == 10)
        {
            cash_time = 2;
            int cash_total = PlayerPrefs.GetInt("Cash", 0) + 10;
            showcash_anim10.SendMessage("PlayAnimation", 0);
            PlayerPrefs.SetInt("Cash", cash_total);
        }
        if (cash == 15)
        {
            cash_time = 2;
            int cash_total = PlayerPrefs.GetInt("Cash", 0) + 15;
            showcash_anim15.SendMessage("PlayAnimation", 0);
            PlayerPrefs.SetInt("Cash", cash_total);
        }
    }

    /// <summary>
    /// OnTriggerStay consumes these flags: each time one is set, it allows one paid hit on an enemy
    /// on that side.
    /// </summary>
    public virtual void HitEnemyLeft()
    {
        hit_left = true;
    }

    public virtual void HitEnemyLeftFalse()
    {
        hit_left = false;
    }

    public virtual void HitEnemyRight()
    {
        hit_right = true;
    }

    public virtual void HitEnemyRightFalse()
    {
        hit_right = false;
    }

    /// <summary>
    /// A non-car enemy to the left of the bike takes a hit when hit_left is set, and one to the
    /// right when hit_right is set; the flag is cleared so each set pays 100 once.
    /// </summary>
    public virtual void OnTriggerStay(Collider ob)
    {
        if (ob.gameObject.tag.Equals("Enemy") && !ob.gameObject.name.Contains("Car"))
        {
            if (!(ob.gameObject.transform.position.x >= gameObject.transform.position.x) && hit_left)
            {
                hit_left = false;
                ob.gameObject.SendMessage("GetHit");
                CashHandle(100);
            }
            else if (!(ob.gameObject.transform.position.x <= gameObject.transform.position.x) && hit_right)
            {
                hit_right = false;
                ob.gameObject.SendMessage("GetHit");
                CashHandle(100);
            }
        }
        // While touching a car, a Stunt-tagged animation pays 100 and any other pays 15; cash_time
        // then blocks payouts for 2 seconds, so the second check cannot also pay in the same call.
        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Stunt") && !(cash_time > 0) && ob.gameObject.name.Contains("Car"))
        {
            CashHandle(100);
        }
        if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("Stunt") && !(cash_time > 0) && ob.gameObject.name.Contains("Car"))
        {
            CashHandle(15);
        }
        // Mirrors HitAnimation but without its button or current-kick checks.
        if (ob.gameObject.tag.Equals("Enemy") && !ob.gameObject.name.Contains("Car"))
        {
            if (camRay.look_right)
            {
                anim.SetInteger("Hit", 2);
                anim_biker.SetInteger("Hit", 2);
                anim_biker.SetInteger("special", 5);
            }
            else if (camRay.look_left)
            {
                anim.SetInteger("Hit", 1);
                anim_biker.SetInteger("Hit", 1);
                anim_biker.SetInteger("special", 5);
            }
        }
    }

    /// <summary>
    /// Crash sequence, guarded by game_over so it runs once. It switches cameras, swaps the body
    /// for the ragdoll and hands the bike's velocity to the ragdoll. It then pushes both forward by
    /// 80 × speed_cur on z (8000 at 100 km/h), slows time to 0.4 and starts SetGameOver.
    /// </summary>
    public virtual void GetHit()
    {
        if (!game_over)
        {
            if (PlayerPrefs.GetInt("Sound", 0) == 0 && !game_over)
            {
                audio.loop = false;
                audio.volume = 1;
                audio.clip = crash_clip;
                audio.Play();
            }
            cam1.active = false;
            cam2.active = true;
            game_over = true;
            cur_body_hide.active = false;
            rg_doll.active = true;
            maincam.target = rg_doll_rigid.transform;
            rg_doll_rigid.rigidbody.velocity = gameObject.rigidbody.velocity;
            gameObject.rigidbody.velocity = Vector3.zero;
            gameObject.rigidbody.angularVelocity = Vector3.zero;
            rg_doll_rigid.rigidbody.AddForce(new Vector3(0, 0, 80) * speed_cur);
            gameObject.rigidbody.AddForce(new Vector3(0, 0, 80) * speed_cur);
            Time.timeScale = 0.4f;
            StartCoroutine_Auto(SetGameOver());
            anim.SetBool("crash", true);
            gameObject.SendMessage("Score");
        }
    }

    /// <summary>
    /// SideHurdle or Enemy contact runs the same crash sequence as GetHit.
    /// </summary>
    public virtual void OnCollisionEnter(Collision ob)
    {
        if (ob.gameObject.tag.Equals("SideHurdle") || ob.gameObject.tag.Equals("Enemy"))
        {
            if (!game_over)
            {
                if (PlayerPrefs.GetInt("Sound", 0) == 0 && !game_over)
                {
                    audio.loop = false;
                    audio.volume = 1;
                    audio.clip = crash_clip;
                    audio.Play();
                }
                cam1.active = false;
                cam2.active = true;
                game_over = true;
                cur_body_hide.active = false;
                rg_doll.active = true;
                maincam.target = rg_doll_rigid.transform;
                rg_doll_rigid.rigidbody.velocity = gameObject.rigidbody.velocity;
                gameObject.rigidbody.velocity = Vector3.zero;
                gameObject.rigidbody.angularVelocity = Vector3.zero;
                rg_doll_rigid.rigidbody.AddForce(new Vector3(0, 0, 80) * speed_cur);
                gameObject.rigidbody.AddForce(new Vector3(0, 0, 80) * speed_cur);
                Time.timeScale = 0.4f;
                StartCoroutine_Auto(SetGameOver());
                anim.SetBool("crash", true);
                gameObject.SendMessage("Score");
            }
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so at timeScale 0.4 the one-second wait lasts 2.5 real
    /// seconds and the three-second wait 7.5 before time is restored and GameControl.GameOver
    /// starts.
    /// </summary>
    public virtual IEnumerator SetGameOver()
    {
        yield return new WaitForSeconds(1);
        if (PlayerPrefs.GetInt("Sound", 0) == 0 && !game_control.gameOver)
        {
            ohNo.Play();
        }
        yield return new WaitForSeconds(3);
        Time.timeScale = 1;
        StartCoroutine_Auto(game_control.GameOver());
        game_control.gameOver = true;
    }

    /// <summary>
    /// A Hurdle ends the game at once, with no ragdoll, crash sound or slow motion, and GameOver
    /// starts without delay.
    /// </summary>
    public virtual void OnCollisionStay(Collision ob)
    {
        if (ob.gameObject.tag.Equals("Hurdle") && !game_over)
        {
            cam1.active = false;
            cam2.active = true;
            game_over = true;
            StartCoroutine_Auto(game_control.GameOver());
            game_control.gameOver = true;
            anim.SetBool("crash", true);
        }
    }

    /// <summary>
    /// Touch y is flipped to GUI's top-left origin to match touchZone. A new finger landing in the
    /// zone takes ownership, and the owner holds Fire_Btn true until it ends or is cancelled, even
    /// after sliding out of the zone. Fire_Btn_down is set only on the frame the claiming touch
    /// begins.
    /// </summary>
    public virtual void FireButton()
    {
        int count = Input.touchCount;
        for (int i = 0; i < count; i++)
        {
            Touch touch = Input.GetTouch(i);
            bool inZone = false;
            Vector2 position = touch.position;
            position.y = Screen.height - position.y;
            if (touchZone.Contains(position))
            {
                inZone = true;
            }
            if (inZone && (lastFingerId == -1 || lastFingerId != touch.fingerId))
            {
                lastFingerId = touch.fingerId;
                // A claim inside an open window increments tapCount; otherwise it starts a new
                // count and a window of tapTimeDelta.
                if (tapTimeWindow > 0)
                {
                    tapCount += 1;
                }
                else
                {
                    tapCount = 1;
                    tapTimeWindow = tapTimeDelta;
                }
                if (touch.phase == TouchPhase.Began)
                {
                    Fire_Btn_down = true;
                }
            }
            else
            {
                Fire_Btn_down = false;
            }
            if (lastFingerId == touch.fingerId)
            {
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    Fire_Btn = false;
                    Fire_Btn_down = false;
                    lastFingerId = -1;
                }
                else
                {
                    Fire_Btn = true;
                }
            }
        }
    }

    /// <summary>
    /// Zones are in screen pixels with a top-left origin, sized from a 1280×800 layout using
    /// ratio.x for both axes. At 1280 wide, the fire zone is (10, Screen.height - 146, 353, 136),
    /// and the 138-wide stunt zone sits 10 pixels above it.
    /// </summary>
    public virtual void Awake()
    {
        Swidth = 1280;
        Sheight = 800;
        ratio.x = Screen.width / Swidth;
        ratio.y = Screen.height / Sheight;
        touchZone = new Rect(10f, Screen.height - 136 * ratio.x - 10, 353 * ratio.x, 136 * ratio.x);
        StunttouchZone = new Rect(10f, Screen.height - 136 * ratio.x - 136 * ratio.x - 20, 138 * ratio.x, 136 * ratio.x);
    }

    /// <summary>
    /// Same finger-ownership logic as FireButton, applied to the stunt zone.
    /// </summary>
    public virtual void StuntButton()
    {
        // Keeps its own finger id and tap window, apart from FireButton, so one finger can hold
        // each zone and both flags can be set at once.
        int count = Input.touchCount;
        for (int i = 0; i < count; i++)
        {
            Touch touch = Input.GetTouch(i);
            bool inZone = false;
            Vector2 position = touch.position;
            position.y = Screen.height - position.y;
            if (StunttouchZone.Contains(position))
            {
                inZone = true;
            }
            if (inZone && (StuntlastFingerId == -1 || StuntlastFingerId != touch.fingerId))
            {
                StuntlastFingerId = touch.fingerId;
                if (StunttapTimeWindow > 0)
                {
                    StunttapCount += 1;
                }
                else
                {
                    StunttapCount = 1;
                    StunttapTimeWindow = StunttapTimeDelta;
                }
                if (touch.phase == TouchPhase.Began)
                {
                    Stunt_Btn_down = true;
                }
            }
            else
            {
                Stunt_Btn_down = false;
            }
            if (StuntlastFingerId == touch.fingerId)
            {
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    Stunt_Btn = false;
                    Stunt_Btn_down = false;
                    StuntlastFingerId = -1;
                }
                else
                {
                    Stunt_Btn = true;
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
