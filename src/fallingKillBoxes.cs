using UnityEngine;

/// <summary>
/// Each call drops a box only with chance fallingKillProb, so at 0.005 roughly one Space release in
/// 200 spawns one.
/// </summary>
public class fallingKillBoxes : MonoBehaviour {

	public GameObject killBox;
	public Transform endPoint;
	public float height = 5f;
	public float fallingKillProb = 0.005f;

	void Update () {
		if (Input.GetKeyUp(KeyCode.Space)) {
			createDeathFromAbove(Random.Range(0f, 1f));
		}
	}

	/// <summary>
	/// val scales endPoint's x, so 0 puts the box at x 0 and 1 puts it above the endpoint.
	/// </summary>
	public void createDeathFromAbove(float val) {
		//instantiate kill box at y of (endpoint.position.y + height) but at a random X relative to the start and end points
		Vector3 vec = new Vector3(endPoint.position.x*val, endPoint.position.y + height, 0f);
		if (Random.value < fallingKillProb) {
			Instantiate(killBox, vec, Quaternion.identity);
		}
	}
}
