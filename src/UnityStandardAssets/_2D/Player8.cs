/*
 * Drives a platformer character from a learned table that maps what it senses nearby to a string
 * of moves. Each frame, Update samples four circles around the body and encodes the tagged
 * colliders into a condition string. It looks that string up in condtionList; an unseen condition
 * gets a new random move string appended at the same index in behaviorList. A repeating call every
 * 0.2 seconds steps through the current move string one character at a time, setting speed, crouch
 * or jump, and FixedUpdate hands these to the character. On death the lists, distance travelled
 * and condition indices go to the PlayerManager object, and the player is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityStandardAssets._2D
{
    [RequireComponent(typeof(PlatformerCharacter2D))]
    public class Player8 : MonoBehaviour
    {
        private PlatformerCharacter2D m_Character;
        private bool m_Jump;
        /// <summary>
        /// Move string currently being played; it starts as "d" so playerBehavior has a valid
        /// character to read even before Update has assigned a gene.
        /// </summary>
        private string PlayerBehaviorGene = "d";
        /// <summary>
        /// Parallel lists: entry i of condtionList is a sensed condition string and entry i of
        /// behaviorList is its move string, so both must grow together and be replaced together.
        /// </summary>
        private List<string> condtionList = new List<string>();
        private List<string> behaviorList = new List<string>();
        private string currentcondtion;
        /// <summary>
        /// Condition acted on most recently; when it changes, behaviorSequence is reset so the new
        /// move string starts from its first character.
        /// </summary>
        private string previous_condition;
        /// <summary>
        /// Counts the conditions that Update has appended since Start.
        /// </summary>
        private int conditionIndex;
        private bool player_death;
        /// <summary>
        /// Radius of each of the four sensing circles; Start sets it to 3.
        /// </summary>
        private float r;
        /// <summary>
        /// Characters used when generating move strings: 'w' jumps, 'd' moves right, 's' toggles
        /// crouch. playerBehavior also handles 'a' and 'q', but neither is ever generated here.
        /// </summary>
        private char[] alphabet = new char[3] {'w', 'd', 's'};
        private bool player_control;
        private int currentCondtion_index;
        public int minChar;
        public int maxChar;
        private float vel;
        private bool crouch;
        /// <summary>
        /// Index of the next character to play in PlayerBehaviorGene; it wraps to 0 at the end.
        /// </summary>
        private int behaviorSequence;
        private int deathWay;
        /// <summary>
        /// Holds the starting x position until death, when it is overwritten with the x distance
        /// covered since Start.
        /// </summary>
        private double distance;
        /// <summary>
        /// Indices of the current and previous condition in condtionList, captured each frame
        /// before any new condition is added, so either can be -1.
        /// </summary>
        private int current_death_index;
        private int previous_death_index;

        private void Awake()
        {
            behaviorSequence = 0;
            m_Character = GetComponent<PlatformerCharacter2D>();
        }


        private void Start()
        {
            r = 3f;
            conditionIndex = 0;
            // Calls playerBehavior at once and then every 0.2 seconds, so moves advance at a fixed
            // rate regardless of frame rate.
            InvokeRepeating("playerBehavior", 0, 0.2f);
            // Starting empty means the first non-empty condition sensed counts as a change and
            // resets the sequence.
            previous_condition = string.Empty;
            player_death = false;
            player_control = false;
            // Remembers the starting x so playerDeath can subtract it.
            distance = transform.position.x;
        }


        // Update is called once per frame
        private void Update()
        {
            // One code string per sensing circle: each collider tagged KillBox, RampUp,
            // MovingPlatform, Goal or Start adds k, R, M, g or s, and any other tag adds nothing.
            string left = string.Empty;
            string left_up = string.Empty;
            string right = string.Empty;
            string right_up = string.Empty;
            //check the circle coll around left bottom
            Collider2D[] hit = Physics2D.OverlapCircleAll(gameObject.transform.position + new Vector3(0, -2.4f, 0), r);
            for (int i = 0; i < hit.Length; i++)
            {
                if (hit[i].tag == "KillBox")
                {
                    left += "k";
                }
                else if (hit[i].tag == "RampUp")
                {
                    left += "R";
                }
                else if (hit[i].tag == "MovingPlatform")
                {
                    left += "M";
                }
                else if (hit[i].tag == "Goal")
                {
                    left += "g";
                }
                else if (hit[i].tag == "Start")
                {
                    left += "s";
                }
            }

            //check the circle coll around left mid
            hit = Physics2D.OverlapCircleAll(gameObject.transform.position + new Vector3(0, 1.5f, 0), r);
            for (int i = 0; i < hit.Length; i++)
            {
                if (hit[i].tag == "KillBox")
                {
                    left_up += "k";
                }
                else if (hit[i].tag == "RampUp")
                {
                    left_up += "R";
                }
                else if (hit[i].tag == "MovingPlatform")
                {
                    left_up += "M";
                }
                else if (hit[i].tag == "Goal")
                {
                    left_up += "g";
                }
                else if (hit[i].tag == "Start")
                {
                    left_up += "s";
                }
            }

            //check the circle coll around right bottom
            hit = Physics2D.OverlapCircleAll(gameObject.transform.position + new Vector3(6, -2.4f, 0), r);
            // The right-hand circles sit 6 units to the right in x, so the condition also encodes
            // terrain to that side.
            for (int i = 0; i < hit.Length; i++)
            {
                if (hit[i].tag == "KillBox")
                {
                    right += "k";
                }
                else if (hit[i].tag == "RampUp")
                {
                    right += "R";
                }
                else if (hit[i].tag == "MovingPlatform")
                {
                    right += "M";
                }
                else if (hit[i].tag == "Goal")
                {
                    right += "g";
                }
                else if (hit[i].tag == "Start")
                {
                    right += "s";
                }
            }



            //check the circle coll around right mid
            hit = Physics2D.OverlapCircleAll(gameObject.transform.position + new Vector3(6, 1.5f, 0), r);
            for (int i = 0; i < hit.Length; i++)
            {
                if (hit[i].tag == "KillBox")
                {
                    right_up += "k";
                }
                else if (hit[i].tag == "RampUp")
                {
                    right_up += "R";
                }
                else if (hit[i].tag == "MovingPlatform")
                {
                    right_up += "M";
                }
                else if (hit[i].tag == "Goal")
                {
                    right_up += "g";
                }
                else if (hit[i].tag == "Start")
                {
                    right_up += "s";
                }
            }

            // Codes within a circle follow the order OverlapCircleAll returns. Example: left
            // bottom hits a KillBox and the Start, right bottom hits the Goal, the others hit
            // nothing, giving "ks" + "" + "g" + "" = "ksg".
            currentcondtion = left + left_up + right + right_up;
            // Taken before the add branch below, so a condition seen for the first time yields -1
            // here; playerDeath reports both values.
            current_death_index = condtionList.IndexOf(currentcondtion);
            previous_death_index = condtionList.IndexOf(previous_condition);

            // Repeats the lookup-or-add logic only while player_control is true; Start sets it
            // false.
            if (player_control)
            {

                if (condtionList.Contains(currentcondtion))
                {
                    currentCondtion_index = condtionList.IndexOf(currentcondtion);
                    if (currentcondtion != previous_condition)
                    {
                        previous_condition = currentcondtion;
                        PlayerBehaviorGene = behaviorList[currentCondtion_index];
                        behaviorSequence = 0;
                    }
                    else
                    {
                        PlayerBehaviorGene = behaviorList[currentCondtion_index];
                    }
                }
                else
                {
                    condtionList.Add(currentcondtion);
                    behaviorList.Add(generateRadomBehavior());
                    conditionIndex++;
                }
            }

            // Known condition: play its stored move string, restarting from the first character
            // only when the condition differs from the last one, so consecutive frames with the
            // same condition do not restart the sequence.
            if (condtionList.Contains(currentcondtion))
            {
                currentCondtion_index = condtionList.IndexOf(currentcondtion);
                if (currentcondtion != previous_condition)
                {
                    previous_condition = currentcondtion;
                    PlayerBehaviorGene = behaviorList[currentCondtion_index];
                    behaviorSequence = 0;
                }
                else
                {
                    PlayerBehaviorGene = behaviorList[currentCondtion_index];
                }
            }
            else
            {
                // Unseen condition: append it with a random move string at the same index.
                // PlayerBehaviorGene stays unchanged this frame and switches on the next Update,
                // when the lookup finds the new entry as a change.
                condtionList.Add(currentcondtion);
                behaviorList.Add(generateRadomBehavior());
                conditionIndex++;
            }
        }

        private void FixedUpdate()
        {
            // vel and crouch persist until playerBehavior changes them; only the jump flag is
            // one-shot.
            m_Character.Move(vel, crouch, m_Jump);
            // Cleared after each physics step, so one 'w' step triggers at most one jump request.
            m_Jump = false;
        }

        private void playerBehavior()
        {

            if (!player_control)
            {
                // behaviorSequence must stay below the gene length; it is reset when the condition
                // changes and wrapped below.
                char behavior = PlayerBehaviorGene[behaviorSequence];

                switch (behavior)
                {
                    case 'a':
                        vel = -1;
                        break;
                    case 's':
                        // 's' flips crouch, so two 's' steps return the character to standing.
                        crouch = crouch == true ? false : true;
                        break;
                    case 'd':
                        vel = 1;
                        break;
                    case 'q':
                        break;
                    case 'w':
                        if (m_Jump == false)
                        {
                            m_Jump = true;
                        }
                        break;
                    default:
                        Debug.Log("WHAT ARE YOU DOING HERE?!");
                        break;
                }
                behaviorSequence++;
                // Wraps around: with the gene "wds" the steps go w, d, s, w, d, … one every 0.2
                // seconds.
                if (behaviorSequence == PlayerBehaviorGene.Length)
                {
                    behaviorSequence = 0;
                }
            }
        }

        public string generateRadomBehavior()
        {
            string output = string.Empty;
            // Integer Random.Range excludes its maximum, so strings are 4 to 9 characters long.
            int length = UnityEngine.Random.Range(4, 10);
            for (int i = 0; i < length; i++)
            {
                output += alphabet[UnityEngine.Random.Range(0, alphabet.Length)];

            }
            return output;
        }

        public string generateRadomBehaviorJumpMore()
        {
            string output = string.Empty;
            int length = UnityEngine.Random.Range(4, 10);
            for (int i = 0; i < length; i++)
            {
                // Half the time any of w, d or s is picked; otherwise index 1 or 2, which is d or
                // s. Overall, w has probability 1/6 and d and s 5/12 each.
                int temp = UnityEngine.Random.Range(0, 2);
                if (temp == 1)
                {
                    output += alphabet[UnityEngine.Random.Range(0, alphabet.Length)];
                }
                else
                {
                    output += alphabet[UnityEngine.Random.Range(1, 3)];
                }
            }
            return output;
        }

        public string randomOneChar(string s)
        {
            string temp = string.Empty;
            temp += alphabet[UnityEngine.Random.Range(0, alphabet.Length)];
            // The insert position runs from 0 to Length-1, so the new character never lands after
            // the last one; for an empty string the position is 0.
            s = s.Insert(UnityEngine.Random.Range(0, s.Length), temp);
            return s;
        }

        public void playerDeath(int way)
        {
            player_death = true;
            deathWay = way;
            // Current x minus start x; for example, a start at 2 and death at 14.5 gives 12.5.
            distance = transform.position.x - distance;
            // Each SendMessage finds the PlayerManager-tagged object again and calls the named
            // method on it, passing the lists, distance and both condition indices.
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player8B", behaviorList);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player8C", condtionList);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player8D", distance);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player8CD", current_death_index);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player8PD", previous_death_index);
            // Passes 7 to player_death on the object tagged CA.
            GameObject.FindGameObjectWithTag("CA").SendMessage("player_death", 7);
            // Runs last, after every message has been sent.
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Replaces behaviorList; use this together with PlayerC so both lists keep the same length
        /// and alignment, because Update indexes behaviorList by the position found in
        /// condtionList.
        /// </summary>
        public void PlayerB(List<string> B)
        {
            behaviorList = B;
        }

        public void PlayerC(List<string> C)
        {
            condtionList = C;
        }


    }
}
