using UnityEngine;

/// <summary>
/// A projectile that moves 0.2 units per frame and destroys itself after 3 seconds.
/// </summary>
public class Shootingparticle : MonoBehaviour {

	bool right = true;

	// Use this for initialization
	void Start () {

		Invoke ("DestoryP", 3f);

	}
	
	// Update is called once per frame
	void Update () {
		if (right) {
			// The step is per frame, not scaled by deltaTime, so speed depends on frame rate and
			// stops when timeScale is 0 only if Update stops being called.
			gameObject.transform.position += new Vector3 (0.2f, 0.0f, 0.0f);
		} else {
			gameObject.transform.position -= new Vector3 (0.2f, 0.0f, 0.0f);
		}
	}

	public void ShootingInvDir(){
		right = false;
	}

	public void DestoryP(){
		Destroy (gameObject);
	}
}
