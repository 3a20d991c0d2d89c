using UnityEngine;

public class RotateCar : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// This rotates 1 degree per frame around its own position, so the speed depends on frame
		// rate.
		transform.RotateAround(transform.position, Vector3.up,1);
	}
}
