/*
 * Scrolls the attached renderer's main texture sideways each frame, its horizontal offset cycling
 * from 0 toward 1 at a rate set by speed.
 */
using UnityEngine;

public class parallaxTexture : MonoBehaviour {

	public float speed;
	public Renderer rend;

	void Start () {
		rend = GetComponent<Renderer>();
	}
	
	void Update () {
		// Wraps the value into [0, 1): at time 7 with speed 0.3, 2.1 becomes 0.1.
		float offset = Mathf.Repeat(Time.time * speed, 1);
		rend.material.SetTextureOffset ("_MainTex", new Vector2(offset, 0));
		rend.material.GetTexture("_MainTex").wrapMode = TextureWrapMode.Repeat;
	}
}
