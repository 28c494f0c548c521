/*
 * Keeps this object under target in the horizontal plane. Each frame it copies target's X and Z
 * while target is active and leaves its own height alone.
 */
using System;
using UnityEngine;

[Serializable]
public class shadow : MonoBehaviour
{
    public Transform target;
    public shadow() {}
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        if (target.active)
        {
            // X and Z are written in two passes, each starting from the position read back, so Y
            // is never changed.
            Vector3 position = gameObject.transform.position;
            position.x = target.transform.position.x;
            gameObject.transform.position = position;
            position = gameObject.transform.position;
            position.z = target.transform.position.z;
            gameObject.transform.position = position;
        }
    }
    public virtual void Main()
    {
    }
}
