using UnityEngine;

public class Rotation : MonoBehaviour
{

    public GameObject Ambulance;
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update ()
	{
	    if (Ambulance != null)
	    {
	        // Facing the target first, then orbiting it, keeps this object looking at the
	        // Ambulance at 25 degrees per second.
	        this.transform.LookAt(Ambulance.transform);
	        transform.RotateAround(Ambulance.transform.position, Vector3.up, Time.deltaTime * 25);
        }
	    
	}
}
