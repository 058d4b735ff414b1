using UnityEngine;

public class Follow2D : MonoBehaviour {

    public GameObject followed;
    public float xOffset, yOffset;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // Keeps this object's own z; only x and y follow.
        transform.position = new Vector3(followed.transform.position.x + xOffset, followed.transform.position.y + yOffset, transform.position.z);

	}
}
