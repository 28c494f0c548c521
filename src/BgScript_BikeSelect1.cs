using UnityEngine;
[System.Serializable]
public class BgScript_BikeSelect1 : MonoBehaviour
{
    public BgScript_BikeSelect1()
    {
        i = 1;
    }

    public float speed;
    public GameObject[] road_;
    private float min_point;
    private float max_point;
    public int i;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        float num;
        Vector3 vector;
        float num2;
        Vector3 vector2;
        int num3;
        Vector3 vector3;
        // Only the segment at index i is checked for having reached the left edge; the others keep
        // scrolling until their turn.
        if (road_[i].transform.position.x <= 0.02f)
        {
            // Wraps the index so it cycles through every entry of road_ in order.
            if (i >= road_.Length - 1)
            {
                i = 0;
            }
            else
            {
                i++;
            }
            // The segment that becomes current is placed at x = 124, ahead of the visible road, so
            // it can scroll back in.
            num3 = 124;
            vector3 = road_[i].transform.position;
            vector3.x = num3;
            road_[i].transform.position = vector3;
        }
        else
        {
            // Only road_[0] and road_[1] are moved, so the scroll assumes exactly two segments;
            // while one is being repositioned neither moves that frame.
            num = road_[0].transform.position.x - Time.deltaTime * speed;
            vector = road_[0].transform.position;
            vector.x = num;
            road_[0].transform.position = vector;
            num2 = road_[1].transform.position.x - Time.deltaTime * speed;
            vector2 = road_[1].transform.position;
            vector2.x = num2;
            road_[1].transform.position = vector2;
        }
    }

    public virtual void Main()
    {
    }
}
