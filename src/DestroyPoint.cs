/*
 * Destroys its own object once it falls more than distance units behind, in z, the bike at the
 * saved index in GameControl's bikes_.
 */
using UnityEngine;

public class DestroyPoint : MonoBehaviour {
	public GameObject player;
	public float distance;
	public GameControl gameControl;
	
	public virtual void Start ( ) {
		gameControl = ((GameControl)GameObject.FindWithTag("GameController").GetComponent("GameControl"));
		player = gameControl.bikes_[PlayerPrefs.GetInt("Bike_Num",0)];
	}
	
	public virtual void Update (  ) {
		if(player!=null)
		if(transform.position.z < player.transform.position.z - distance)//check visibity
		{
				Destroy(this.gameObject);
		}
	}
}
