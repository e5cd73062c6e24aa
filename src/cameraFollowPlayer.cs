using UnityEngine;
using UnityStandardAssets._2D;


/// <summary>
/// Puts the camera 5 units behind the player picked with keys 1-9.
/// </summary>
public class cameraFollowPlayer : MonoBehaviour {

	GameObject player;

	float duration = 2.0f;
	Vector3 current;
	Vector3 previous;

	/// <summary>
	/// Static so PlayerManager can refresh it through reloadPlayers without a reference to the
	/// camera.
	/// </summary>
	static GameObject[] players;
	int playerPastIndex,playerIndex;

	// Use this for initialization
	void Start () {
		players = GameObject.FindGameObjectsWithTag("Player");
		// Starts on index 1, which is the second object FindGameObjectsWithTag returned; that
		// order is not tied to player numbers.
		playerIndex = 1;
	}

	public static void reloadPlayers(){
		players = GameObject.FindGameObjectsWithTag("Player");
		print ("new" + players.Length);
	}

	// Update is called once per frame
	void Update () {
		if (Input.anyKeyDown)
		{
			switch (Input.inputString)
			{
			case "1":
				playerIndex = 0;
				break;
			case "2":
				playerIndex = 1;
				break;
			case "3":
				playerIndex = 2;
				break;
			case "4":
				playerIndex = 3;
				break;
			case "5":
				playerIndex = 4;
				break;
			case "6":
				playerIndex = 5;
				break;
			case "7":
				playerIndex = 6;
				break;
			case "8":
				playerIndex = 7;
				break;
			case "9":
				playerIndex = 8;
				break;
			}
		}

		// An index past the array's length or a destroyed player, which compares equal to null,
		// falls through to any other tagged player.
		if (playerIndex < players.Length && players [playerIndex] != null) {
			current = players [playerIndex].transform.position - (Vector3.forward*5);

		
			gameObject.transform.position = current;
			previous = current;
		} else {
			player = GameObject.FindGameObjectWithTag ("Player");
			if (player != null) {
				current = player.transform.position - (Vector3.forward * 5);
				if (previous.x != current.x) {
					// Vector3.Lerp clamps t to 1, so with duration 2.0 this jumps straight to
					// current instead of easing.
					gameObject.transform.position = Vector3.Lerp (previous, current, duration);
				}
			}
		}
	}
}
