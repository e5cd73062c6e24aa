using UnityEngine;
using System.Collections.Generic;

public class spawn : MonoBehaviour {

	public static spawn instance = null;
	public static spawn Instance {
		get {
			return instance;
		}
	}

	//the reset pos where the spawner will go back to mutate the gene

	private void Awake() {
		// A later instance leaves the first one as instance but still builds its own gene.
		if (instance == null) {
			instance = this;
		}
		environmentGene = generateGene(minChar, maxChar);
		// Captured before Start calls interpretGene, which moves the spawner; cleanup returns
		// here.
		resetPos = gameObject.transform.position;
		GoalCount = 0;
	}


	[Tooltip("generated environment gene")]
	public string environmentGene = string.Empty;

	[Tooltip("minimum length of inital environment gene")]
	public int minChar = 10;

	[Tooltip("maximum length of inital environment gene")]
	public int maxChar = 15;

	[Tooltip("maximum length of mutated environment gene")]
	public int MaxLength;

	[Tooltip("Genetic Alphabet")]
	public char[] alphabet = new char[5] {'a', 'b', 'c', 'd', 'e'};

	[Tooltip("Possible spawn objects")]
	public GameObject[] spawnObjects;

	private Vector3 newpos;

	[Tooltip("Gap distance")]
	public float gap = 2f;
	[Tooltip("height variant (+/-)")]
	public float heightVariant = 0.25f;
	[Tooltip("width variant (+/-)")]
	public float widthVariant = 0.25f;

	[Tooltip("Goal/endpoint")]
	public GameObject endPoint;

	[Tooltip("DEATH!")]
	public GameObject killZone;

	[HideInInspector]
	public int GoalCount;

	private GameObject kill;
	private GameObject g;
	private Vector3 resetPos;
	public float killProb = 0.1f;


	//List of objects generated in this iteration of the game in order to clean up on regenerate
	private List<GameObject> generatedLevel = new List<GameObject>();


	string generateGene(int minC, int maxC) {
		// The int overload excludes the max, so defaults give lengths 10 to 14.
		int charCount = Random.Range(minC, maxC);

		string s = string.Empty;
		for(int i = 0; i < charCount; i++) {
			int r = Random.Range(0, alphabet.Length);
			s += alphabet[r];
		}
		return s;
	}

	//replaces one letter with a few others

	string mutateGene(string original) {
		string newGene = string.Empty; // designate the variable to place into	

		for (int i = 0, l = original.Length; i < l; i++) { // get size of the string and for each idx in string      
			char c = original[i]; // get it / from the top [i] = character at the indexed place
			switch(c) {
			case 'a':
				// character for response for player to jump to ledge/gap
				newGene += ("abf");
				break;

			case 'b':
				//character for pillar (two levels high). easy if the player has jumped sufficiently earlier
				newGene += ("h");
				break;

			case 'c':
				//character for wall (three blocks high) must jump
				newGene += ("g");
				break;

			case 'd':
				//character for when platform goes up and then down
				newGene += ("beca");
				break;

			case 'e':
				//character for movable platform
				newGene += (string.Empty);
				break;

			case 'f':
				//character to jump down a hole
				newGene += ("bhc");
				break;

			case 'g':
				newGene += ("bfd");
				break;

			default:
				newGene += c;
				break;
			}
		}
		// The gene grows on each mutation until capped here; a MaxLength of 0 empties it, leaving
		// only the goal and kill zone.
		if (newGene.Length > MaxLength) {
			newGene = newGene.Substring(0, MaxLength);
		}
		return newGene; // returns to mutated gene
	}

