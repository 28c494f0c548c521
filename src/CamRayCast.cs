/*
 * Sets look_left and look_right flags for the side the object faces or sees an enemy on. Update
 * sets them each frame from the Y rotation. withRayCast, when called, overwrites them from a
 * forward raycast. checkEnemyPos reports whether any EnemyBike-tagged object is near. OnGUI prints
 * the name of the last object the ray hit.
 */
using System;
using UnityEngine;

[Serializable]
public class CamRayCast : MonoBehaviour
{
    public bool look_right;
    public bool look_left;
    public bool enemy_inbound;
    public string name_ = "ABC";
    public CamRayCast() {}
    public float distance = 50f;
    public virtual void Start()
    {
        
    }
    public virtual void Update()
    {
        // A yaw between 180 and 350 degrees, for example 270, counts as looking left. The inner
        // test repeats the outer bound.
        if (gameObject.transform.eulerAngles.y > 180 && gameObject.transform.eulerAngles.y < 350)
        {
            if (gameObject.transform.eulerAngles.y < 350)
            {
                look_left = true;
                look_right = false;
            }
        }
        else
        {
            // A yaw between 10 and 180, for example 90, counts as right. Anything else, such as 5,
            // exactly 180 or 355, counts as straight ahead and clears both flags.
            if (gameObject.transform.eulerAngles.y > 10 && gameObject.transform.eulerAngles.y < 180)
            {
                look_left = false;
                look_right = true;
            }
            else
            {
                look_left = false;
                look_right = false;
            }
        }
    }
    public virtual void withRayCast()
    {
        RaycastHit hit = new RaycastHit();
        // Casts 150 units along the object's forward axis. A miss clears both flags.
        if (Physics.Raycast(transform.position, gameObject.transform.TransformDirection(Vector3.forward), out hit, 150))
        {
            Debug.DrawRay(transform.position, gameObject.transform.TransformDirection(Vector3.forward) * 150, Color.green);
            name_ = hit.collider.gameObject.name;
            // Only Enemy-tagged objects whose name lacks "Car" set a side. The side comes from
            // comparing world X positions, and the other flag is left as it was.
            if (hit.collider.gameObject.tag.Equals("Enemy") && !hit.collider.gameObject.name.Contains("Car"))
            {
                if (hit.collider.gameObject.transform.position.x > gameObject.transform.position.x)
                {
                    look_right = true;
                }
                else
                {
                    look_left = true;
                }
            }
            else
            {
                look_right = false;
                look_left = false;
            }
        }
        else
        {
            look_right = false;
            look_left = false;
        }
    }
    public virtual void OnGUI()
    {
        // Shows the last hit name, or the initial "ABC", in the top-left corner.
        GUI.Label(new Rect(0,0,200,300), name_);
    }
    public virtual bool checkEnemyPos()
    {
        if (GameObject.FindGameObjectsWithTag("EnemyBike") != null)
        {
            GameObject[] findGameObjectsWithTag = GameObject.FindGameObjectsWithTag("EnemyBike");
            // With no tagged objects the loop never runs and found stays false.
            bool found = false;
            foreach (GameObject enemy in findGameObjectsWithTag)
            {
                var direction = enemy.transform.position - transform.position;
                float distanceSqr = direction.sqrMagnitude;
                // distance is compared against the squared distance, so the default 50 means a
                // radius of about 7.07 units.
                if (distanceSqr < distance)
                    found = true;
            }
            return found;
        }
        else
        {
            return false;
        }
    }
    public virtual void Main()
    {
    }
}
