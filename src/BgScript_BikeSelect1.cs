/*
 * Scrolls background road segments leftward at speed units per second and recycles them: when the
 * current segment reaches x ≤ 0.02, the index advances (wrapping to 0 after the last) and that
 * segment jumps to x = 124.
 */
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
        if (road_[i].transform.position.x <= 0.02f)
        {
            if (i >= road_.Length - 1)
            {
                i = 0;
            }
            else
            {
                i++;
            }
            Vector3 position = road_[i].transform.position;
            position.x = 124;
            road_[i].transform.position = position;
        }
        else
        {
            // Only road_[0] and road_[1] move, so the array needs at least two entries; with
            // exactly two, i alternates 1, 0, 1 as each one resets.
            Vector3 position = road_[0].transform.position;
            position.x -= Time.deltaTime * speed;
            road_[0].transform.position = position;
            position = road_[1].transform.position;
            position.x -= Time.deltaTime * speed;
            road_[1].transform.position = position;
        }
    }

    public virtual void Main()
    {
    }
}