	/// <summary>
	/// Places each piece at the spawner, then steps the spawner past it. The step is 0.75 to 1.25
	/// collider widths at widthVariant 0.25, plus ±heightVariant in y. spawnObjects needs seven
	/// entries, each with a Collider2D in its children.
	/// </summary>
	void interpretGene(string s) {
		for (int i = 0, l = s.Length; i < l; i++) { // for each number put in the string
			char gene = s[i];

			switch (gene) {
			case 'a':
				//if there is no error, spawn ledge on new position and reposition

				//spawn level or kill
				if (Random.value < killProb) {
					g = Instantiate (spawnObjects[0], gameObject.transform.position, Quaternion.identity);
					newpos = gameObject.transform.position;
					newpos += new Vector3 ((g.GetComponentInChildren<Collider2D> ().bounds.size.x * (1 - (Random.Range (-widthVariant, widthVariant)))), Random.Range (-heightVariant, heightVariant), 0f);
					generatedLevel.Add (g);
					gameObject.transform.position = newpos;
				} else {
					g = Instantiate (spawnObjects[1], gameObject.transform.position, Quaternion.identity);
					newpos = gameObject.transform.position;
					newpos += new Vector3 ((g.GetComponentInChildren<Collider2D> ().bounds.size.x * (1 - (Random.Range (-widthVariant, widthVariant)))), Random.Range (-heightVariant, heightVariant), 0f);
					generatedLevel.Add (g);
					gameObject.transform.position = newpos;
				}

				break;
			
			case 'b':
				//spawn platform

				g = Instantiate(spawnObjects[1], gameObject.transform.position, Quaternion.identity);
				newpos = gameObject.transform.position;
				newpos += new Vector3((g.GetComponentInChildren<Collider2D>().bounds.size.x * (1 - (Random.Range(-widthVariant, widthVariant)))), Random.Range(-heightVariant, heightVariant), 0f);
				generatedLevel.Add(g);
				gameObject.transform.position = newpos;
				break;
			
			case 'c':
				//platform on top of platform
				g = Instantiate(spawnObjects[2], gameObject.transform.position, Quaternion.identity);
				newpos = gameObject.transform.position;
				// Raises the next piece by 2.66; 'd' raises by 5, while 'f' and 'h' drop by 5 and
				// 2.66.
				newpos += new Vector3((g.GetComponentInChildren<Collider2D>().bounds.size.x * (1 - (Random.Range(-widthVariant, widthVariant)))), 2.66f + Random.Range(-heightVariant, heightVariant), 0f);
				generatedLevel.Add(g);
				gameObject.transform.position = newpos;

				break;
			
			case 'd':
				//platform on 2 other platforms

				g = Instantiate (spawnObjects[3], gameObject.transform.position, Quaternion.identity);
				newpos = gameObject.transform.position;
				newpos += new Vector3 ((g.GetComponentInChildren<Collider2D> ().bounds.size.x * (1 - (Random.Range (-widthVariant, widthVariant)))), 5f + Random.Range (-heightVariant, heightVariant), 0f);
				generatedLevel.Add (g);
				gameObject.transform.position = newpos;

				break;
			
			case 'e':
				//moving platform

				g = Instantiate (spawnObjects[4], gameObject.transform.position, Quaternion.identity);
				newpos = gameObject.transform.position;
				newpos += new Vector3 ((g.GetComponentInChildren<Collider2D> ().bounds.size.x * (1 - (Random.Range (-widthVariant, widthVariant)))), Random.Range (-heightVariant, heightVariant), 0f);
				generatedLevel.Add (g);
				gameObject.transform.position = newpos;
				break;

			case 'f':
				//gap after step
				g = Instantiate(spawnObjects[5], gameObject.transform.position, Quaternion.identity);
				newpos = gameObject.transform.position;
				newpos += new Vector3((g.GetComponentInChildren<Collider2D>().bounds.size.x * (1 - (Random.Range(-widthVariant, widthVariant)))), Random.Range(-heightVariant, heightVariant) - 5f, 0f);
				generatedLevel.Add(g);
				gameObject.transform.position = newpos;
				break;
			
			case 'h':
				//platform two levels up
				g = Instantiate(spawnObjects[6], gameObject.transform.position, Quaternion.identity);
				newpos = gameObject.transform.position;
				newpos += new Vector3((g.GetComponentInChildren<Collider2D>().bounds.size.x * (1 - (Random.Range(-widthVariant, widthVariant)))), Random.Range(-heightVariant, heightVariant) - 2.66f, 0f);
				generatedLevel.Add(g);
				gameObject.transform.position = newpos;

				break;
			
			// Spawns nothing; only opens a gap of gap units.
			case 'g':
				//move the spawner
				newpos = gameObject.transform.position;
				newpos += new Vector3(gap, 0f, 0f);
				gameObject.transform.position = newpos;

				break;

			// Unknown letters spawn nothing and leave the spawner where it is.
			default:
				break;
			}
		}

		//instantiate goal
		GameObject e = Instantiate(endPoint, gameObject.transform.position, Quaternion.identity);
		generatedLevel.Add(e);
		// The collider is as wide as the level plus 50 and is centered on half the final x. A
		// final x of 40 gives width 90 spanning -25 to 65.
		kill = Instantiate(killZone, new Vector3(0, -10, 0), Quaternion.identity);
		kill.GetComponent<BoxCollider2D>().size = new Vector2(gameObject.transform.position.x + 50, 5);
		kill.GetComponent<BoxCollider2D>().offset = new Vector2(gameObject.transform.position.x/2, -15);
		kill.tag = "Fallen";
		generatedLevel.Add(kill);
	}

	void Update () {
		if (Input.GetKeyUp(KeyCode.R)) {
			regenerate();
		}
	}

	void Start() {
		interpretGene (environmentGene);
	}

	//deletes items
	void cleanup() {
		// kind of the opposite of interpretGene. iterates through, destroying each game object
		foreach(GameObject g in generatedLevel) {
			Destroy(g);
		}
		generatedLevel.Clear();
		//destroy fallen person
		Destroy(GameObject.FindGameObjectWithTag("Fallen"));
		//reset position
		gameObject.transform.position = resetPos;

	}
		
	public void regenerate() {
		// Mutate first, then cleanup puts the spawner back at resetPos before the rebuild.
		environmentGene = mutateGene (environmentGene);
		cleanup ();
		interpretGene (environmentGene);
		GoalCount = 0;
	}
}
