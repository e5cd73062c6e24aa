/*
 * Makes a physics piece that links to other pieces tagged element when they touch. On contact it
 * turns on its single SpringJoint2D toward the touched body at distance 0.8 and draws a line to
 * the contact while touching. When a contact leaves, it drops it and points the spring at the
 * latest contact left, or turns the spring off. coll_list and connections track contacts, and
 * Update tints the sprite blue while connections is above zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class element : MonoBehaviour {

	[SerializeField]
	public Material lineMat;

	SpriteRenderer sr;
	LineRenderer lineRenderer;

	Color orig_color;

	bool isConnected;

	[SerializeField]
	int connections;

	public int lengthOfLineRenderer = 2;

	SpringJoint2D spring;
	[SerializeField]
	List<Collider2D> coll_list = new List<Collider2D>();

	// Use this for initialization
	void Awake () {

		sr = gameObject.GetComponent<SpriteRenderer>();
		// Saved so Update can restore the sprite's own colour once the last contact leaves.
		orig_color = gameObject.GetComponent<SpriteRenderer>().color;

		lineRenderer = gameObject.AddComponent<LineRenderer>();
		lineRenderer.material = lineMat;
		lineRenderer.SetWidth(0.1f, 0.1f);

		//AddComponent the joints. So many joints...
		spring = gameObject.AddComponent<SpringJoint2D>();
		// Off until the first piece touches it, so a lone piece moves freely.
		spring.enabled = false;

	}

	void Update(){
	

		if (connections == 0) 
		{
			sr.color = orig_color;
		} 
		else 
		{
			sr.color = new Color(0.0f,0.0f,1.0f,0.9f);
		}
	}
	
	void OnCollisionEnter2D(Collision2D coll) {

		Collider2D CollWith = coll.collider;

		if (CollWith.tag == "element") {
			spring.enabled = true;
			spring.enableCollision = true;
			// The list may hold a collider more than once; connections rises with each add and
			// falls only when Remove finds the collider.
			coll_list.Add (CollWith);
			connections += 1;
			
			// Each new contact retargets the one spring, so it pulls only toward the most recent
			// piece.
			spring.connectedBody = CollWith.GetComponent<Rigidbody2D> ();
			spring.distance = 0.8f;
		}

		

	}

	void OnCollisionStay2D(Collision2D coll){
	
		Collider2D CollWith = coll.collider;

		if (CollWith.tag == "element") 
		{	
			lineRenderer.SetVertexCount(lengthOfLineRenderer);

			// lengthOfLineRenderer must be at least 2 for pos[1]; any further points stay at the
			// origin.
			Vector3[] pos = new Vector3[lengthOfLineRenderer];

			pos[0] = this.transform.position;
			pos[1] = coll.transform.position;

			lineRenderer.SetPositions(pos);
		}

	}

	void OnCollisionExit2D(Collision2D coll){

		Collider2D CollWith = coll.collider;

		if (coll.gameObject.tag == "element") {

			// Hides the line even if other contacts remain; the next OnCollisionStay2D with one of
			// them draws it again.
			lineRenderer.SetVertexCount(0);

			bool removed =  coll_list.Remove (CollWith);

			if (removed == true) 
			{
						connections -= 1;	
			}

			// With no contacts left, the spring is released so the piece moves freely again.
			if (connections == 0) 
			{
				spring.enabled = false;
				spring.connectedBody = null;
			}
			else
			{
				// Holds on to the latest contact still touching.
				spring.connectedBody = coll_list[coll_list.Count - 1].GetComponent<Rigidbody2D>();
			}
		}
	}

	void OnJointBreak(float breakForce) 
	{
		Debug.Log ("Joint Broke!, force: " + breakForce);
	}
	
}
