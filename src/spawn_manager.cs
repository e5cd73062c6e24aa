/*
 * At start, spawns square_num squares 0.8 apart along y 1 and triangle_num triangles 0.6 apart
 * along y 0.5, both rows from x 0.
 */
using UnityEngine;

public class Spawn_Manager : MonoBehaviour {


	//Prefabs
	[SerializeField]
	public element CirPrefab,SquPrefab,TriPrefab;

	[SerializeField]
	public int circle_num = 3,square_num = 2,triangle_num = 4;


	// Use this for initialization
	void Start () 
	{
		for (int i = 0; i < square_num; i++) 
		{
			element s = Instantiate (SquPrefab,new Vector3(i*0.8f,1f,0.0f),Quaternion.identity);
			// The instance ID gives each spawned piece a distinct name.
			s.name = "squ"+ s.GetInstanceID ();
		}

		for (int i = 0; i < triangle_num; i++) 
		{
			element t = Instantiate (TriPrefab,new Vector3(i*0.6f,0.5f,0.0f),Quaternion.identity);
			t.name = "tri"+ t.GetInstanceID ();
		}
	}
	
	}
