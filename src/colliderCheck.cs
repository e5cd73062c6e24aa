/*
 * Destroys the parent object of any KillBlock-tagged trigger that touches this object.
 */
using UnityEngine;

public class colliderCheck : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D other) {
		string tagCollided = other.tag;

		if (tagCollided == "KillBlock") {
			DestroyObject (other.gameObject.transform.parent.gameObject);
		}
	}
}
