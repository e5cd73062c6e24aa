using UnityEngine;

public class fix_y : MonoBehaviour {

	public GameObject camera;
	private float y_pos = -1.6f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Follows only the camera's x, 10 units ahead; y stays at y_pos and z at 1.
		transform.position = new Vector3(camera.transform.position.x + 10, y_pos, 1);
	}
}
