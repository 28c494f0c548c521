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
        float num;
        Vector3 vector;
        // Moves forward at a constant 30 units per second along z, with no physics.
        num = gameObject.transform.position.z + Time.deltaTime * 30;
        vector = gameObject.transform.position;
        vector.z = num;
        gameObject.transform.position = vector;
    }

    public virtual void Main()
    {
    }
}
