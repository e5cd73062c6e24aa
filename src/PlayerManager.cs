/*
 * Runs a generational loop over nine player objects. Public PlayerN methods take two indices, a
 * behavior list, a condition list and a distance for each player, and every distance report adds
 * one to a shared counter. When the counter reaches nine, Update clones the nine prefabs, Mutate
 * takes the player with the greatest distance and builds each next behavior list by replacing up
 * to two entries of its list with random letter strings, and every clone receives its list and a
 * copy of that player's condition list. The camera's player array is then reloaded and the counter
 * restarts.
 */
using UnityEngine;
using UnityStandardAssets._2D;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour {

	/// <summary>
	/// Number of distance reports since the last respawn. Each PlayerND call adds one, whichever
	/// player it belongs to. Update compares it with nine and then sets it back to zero.
	/// </summary>
	int count_death;

	/// <summary>
	/// One index pair per player, 1 to 9, set by the PlayerNCD and PlayerNPD methods. RealMutate
	/// overwrites the behavior entry at each index that is zero or more. A negative value leaves
	/// that entry as it is.
	/// </summary>
	int PlayerCurretDeath1;
	int PlayerPreviousDeath1;

	int PlayerCurretDeath2;
	int PlayerPreviousDeath2;

	int PlayerCurretDeath3;
	int PlayerPreviousDeath3;

	int PlayerCurretDeath4;
	int PlayerPreviousDeath4;

	int PlayerCurretDeath5;
	int PlayerPreviousDeath5;

	int PlayerCurretDeath6;
	int PlayerPreviousDeath6;

	int PlayerCurretDeath7;
	int PlayerPreviousDeath7;

	int PlayerCurretDeath8;
	int PlayerPreviousDeath8;

	int PlayerCurretDeath9;
	int PlayerPreviousDeath9;

	/// <summary>
	/// Condition and behavior lists per player, replaced by reference through PlayerNC and
	/// PlayerNB. Each generation, Mutate overwrites all nine behavior fields with new lists.
	/// </summary>
	List<string> Player1condtionList = new List<string>();
	List<string> Player1behaviorList = new List<string>();

	List<string> Player2condtionList = new List<string>();
	List<string> Player2behaviorList = new List<string>();

	List<string> Player3condtionList = new List<string>();
	List<string> Player3behaviorList = new List<string>();

	List<string> Player4condtionList = new List<string>();
	List<string> Player4behaviorList = new List<string>();

	List<string> Player5condtionList = new List<string>();
	List<string> Player5behaviorList = new List<string>();

	List<string> Player6condtionList = new List<string>();
	List<string> Player6behaviorList = new List<string>();

	List<string> Player7condtionList = new List<string>();
	List<string> Player7behaviorList = new List<string>();

	List<string> Player8condtionList = new List<string>();
	List<string> Player8behaviorList = new List<string>();

	List<string> Player9condtionList = new List<string>();
	List<string> Player9behaviorList = new List<string>();

	/// <summary>
	/// BestPlayerCondtion holds the condition list of the player chosen by Mutate. distance[i]
	/// holds the last distance reported for player i + 1. It is only overwritten, never cleared,
	/// between generations.
	/// </summary>
	List<string> BestPlayerCondtion = new List<string>();
	double[] distance = new double[9];

	/// <summary>
	/// Prefabs cloned by Update, one per slot, each generation.
	/// </summary>
	public GameObject Player1;
	public GameObject Player2;
	public GameObject Player3;
	public GameObject Player4;
	public GameObject Player5;
	public GameObject Player6;
	public GameObject Player7;
	public GameObject Player8;
	public GameObject Player9;

	/// <summary>
	/// The latest clones, used only in Update to send each one its lists.
	/// </summary>
	GameObject spawnedPlayer1;
	GameObject spawnedPlayer2;
	GameObject spawnedPlayer3;
	GameObject spawnedPlayer4;
	GameObject spawnedPlayer5;
	GameObject spawnedPlayer6;
	GameObject spawnedPlayer7;
	GameObject spawnedPlayer8;
	GameObject spawnedPlayer9;

	// Use this for initialization
	void Start () {
		count_death = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// The test is equality, so it fires on a frame where exactly nine reports have been
		// counted since the last reset. A count already past nine does not fire it.
		if (count_death == 9) {
			// All nine clones start at the same point, (-5, 0.3, 0), with no rotation.
			spawnedPlayer1 = Instantiate(Player1, new Vector3(-5,0.3f,0), Quaternion.identity);
			spawnedPlayer2 = Instantiate(Player2, new Vector3(-5,0.3f,0), Quaternion.identity);
			spawnedPlayer3 = Instantiate(Player3, new Vector3(-5,0.3f,0), Quaternion.identity);
			spawnedPlayer4 = Instantiate(Player4, new Vector3(-5,0.3f,0), Quaternion.identity);
			spawnedPlayer5 = Instantiate(Player5, new Vector3(-5,0.3f,0), Quaternion.identity);
			spawnedPlayer6 = Instantiate(Player6, new Vector3(-5,0.3f,0), Quaternion.identity);
			spawnedPlayer7 = Instantiate(Player7, new Vector3(-5,0.3f,0), Quaternion.identity);
			spawnedPlayer8 = Instantiate(Player8, new Vector3(-5,0.3f,0), Quaternion.identity);
			spawnedPlayer9 = Instantiate(Player9, new Vector3(-5,0.3f,0), Quaternion.identity);

			// Mutate runs before any message is sent, so the lists handed out below already belong
			// to the next generation.
			Mutate();

			// PlayerB passes the list object itself, so the clone and this manager's field share
			// it until the field is replaced.
			spawnedPlayer1.SendMessage("PlayerB", Player1behaviorList);
			// Every player gets its own copy of the best player's condition list, beside its own
			// mutated behavior list, so that the keys one player records stay its own.
			spawnedPlayer1.SendMessage("PlayerC", new List<string>(BestPlayerCondtion));

			spawnedPlayer2.SendMessage("PlayerB", Player2behaviorList);
			spawnedPlayer2.SendMessage("PlayerC", new List<string>(BestPlayerCondtion));

			spawnedPlayer3.SendMessage("PlayerB", Player3behaviorList);
			spawnedPlayer3.SendMessage("PlayerC", new List<string>(BestPlayerCondtion));

			spawnedPlayer4.SendMessage("PlayerB", Player4behaviorList);
			spawnedPlayer4.SendMessage("PlayerC", new List<string>(BestPlayerCondtion));

			spawnedPlayer5.SendMessage("PlayerB", Player5behaviorList);
			spawnedPlayer5.SendMessage("PlayerC", new List<string>(BestPlayerCondtion));

			spawnedPlayer6.SendMessage("PlayerB", Player6behaviorList);
			spawnedPlayer6.SendMessage("PlayerC", new List<string>(BestPlayerCondtion));

			spawnedPlayer7.SendMessage("PlayerB", Player7behaviorList);
			spawnedPlayer7.SendMessage("PlayerC", new List<string>(BestPlayerCondtion));

			spawnedPlayer8.SendMessage("PlayerB", Player8behaviorList);
			spawnedPlayer8.SendMessage("PlayerC", new List<string>(BestPlayerCondtion));

			spawnedPlayer9.SendMessage("PlayerB", Player9behaviorList);
			spawnedPlayer9.SendMessage("PlayerC", new List<string>(BestPlayerCondtion));


			// Refreshes the camera's static array of objects tagged Player so that it includes the
			// new clones.
			cameraFollowPlayer.reloadPlayers ();
			// Restarter raises GoalCount when a player collides with a Goal collider. regenerate
			// is called only after at least one such contact.
			if(spawn.Instance.GoalCount > 0){
				spawn.Instance.regenerate ();
			}
			// Starts the count for the new generation. Reports that arrive after this point count
			// toward the next respawn.
			count_death = 0;

		}
	}

	/// <summary>
	/// Picks the player with the greatest reported distance and derives every behavior list from
	/// it. The scan uses a strict comparison, so ties go to the lower index, and if no distance is
	/// above 0, index 0 is kept. Example: for distances {2, 7, 7, 1, 0, 0, 0, 0, 0}, index 1
	/// (player 2) wins.
	/// </summary>
	void Mutate(){

		int idx = 0;
		double max = 0;
		for (int i = 0; i < 9; i++) {
			if (max < distance [i]) {
				idx = i;
				max = distance [i];
			}
		}

		// In each branch the best player's own list is reassigned last. The eight others are built
		// from its unmutated list; reassigning it first would make them mutate an already mutated
		// copy. Each RealMutate call draws new random strings, so the nine lists can differ. If
		// both of the best player's indices are negative, all nine become plain copies of its
		// list.
		if (idx == 0) {

			Player2behaviorList = RealMutate (Player1behaviorList, PlayerCurretDeath1, PlayerPreviousDeath1);
			Player3behaviorList = RealMutate (Player1behaviorList, PlayerCurretDeath1, PlayerPreviousDeath1);
			Player4behaviorList = RealMutate (Player1behaviorList, PlayerCurretDeath1, PlayerPreviousDeath1);
			Player5behaviorList = RealMutate (Player1behaviorList, PlayerCurretDeath1, PlayerPreviousDeath1);
			Player6behaviorList = RealMutate (Player1behaviorList, PlayerCurretDeath1, PlayerPreviousDeath1);
			Player7behaviorList = RealMutate (Player1behaviorList, PlayerCurretDeath1, PlayerPreviousDeath1);
			Player8behaviorList = RealMutate (Player1behaviorList, PlayerCurretDeath1, PlayerPreviousDeath1);
			Player9behaviorList = RealMutate (Player1behaviorList, PlayerCurretDeath1, PlayerPreviousDeath1);
			Player1behaviorList = RealMutate (Player1behaviorList, PlayerCurretDeath1, PlayerPreviousDeath1);
			// Assigns a reference; Update hands each new player a copy of it.
			BestPlayerCondtion = Player1condtionList;

		} else if (idx == 1) {

			Player1behaviorList = RealMutate (Player2behaviorList, PlayerCurretDeath2, PlayerPreviousDeath2);
			Player3behaviorList = RealMutate (Player2behaviorList, PlayerCurretDeath2, PlayerPreviousDeath2);
			Player4behaviorList = RealMutate (Player2behaviorList, PlayerCurretDeath2, PlayerPreviousDeath2);
			Player5behaviorList = RealMutate (Player2behaviorList, PlayerCurretDeath2, PlayerPreviousDeath2);
			Player6behaviorList = RealMutate (Player2behaviorList, PlayerCurretDeath2, PlayerPreviousDeath2);
			Player7behaviorList = RealMutate (Player2behaviorList, PlayerCurretDeath2, PlayerPreviousDeath2);
			Player8behaviorList = RealMutate (Player2behaviorList, PlayerCurretDeath2, PlayerPreviousDeath2);
			Player9behaviorList = RealMutate (Player2behaviorList, PlayerCurretDeath2, PlayerPreviousDeath2);
			Player2behaviorList = RealMutate (Player2behaviorList, PlayerCurretDeath2, PlayerPreviousDeath2);
			BestPlayerCondtion = Player2condtionList;
		} else if (idx == 2) {
			Player1behaviorList = RealMutate (Player3behaviorList, PlayerCurretDeath3, PlayerPreviousDeath3);
			Player2behaviorList = RealMutate (Player3behaviorList, PlayerCurretDeath3, PlayerPreviousDeath3);
			Player4behaviorList = RealMutate (Player3behaviorList, PlayerCurretDeath3, PlayerPreviousDeath3);
			Player5behaviorList = RealMutate (Player3behaviorList, PlayerCurretDeath3, PlayerPreviousDeath3);
			Player6behaviorList = RealMutate (Player3behaviorList, PlayerCurretDeath3, PlayerPreviousDeath3);
			Player7behaviorList = RealMutate (Player3behaviorList, PlayerCurretDeath3, PlayerPreviousDeath3);
			Player8behaviorList = RealMutate (Player3behaviorList, PlayerCurretDeath3, PlayerPreviousDeath3);
			Player9behaviorList = RealMutate (Player3behaviorList, PlayerCurretDeath3, PlayerPreviousDeath3);
			Player3behaviorList = RealMutate (Player3behaviorList, PlayerCurretDeath3, PlayerPreviousDeath3);
			BestPlayerCondtion = Player3condtionList;
		} else if (idx == 3) {
			Player1behaviorList = RealMutate (Player4behaviorList, PlayerCurretDeath4, PlayerPreviousDeath4);
			Player2behaviorList = RealMutate (Player4behaviorList, PlayerCurretDeath4, PlayerPreviousDeath4);
			Player3behaviorList = RealMutate (Player4behaviorList, PlayerCurretDeath4, PlayerPreviousDeath4);
			Player5behaviorList = RealMutate (Player4behaviorList, PlayerCurretDeath4, PlayerPreviousDeath4);
			Player6behaviorList = RealMutate (Player4behaviorList, PlayerCurretDeath4, PlayerPreviousDeath4);
			Player7behaviorList = RealMutate (Player4behaviorList, PlayerCurretDeath4, PlayerPreviousDeath4);
			Player8behaviorList = RealMutate (Player4behaviorList, PlayerCurretDeath4, PlayerPreviousDeath4);
			Player9behaviorList = RealMutate (Player4behaviorList, PlayerCurretDeath4, PlayerPreviousDeath4);
			Player4behaviorList = RealMutate (Player4behaviorList, PlayerCurretDeath4, PlayerPreviousDeath4);
			BestPlayerCondtion = Player4condtionList;
		} else if (idx == 4) {
			Player1behaviorList = RealMutate (Player5behaviorList, PlayerCurretDeath5, PlayerPreviousDeath5);
			Player2behaviorList = RealMutate (Player5behaviorList, PlayerCurretDeath5, PlayerPreviousDeath5);
			Player3behaviorList = RealMutate (Player5behaviorList, PlayerCurretDeath5, PlayerPreviousDeath5);
			Player4behaviorList = RealMutate (Player5behaviorList, PlayerCurretDeath5, PlayerPreviousDeath5);
			Player6behaviorList = RealMutate (Player5behaviorList, PlayerCurretDeath5, PlayerPreviousDeath5);
			Player7behaviorList = RealMutate (Player5behaviorList, PlayerCurretDeath5, PlayerPreviousDeath5);
			Player8behaviorList = RealMutate (Player5behaviorList, PlayerCurretDeath5, PlayerPreviousDeath5);
			Player9behaviorList = RealMutate (Player5behaviorList, PlayerCurretDeath5, PlayerPreviousDeath5);
			Player5behaviorList = RealMutate (Player5behaviorList, PlayerCurretDeath5, PlayerPreviousDeath5);
			BestPlayerCondtion = Player5condtionList;
		} else if (idx == 5) {
			Player1behaviorList = RealMutate (Player6behaviorList, PlayerCurretDeath6, PlayerPreviousDeath6);
			Player2behaviorList = RealMutate (Player6behaviorList, PlayerCurretDeath6, PlayerPreviousDeath6);
			Player3behaviorList = RealMutate (Player6behaviorList, PlayerCurretDeath6, PlayerPreviousDeath6);
			Player4behaviorList = RealMutate (Player6behaviorList, PlayerCurretDeath6, PlayerPreviousDeath6);
			Player5behaviorList = RealMutate (Player6behaviorList, PlayerCurretDeath6, PlayerPreviousDeath6);
			Player7behaviorList = RealMutate (Player6behaviorList, PlayerCurretDeath6, PlayerPreviousDeath6);
			Player8behaviorList = RealMutate (Player6behaviorList, PlayerCurretDeath6, PlayerPreviousDeath6);
			Player9behaviorList = RealMutate (Player6behaviorList, PlayerCurretDeath6, PlayerPreviousDeath6);
			Player6behaviorList = RealMutate (Player6behaviorList, PlayerCurretDeath6, PlayerPreviousDeath6);
			BestPlayerCondtion = Player6condtionList;
		} else if (idx == 6) {
			Player1behaviorList = RealMutate (Player7behaviorList, PlayerCurretDeath7, PlayerPreviousDeath7);
			Player2behaviorList = RealMutate (Player7behaviorList, PlayerCurretDeath7, PlayerPreviousDeath7);
			Player3behaviorList = RealMutate (Player7behaviorList, PlayerCurretDeath7, PlayerPreviousDeath7);
			Player4behaviorList = RealMutate (Player7behaviorList, PlayerCurretDeath7, PlayerPreviousDeath7);
			Player5behaviorList = RealMutate (Player7behaviorList, PlayerCurretDeath7, PlayerPreviousDeath7);
			Player6behaviorList = RealMutate (Player7behaviorList, PlayerCurretDeath7, PlayerPreviousDeath7);
			Player8behaviorList = RealMutate (Player7behaviorList, PlayerCurretDeath7, PlayerPreviousDeath7);
			Player9behaviorList = RealMutate (Player7behaviorList, PlayerCurretDeath7, PlayerPreviousDeath7);
			Player7behaviorList = RealMutate (Player7behaviorList, PlayerCurretDeath7, PlayerPreviousDeath7);
			BestPlayerCondtion = Player7condtionList;
		} else if (idx == 7) {
			Player1behaviorList = RealMutate (Player8behaviorList, PlayerCurretDeath8, PlayerPreviousDeath8);
			Player2behaviorList = RealMutate (Player8behaviorList, PlayerCurretDeath8, PlayerPreviousDeath8);
			Player3behaviorList = RealMutate (Player8behaviorList, PlayerCurretDeath8, PlayerPreviousDeath8);
			Player4behaviorList = RealMutate (Player8behaviorList, PlayerCurretDeath8, PlayerPreviousDeath8);
			Player5behaviorList = RealMutate (Player8behaviorList, PlayerCurretDeath8, PlayerPreviousDeath8);
			Player6behaviorList = RealMutate (Player8behaviorList, PlayerCurretDeath8, PlayerPreviousDeath8);
			Player7behaviorList = RealMutate (Player8behaviorList, PlayerCurretDeath8, PlayerPreviousDeath8);
			Player9behaviorList = RealMutate (Player8behaviorList, PlayerCurretDeath8, PlayerPreviousDeath8);
			Player8behaviorList = RealMutate (Player8behaviorList, PlayerCurretDeath8, PlayerPreviousDeath8);
			BestPlayerCondtion = Player8condtionList;
		} else if (idx == 8) {
			Player1behaviorList = RealMutate (Player9behaviorList, PlayerCurretDeath9, PlayerPreviousDeath9);
			Player2behaviorList = RealMutate (Player9behaviorList, PlayerCurretDeath9, PlayerPreviousDeath9);
			Player3behaviorList = RealMutate (Player9behaviorList, PlayerCurretDeath9, PlayerPreviousDeath9);
			Player4behaviorList = RealMutate (Player9behaviorList, PlayerCurretDeath9, PlayerPreviousDeath9);
			Player5behaviorList = RealMutate (Player9behaviorList, PlayerCurretDeath9, PlayerPreviousDeath9);
			Player6behaviorList = RealMutate (Player9behaviorList, PlayerCurretDeath9, PlayerPreviousDeath9);
			Player7behaviorList = RealMutate (Player9behaviorList, PlayerCurretDeath9, PlayerPreviousDeath9);
			Player8behaviorList = RealMutate (Player9behaviorList, PlayerCurretDeath9, PlayerPreviousDeath9);
			Player9behaviorList = RealMutate (Player9behaviorList, PlayerCurretDeath9, PlayerPreviousDeath9);
			BestPlayerCondtion = Player9condtionList;
		} else {
			Debug.Log ("something wrong");
		}
	}


	/// <summary>
	/// Returns a copy of finessB in which the entry at PD, then the entry at CD, is replaced by a
	/// newly drawn string; finessB itself is not changed. Each RemoveAt and Insert pair at one
	/// index acts as a replacement, so Count stays the same. Example: [a, b, c] with PD 0 and CD 2
	/// gives [x, b, y]. With PD and CD both 1, the CD string wins because it is written second.
	/// </summary>
	List<string> RealMutate(List<string> finessB, int CD, int PD){

		// Both strings are drawn even when an index is negative and its string goes unused.
		string mutationBehaviorCD = generateRadomBehaviorJumpMore ();
		string mutationBehaviorPD = generateRadomBehaviorJumpMore ();

		List<string> newBehaviorList = new List<string> (finessB);

		// A negative index skips its replacement. An index at or past Count makes RemoveAt throw
		// ArgumentOutOfRangeException.
		if (PD >= 0) {
			newBehaviorList.RemoveAt (PD);
			newBehaviorList.Insert (PD, mutationBehaviorPD);
		}

		if (CD >= 0) {
			newBehaviorList.RemoveAt (CD);
			newBehaviorList.Insert (CD, mutationBehaviorCD);
		}

		return newBehaviorList;
	}

	/// <summary>
	/// Letters that random behavior strings are built from.
	/// </summary>
	char[] alphabet = { 'w', 'd', 's' };
	/// <summary>
	/// Builds a string of 4 to 9 letters, because Random.Range with ints excludes its upper bound.
	/// For each letter, a coin flip chooses between any of the three letters and index 1 or 2 only.
	/// So 'w' comes up with chance 1/2 × 1/3 = 1/6, and 'd' and 's' each with 1/6 + 1/4 = 5/12.
	/// </summary>
	public string generateRadomBehaviorJumpMore()
	{
		string s = string.Empty;

		for (int i = UnityEngine.Random.Range(4, 10); i > 0; i--)
		{

			int ifJump = UnityEngine.Random.Range (0, 2);

			if (ifJump == 1) {
				s += alphabet [UnityEngine.Random.Range (0, alphabet.Length)];
			} else {
				// Range(1, 3) yields 1 or 2, so this branch never picks alphabet[0].
				s += alphabet [UnityEngine.Random.Range (1, 3)];
			}
		}

		return s;
	}


	/// <summary>
	/// These setters only record the value, so the last call before the respawn decides which
	/// entries RealMutate replaces for that player.
	/// </summary>
	public void Player1CD(int i){
		PlayerCurretDeath1 = i;
	}

	public void Player1PD(int i){
		PlayerPreviousDeath1 = i;
	}

	public void Player2CD(int i){
		PlayerCurretDeath2 = i;
	}

	public void Player2PD(int i){
		PlayerPreviousDeath2 = i;
	}

	public void Player3CD(int i){
		PlayerCurretDeath3 = i;
	}

	public void Player3PD(int i){
		PlayerPreviousDeath3 = i;
	}

	public void Player4CD(int i){
		PlayerCurretDeath4 = i;
	}

	public void Player4PD(int i){
		PlayerPreviousDeath4 = i;
	}

	public void Player5CD(int i){
		PlayerCurretDeath5 = i;
	}

	public void Player5PD(int i){
		PlayerPreviousDeath5 = i;
	}

	public void Player6CD(int i){
		PlayerCurretDeath6 = i;
	}

	public void Player6PD(int i){
		PlayerPreviousDeath6 = i;
	}

	public void Player7CD(int i){
		PlayerCurretDeath7 = i;
	}

	public void Player7PD(int i){
		PlayerPreviousDeath7 = i;
	}

	public void Player8CD(int i){
		PlayerCurretDeath8 = i;	
	}

	public void Player8PD(int i){
		PlayerPreviousDeath8 = i;
	}

	public void Player9CD(int i){
		PlayerCurretDeath9 = i;
	}

	public void Player9PD(int i){
		PlayerPreviousDeath9 = i;
	}

	/// <summary>
	/// The list setters store the given object by reference. Mutate reads the best player's
	/// behavior list, and BestPlayerCondtion keeps that player's condition list object.
	/// </summary>
	public void Player1B(List<string> B){
		Player1behaviorList = B;
	}

	public void Player1C(List<string> C){
		Player1condtionList = C;
	}

	/// <summary>
	/// Each distance setter also counts one report. A player that reports twice in one generation
	/// is counted twice, so nine reports can arrive before every player has reported.
	/// </summary>
	public void Player1D(double D){
		distance [0] = D;
		count_death++;
	}

	public void Player2B(List<string> B){
		Player2behaviorList = B;
	}

	public void Player2C(List<string> C){
		Player2condtionList = C;
	}

	public void Player2D(double D){
		distance [1] = D;
		count_death++;
	}

	public void Player3B(List<string> B){
		Player3behaviorList = B;
	}

	public void Player3C(List<string> C){
		Player3condtionList = C;
	}

	public void Player3D(double D){
		distance [2] = D;
		count_death++;
	}

	public void Player4B(List<string> B){
		Player4behaviorList = B;
	}

	public void Player4C(List<string> C){
		Player4condtionList = C;
	}

	public void Player4D(double D){
		distance [3] = D;
		count_death++;
	}

	public void Player5B(List<string> B){
		Player5behaviorList = B;
	}

	public void Player5C(List<string> C){
		Player5condtionList = C;
	}

	public void Player5D(double D){
		distance [4] = D;
		count_death++;
	}

	public void Player6B(List<string> B){
		Player6behaviorList = B;
	}

	public void Player6C(List<string> C){
		Player6condtionList = C;
	}

	public void Player6D(double D){
		distance [5] = D;
		count_death++;
	}

	public void Player7B(List<string> B){
		Player7behaviorList = B;
	}

	public void Player7C(List<string> C){
		Player7condtionList = C;
	}

	public void Player7D(double D){
		distance [6] = D;
		count_death++;
	}

	public void Player8B(List<string> B){
		Player8behaviorList = B;
	}

	public void Player8C(List<string> C){
		Player8condtionList = C;
	}

	public void Player8D(double D){
		distance [7] = D;
		count_death++;
	}

	public void Player9B(List<string> B){
		Player9behaviorList = B;
	}

	public void Player9C(List<string> C){
		Player9condtionList = C;
	}

	/// <summary>
	/// Player 9's distance goes to index 8, the last slot of the nine-element array.
	/// </summary>
	public void Player9D(double D){
		distance [8] = D;
		count_death++;
	}
}
