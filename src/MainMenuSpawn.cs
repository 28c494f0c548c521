/*
 * Instantiates the cars prefabs in turn at this object's position and rotation, once every time
 * seconds after a one-second delay.
 */
using UnityEngine;


public class MainMenuSpawn : MonoBehaviour {
	public GameObject[] cars;
	public GameObject[] Bikes;
	public float time=1;
	public int index=0;
	void Start () {
		InvokeRepeating("spawn_obj",1,time);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void spawn_obj()
	{
		// The index advances before use, so the first spawn is cars[1], or cars[0] when there is
		// only one entry.
		if(index<(cars.Length-1))
		{
			index++;
		}
		else
		{
			index=0;
		}
		Instantiate(cars[index],this.gameObject.transform.position,this.gameObject.transform.rotation);
	}
}
