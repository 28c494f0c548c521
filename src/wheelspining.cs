/*
 * Rotates the object about Z at 150 degrees per second, scaled by frame time. The X and Y angles
 * stay as they are.
 */
using System;
using UnityEngine;

[Serializable]
public class wheelspining : MonoBehaviour
{
    public wheelspining() {}
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x, gameObject.transform.eulerAngles.y, gameObject.transform.eulerAngles.z + Time.deltaTime*150);
    }
    public virtual void Main()
    {
    }
}
