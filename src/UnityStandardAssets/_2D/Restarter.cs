/*
 * Reacts to this object's trigger and collision contacts by tag. Each handled case sends
 * playerDeath with a code, then resetVal, to the same object. Fallen and both kill-block tags also
 * move the object back to homePosition. A solid Goal contact raises the GoalCount that
 * PlayerManager checks.
 */
using UnityEngine;

namespace UnityStandardAssets._2D
{
	public class Restarter : MonoBehaviour
	{
		public Vector3 homePosition;

		void OnTriggerEnter2D(Collider2D other)
		{
			switch (other.tag) {
			case "Goal":
				gameObject.SendMessage ("playerDeath", 4);
				gameObject.SendMessage ("resetVal");
				break;
			case "Fallen":
				gameObject.SendMessage ("playerDeath", 1);
				gameObject.transform.position = homePosition;
				gameObject.SendMessage ("resetVal");
				break;
			case "KillBlock":
				gameObject.SendMessage ("playerDeath", 2);
				gameObject.transform.position = homePosition;
				gameObject.SendMessage ("resetVal");
				break;
			case "FallingKillBlock":
				gameObject.SendMessage ("playerDeath", 2);
				gameObject.transform.position = homePosition;
				gameObject.SendMessage ("resetVal");
				break;
			}
		}

		void OnCollisionEnter2D(Collision2D other)
		{
			if (other.collider.tag == "Goal") {
				gameObject.SendMessage ("playerDeath", 4);
				gameObject.SendMessage ("resetVal");
				spawn.Instance.GoalCount += 1;
			}
		}
	}
}
