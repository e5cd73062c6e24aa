/*
 * Moves a platformer character on its own by turning nearby tagged colliders into a situation key
 * and replaying the action string stored for that key. Update builds the key from four circle
 * probes each frame, then selects the stored string or records the key with a random one.
 * playerBehavior, repeated every 0.2 s, turns one letter at a time into move, crouch and jump
 * fields that FixedUpdate hands to PlatformerCharacter2D. The logic matches Player2 and Player4,
 * except that playerDeath reports to PlayerManager with Player3-prefixed messages and sends 2 to
 * the object tagged CA before destroying itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets._2D
{
    /// <summary>
    /// Ensures a PlatformerCharacter2D sits on the same object, since Awake fetches it and
    /// FixedUpdate calls Move on it.
    /// </summary>
    [RequireComponent(typeof (PlatformerCharacter2D))]
	public class Player3 : MonoBehaviour
	{
		private PlatformerCharacter2D m_Character;
	    /// <summary>
	    /// Set by a 'w' letter and cleared by FixedUpdate once it has been passed to Move.
	    /// </summary>
	    private bool m_Jump;
        /// <summary>
        /// Current action string, one letter per tick. It starts as "d" until a known key is found.
        /// </summary>
        private String PlayerBehaviorGene = "d";
        private string currentcondtion;
        private string previous_condition;
        private int conditionIndex;
        private bool player_death;
        private float r;
        /// <summary>
        /// Index i of behaviorList holds the string for key i of condtionList. Replacing one list
        /// without the other breaks that pairing, and a shorter behaviorList makes the lookup in
        /// Update throw.
        /// </summary>
        private List<string> condtionList = new List<string>();
        private List<string> behaviorList = new List<string>();
        /// <summary>
        /// Gates playerBehavior. It is false from Start on and no code in this class changes it.
        /// </summary>
        private bool player_control;
        private int currentCondtion_index;
        public int minChar;
        public int maxChar;
        private float vel;
        private char[] alphabet= new char[]{'w','d','s'};
        private bool crouch;
        /// <summary>
        /// Next letter position in PlayerBehaviorGene. It wraps at the string's length and is set
        /// to 0 when the key changes.
        /// </summary>
        private int behaviorSequence;
        private int deathWay;
        /// <summary>
        /// Start x until playerDeath replaces it with the x distance covered.
        /// </summary>
        private double distance;
        /// <summary>
        /// IndexOf results from the last Update, -1 for a key not in condtionList.
        /// </summary>
        private int current_death_index;
        private int previous_death_index;
        void Awake()
		{
            behaviorSequence = 0;
            // Setting up references.
            m_Character = GetComponent<PlatformerCharacter2D>();
		}


        void Start() {

	        r = 3;
	        conditionIndex = 0;
           
            // Plays one letter every 0.2 s from the first frame, independent of the frame rate.
            InvokeRepeating("playerBehavior", 0f, .2f);
            // The empty key is the one most likely seen first. Because it matches this initial
            // value, it does not trigger a position reset.
            previous_condition  = string.Empty;
            player_death = false;
            player_control = false;
             distance = this.transform.position.x;
        }
		

        void Update()
		{
            string left = string.Empty;
            string left_up = string.Empty;
            string right = string.Empty;
            string right_up = string.Empty;
            // Probe circles of radius 3 at offsets (0, -2.4), (0, 1.5), (6, -2.4) and (6, 1.5).
            // Each pair at one x overlaps vertically, so one collider can add a letter to two
            // strings.
            Collider2D[] hitinfo = Physics2D.OverlapCircleAll(this.gameObject.transform.position + new Vector3(0,-2.4f,0), r);
            for (int i = 0; i < hitinfo.Length; i++) {

                // Letters by tag: KillBox k, RampUp R, MovingPlatform M, Goal g, Start s.
                // Colliders with any other tag contribute nothing, and duplicates repeat the
                // letter.
                if (hitinfo[i].tag == "KillBox") {
                    left = left + "k";
                }
                else if(hitinfo[i].tag == "RampUp") {
                    left = left + "R";
                }
                else if (hitinfo[i].tag == "MovingPlatform")
                {
                    left = left + "M";
                }
                else if (hitinfo[i].tag == "Goal")
                {
                    left = left + "g";
                }
                else if (hitinfo[i].tag == "Start")
                {
                    left = left + "s";
                }
            }
            hitinfo = Physics2D.OverlapCircleAll(this.gameObject.transform.position + new Vector3(0, 1.5f, 0), r);
            for (int i = 0; i < hitinfo.Length; i++)
            {

                if (hitinfo[i].tag == "KillBox")
                {
                    left_up = left_up + "k";
                }
                else if (hitinfo[i].tag == "RampUp")
                {
                    left_up = left_up + "R";
                }
                else if (hitinfo[i].tag == "MovingPlatform")
                {
                    left_up = left_up + "M";
                }
                else if (hitinfo[i].tag == "Goal")
                {
                    left_up = left_up + "g";
                }
                else if(hitinfo[i].tag == "Start")
                {
                    left_up = left_up + "s";
                }
            }

            hitinfo = Physics2D.OverlapCircleAll(this.gameObject.transform.position + new Vector3(6f, -2.4f, 0), r);
            for (int i = 0; i < hitinfo.Length; i++)
            {

                if (hitinfo[i].tag == "KillBox")
                {
                    right = right + "k";
                }
                else if (hitinfo[i].tag == "RampUp")
                {
                    right = right + "R";
                }
                else if (hitinfo[i].tag == "MovingPlatform")
                {
                    right = right + "M";
                }
                else if (hitinfo[i].tag == "Goal")
                {
                    right = right + "g";
                }
                else if (hitinfo[i].tag == "Start")
                {
                    right = right + "s";
                }
            }
            hitinfo = Physics2D.OverlapCircleAll(this.gameObject.transform.position + new Vector3(6f, 1.5f, 0), r);
            for (int i = 0; i < hitinfo.Length; i++)
            {

                if (hitinfo[i].tag == "KillBox")
                {
                    right_up = right_up + "k";
                }
                else if (hitinfo[i].tag == "RampUp")
                {
                    right_up = right_up + "R";
                }
                else if (hitinfo[i].tag == "MovingPlatform")
                {
                    right_up = right_up + "M";
                }
                else if (hitinfo[i].tag == "Goal")
                {
                    right_up = right_up + "g";
                }
                else if (hitinfo[i].tag == "Start")
                {
                    right_up = right_up + "s";
                }
            }


            // The four strings are joined without separators, so "k" results whether the KillBox
            // is in the lower or the upper circle at the character's x. No tagged collider at all
            // gives the empty key.
            currentcondtion = left+left_up+right+right_up;
            // Computed before an unseen key is added, so a first-seen key gives -1 here.
            current_death_index = condtionList.IndexOf(currentcondtion);
            previous_death_index = condtionList.IndexOf(previous_condition);
            // When player_control is true, this repeats the lookup done below; a key added here is
            // then found by that lookup in the same frame.
            if (player_control) { 
                 if (condtionList.Contains(currentcondtion))
                {
                   int index = condtionList.IndexOf(currentcondtion);
                   if (currentcondtion != previous_condition)
                   {
                    previous_condition = currentcondtion;
                    PlayerBehaviorGene = behaviorList[index];
                      behaviorSequence = 0;
                   }
                  else
                  {
                    PlayerBehaviorGene = behaviorList[index];
                  }
                    
                }
                else
                {
                    condtionList.Add(currentcondtion);
                    behaviorList.Add(generateRadomBehavior());
                    conditionIndex++;
                }

            }
        
                
            // Runs every frame: a stored key picks its string from the matching index of
            // behaviorList.
            if (condtionList.Contains(currentcondtion))
            {
                int index = condtionList.IndexOf(currentcondtion);
                if (currentcondtion != previous_condition)
                {
                    previous_condition = currentcondtion;
                    PlayerBehaviorGene = behaviorList[index];
                    // Start the newly selected string at its first letter so playerBehavior never
                    // reads beyond a shorter string's end.
                    behaviorSequence = 0;
                }
                else
                {
                    // Unchanged key: the string continues from its current position.
                    PlayerBehaviorGene = behaviorList[index];
                }

            }
            else
            {
                condtionList.Add(currentcondtion);
                // A new key gets a random string. The active string switches only on a later frame
                // that yields this key again.
                behaviorList.Add(generateRadomBehavior());
                conditionIndex++;
            }

        }


        void FixedUpdate()
        {

            // Pass all parameters to the character control script.
            m_Character.Move(vel, crouch, m_Jump);
            // One Move call per request: clearing here stops a single 'w' from jumping on every
            // physics step.
            m_Jump = false;
        }
        void playerBehavior() {
            // vel holds its last value, so one 'd' keeps the character moving right until an 'a'
            // comes, and 'q' changes nothing. Only w, d and s come from this class's generators.
            if (!player_control) {
                char check = PlayerBehaviorGene[behaviorSequence];
                switch (check)
                {
                    case 'a':
                        vel = -1;
                        break;
                    case 's':
                       
                        // Toggle: crouch stays on from one 's' to the next, three ticks in "sdds".
                        if (!crouch) { crouch = true;

                        } else { crouch = false; }

                        break;

                    case 'd':
                        vel = 1;
                        break;
                    case 'q':
                        break;
                    case 'w':
                        if (!m_Jump)
                        {
                            m_Jump = true;

                        }
                        break;
                    default:
                        // Unknown letters are logged and skipped without stopping the sequence.
                        Debug.Log("WHAT ARE YOU DOING HERE?!");
                        break;
                }
                behaviorSequence++;
                // A 4-letter string plays 0, 1, 2, 3 and then restarts, once every 0.8 s.
                if (behaviorSequence == PlayerBehaviorGene.Length) { behaviorSequence = 0; }
            }
        }
        public String generateRadomBehavior()
        {
            String behavior = string.Empty;
            // Length 4 to 9 because the upper bound of integer Random.Range is excluded; each
            // letter is w, d or s with equal odds.
            int behaviorLength = UnityEngine.Random.Range(4, 10);
           
            for (int d = 0; d <behaviorLength; d++)
            {
                behavior += alphabet[UnityEngine.Random.Range(0, alphabet.Length)];
            }

            return behavior;
        }
        public String generateRadomBehaviorJumpMore()
        {
            String behavior = string.Empty;
            int behaviorLength = UnityEngine.Random.Range(4, 10);

            for (int d = 0; d < behaviorLength; d++)
            {
                // A coin picks between all three letters and d or s only, giving w 1/6 and d and s
                // 5/12 each.
                int coin = UnityEngine.Random.Range(0, 2);
                if (coin == 1)
                {
                    behavior += alphabet[UnityEngine.Random.Range(0, alphabet.Length)];
                }
                else {
                    behavior += alphabet[UnityEngine.Random.Range(1, 3)];
                }
            }

            return behavior;
        }
        public string randomOneChar(String s)
        {
            String behavior = string.Empty;

            behavior += alphabet[UnityEngine.Random.Range(0, alphabet.Length)];
            // The index is between 0 and s.Length - 1, so the letter lands before an existing one.
            // "ds" can give "wds" or "dws", never "dsw".
            s = s.Insert(UnityEngine.Random.Range(0, s.Length), behavior);
            return s;
        }
        public void playerDeath( int way)
        {
            
            player_death = true;
            deathWay = way;
            // Start x to displacement: from x = 1 to x = 9.5 gives 8.5, and it is negative when
            // the character ends left of where it began.
            distance = this.transform.position.x - distance;
            // Reports go to the object tagged PlayerManager through SendMessage under
            // Player3-prefixed receiver names.
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player3B", behaviorList);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player3C", condtionList);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player3D", distance);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player3CD", current_death_index);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player3PD", previous_death_index);
            // This class passes 2 to the CA object's player_death.
            GameObject.FindGameObjectWithTag("CA").SendMessage("player_death", 2);
            // Removing the object ends every per-frame call and the repeating playerBehavior call
            // for it.
            Destroy(this.gameObject);
        }
        public void PlayerB(List<string> B) {
            // Swaps in a new action table that must pair index by index with the list passed to
            // PlayerC.
            behaviorList = B;
        }
        public void PlayerC(List<string> C)
        {
            condtionList = C;
        }

    }
}
