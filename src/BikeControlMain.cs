/*
 * Moves its object forward along world z at a constant 30 units per second, scaled by frame time.
 */
using UnityEngine;
[System.Serializable]
public class BikeControlMain : MonoBehaviour
{
    public BikeControlMain()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        Vector3 position = gameObject.transform.position;
        position.z += Time.deltaTime * 30;
        gameObject.transform.position = position;
    }

    public virtual void Main()
    {
    }
}
