// Stand-in for the iTween tween library: MoveTo slides an object to a point over a time.
using UnityEngine;

public class iTween : MonoBehaviour
{
	public Vector3 from, to;
	public float time, elapsed;

	/// <summary>Moves the object to the point over that many seconds; a new move replaces one running.</summary>
	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.time = time;
		tween.elapsed = 0;
	}

	public void Update()
	{
		if (elapsed >= time)
			return;
		elapsed = Mathf.Clamp(elapsed + Time.deltaTime, 0, time);
		transform.position = Vector3.Lerp(from, to, elapsed / time);
	}
}
