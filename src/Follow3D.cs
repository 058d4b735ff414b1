using UnityEngine;

/// <summary>
/// Runs in the editor too, so placement updates without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class Follow3D : MonoBehaviour {

    public GameObject followed, car;
    public float xOffset, yOffset, zOffset, distance;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // Height comes from car, x and z from followed.
        transform.position = new Vector3(followed.transform.position.x + xOffset, car.transform.position.y + yOffset, followed.transform.position.z + zOffset);
        distance = Vector3.Distance(transform.position, followed.transform.position);
    }
}
