/*
 * Polls whether the Escape key is held during each Update call.
 */
using UnityEngine;
[System.Serializable]
public class b : MonoBehaviour
{
    public b()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
        }
    }

    public virtual void Main()
    {
    }
}
