using UnityEngine;

public class Rotate : MonoBehaviour {

	public GameObject target;

	// Update is called once per frame
	void Update () {

		// This rotates 0.5 degrees per frame, so the speed depends on frame rate; at 60 fps it is
		// 30 degrees per second.
		transform.RotateAround (target.transform.position, Vector3.up, 0.5f);
	}
}
