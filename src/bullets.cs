/*
 * Spins the object about its Y axis at 150 degrees per second. Scaling by deltaTime keeps the rate
 * the same at any frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class bullets : MonoBehaviour
{
    public bullets() {}
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x, gameObject.transform.eulerAngles.y + Time.deltaTime*150, gameObject.transform.eulerAngles.z);
    }
    public virtual void Main()
    {
    }
}
