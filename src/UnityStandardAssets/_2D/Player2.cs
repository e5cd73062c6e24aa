/*
 * Drives a platformer character without input by matching its surroundings against a table of
 * situation keys and replaying an action string stored for each key. Every frame Update probes
 * four circles around the character and turns the tagged colliders it finds into a letter key. It
 * then either selects the action string stored for that key or stores the key with a new random
 * string. A timer calls playerBehavior every 0.2 s to turn the next letter into the movement,
 * crouch and jump fields, which FixedUpdate passes to PlatformerCharacter2D. playerDeath reports
 * the tables, the x distance covered and the key indices to the PlayerManager object and destroys
 * this object, while PlayerB and PlayerC replace the tables from outside.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets._2D
{
    /// <summary>
    /// RequireComponent makes Unity add a PlatformerCharacter2D alongside this script, so the
    /// GetComponent call in Awake finds one and FixedUpdate can call Move on it.
    /// </summary>
    [RequireComponent(typeof (PlatformerCharacter2D))]
	public class Player2 : MonoBehaviour
	{
		private PlatformerCharacter2D m_Character;
	    /// <summary>
	    /// Jump request. A 'w' letter sets it and FixedUpdate clears it after one Move call, so
	    /// each request reaches the character in a single physics step.
	    /// </summary>
	    private bool m_Jump;
        /// <summary>
        /// Action string being replayed, one letter per 0.2 s tick. It stays "d" until Update first
        /// finds a known key.
        /// </summary>
        private String PlayerBehaviorGene = "d";
        private string currentcondtion;
        private string previous_condition;
        private int conditionIndex;
        private bool player_death;
        private float r;
        /// <summary>
        /// condtionList and behaviorList are parallel: entry i of behaviorList is the action string
        /// for key i of condtionList. Update reads behaviorList at the index found in condtionList,
        /// so both lists must keep the same length and order.
        /// </summary>
        private List<string> condtionList = new List<string>();
        private List<string> behaviorList = new List<string>();
        /// <summary>
        /// While this is false, playerBehavior plays the action strings. Start sets it false and
        /// nothing in this class sets it true.
        /// </summary>
        private bool player_control;
        private int currentCondtion_index;
        public int minChar;
        public int maxChar;
        private float vel;
        private char[] alphabet= new char[]{'w','d','s'};
        private bool crouch;
        /// <summary>
        /// Position of the next letter to play in PlayerBehaviorGene. The wrap in playerBehavior
        /// keeps it below the string's length, and Update resets it to 0 when it switches to
        /// another key's string.
        /// </summary>
        private int behaviorSequence;
        private int deathWay;
        private double distance;
        /// <summary>
        /// Indices of the current and previous keys in condtionList at the last Update, or -1 when
        /// a key is absent. playerDeath reports both.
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
           
            // Steps through the action string every 0.2 s from the first frame, so the pace of the
            // actions does not depend on the frame rate.
            InvokeRepeating("playerBehavior", 0f, .2f);
            // Starting from the empty key means an empty first key counts as unchanged, so the
            // sequence position is not reset for it.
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
            // Four circles of radius r. Two sit at the character's x, 2.4 below and 1.5 above its
            // position. The other two sit 6 units further along +x at the same heights. The lower
            // and upper circles are 3.9 apart, less than the diameter of 6, so they overlap and a
            // collider in the overlap adds a letter to both strings.
            Collider2D[] hitinfo = Physics2D.OverlapCircleAll(this.gameObject.transform.position + new Vector3(0,-2.4f,0), r);
            for (int i = 0; i < hitinfo.Length; i++) {

                // Each hit adds one letter by tag (KillBox k, RampUp R, MovingPlatform M, Goal g,
                // Start s), in the order OverlapCircleAll returns the colliders. Other tags add
                // nothing, and two hits with the same tag add the letter twice.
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

            
            // The key joins the four strings with no separator, so it keeps the letters but not
            // which circle saw them. A lone KillBox below at the character's x gives "k", and so
            // does one above it. An area with none of the five tags gives the empty key.
            currentcondtion = left+left_up+right+right_up;
            // Both lookups run before an unseen key is appended below, so current_death_index is
            // -1 in a frame whose key is new.
            current_death_index = condtionList.IndexOf(currentcondtion);
            previous_death_index = condtionList.IndexOf(previous_condition);
            // With player_control true, this block does the same lookup and append as the block
            // after it. A key it appends is found by that second block in the same frame.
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
        
                
            // Main lookup, run on every frame: a known key selects the string at the same index of
            // behaviorList.
            if (condtionList.Contains(currentcondtion))
            {
                int index = condtionList.IndexOf(currentcondtion);
                if (currentcondtion != previous_condition)
                {
                    previous_condition = currentcondtion;
                    PlayerBehaviorGene = behaviorList[index];
                    // A changed key restarts from the first letter. Keeping the old position could
                    // index past the end of a shorter string in playerBehavior.
                    behaviorSequence = 0;
                }
                else
                {
                    // Same key as last frame, so the position is kept and the string keeps
                    // running.
                    PlayerBehaviorGene = behaviorList[index];
                }

            }
            else
            {
                condtionList.Add(currentcondtion);
                // An unseen key is stored with a random string. PlayerBehaviorGene keeps its value
                // this frame and switches on the next frame that produces the same key.
                behaviorList.Add(generateRadomBehavior());
                conditionIndex++;
            }

        }


        void FixedUpdate()
        {

            // Pass all parameters to the character control script.
            m_Character.Move(vel, crouch, m_Jump);
            // Clear the request after one Move call so a single 'w' gives one jump input instead
            // of one on every physics step.
            m_Jump = false;
        }
        void playerBehavior() {
            // vel is never reset between ticks, so after a 'd' the character keeps moving right
            // until an 'a' arrives, and a 'q' leaves every field as it was. The generators here
            // emit only w, d and s, so 'a' and 'q' can come only from strings handed in through
            // PlayerB.
            if (!player_control) {
                char check = PlayerBehaviorGene[behaviorSequence];
                switch (check)
                {
                    case 'a':
                        vel = -1;
                        break;
                    case 's':
                       
                        // 's' flips crouch, so crouch is held from one 's' to the next. In "sdds"
                        // it is on for three ticks (0.6 s).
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
                        // A letter outside a, s, d, q and w is logged, and the position still
                        // advances.
                        Debug.Log("WHAT ARE YOU DOING HERE?!");
                        break;
                }
                behaviorSequence++;
                // Wrap to the start: "wds" plays positions 0, 1, 2, 0, … and repeats every 0.6 s.
                if (behaviorSequence == PlayerBehaviorGene.Length) { behaviorSequence = 0; }
            }
        }
        public String generateRadomBehavior()
        {
            String behavior = string.Empty;
            // Integer Random.Range excludes its upper bound, so the string has 4 to 9 letters,
            // each drawn evenly from w, d and s.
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
                // Half the letters come from all three and half from indices 1 to 2 (d or s), so w
                // has probability 1/6 and d and s have 5/12 each.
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
            // The insertion index runs from 0 to s.Length - 1, so the letter is never placed after
            // the last one. "dd" can become "wdd" or "dwd" but not "ddw".
            s = s.Insert(UnityEngine.Random.Range(0, s.Length), behavior);
            return s;
        }
        public void playerDeath( int way)
        {
            
            player_death = true;
            deathWay = way;
            // Turns the start x from Start into the distance covered along x. Starting at x = 2
            // and dying at x = 14.5 gives 12.5, and the value is negative if the character ends
            // left of its start.
            distance = this.transform.position.x - distance;
            // Each report is a SendMessage to the object tagged PlayerManager, naming a receiver
            // with the Player2 prefix. The indices come from the last Update.
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player2B", behaviorList);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player2C", condtionList);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player2D", distance);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player2CD", current_death_index);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player2PD", previous_death_index);
            // Passes 1 as the player_death argument to the object tagged CA; Player3 and Player4
            // pass 2 and 3.
            GameObject.FindGameObjectWithTag("CA").SendMessage("player_death", 1);
            // Destroying the object stops Update, FixedUpdate and the repeating playerBehavior
            // call for this instance.
            Destroy(this.gameObject);
        }
        public void PlayerB(List<string> B) {
            // Replaces the action table. New keys' strings are then appended to this list, which
            // must line up index by index with the list given to PlayerC.
            behaviorList = B;
        }
        public void PlayerC(List<string> C)
        {
            condtionList = C;
        }

    }
}
