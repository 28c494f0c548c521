/*
 * Holds engine start and drive clips; Start and Update do nothing.
 */
using UnityEngine;

public class BikeSound : MonoBehaviour {
	
	public AudioClip eng_start,eng_drive;
	
	public virtual void Start ( ) {
	}
	
	public virtual void Update (  ) {
		
	}
}
