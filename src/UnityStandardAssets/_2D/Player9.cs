/*
 * Steers a platformer character by matching what it senses around it against a learned table of
 * move strings. Every frame, Update checks four circles near the body and turns the tagged
 * colliders into a condition string, then looks it up in condtionList. A new condition gets a
 * random move string appended to behaviorList at the same index. Every 0.2 seconds playerBehavior
 * plays the next character of the active string, setting speed, crouch or jump, which FixedUpdate
 * passes to the character. At death the tables, distance covered and condition indices are sent to
 * the PlayerManager object before the player is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityStandardAssets._2D
{
    [RequireComponent(typeof(PlatformerCharacter2D))]
    public class Player9 : MonoBehaviour
    {
        private PlatformerCharacter2D m_Character;
        private bool m_Jump;
        /// <summary>
        /// Active move string; it starts as "d" so playerBehavior can read a character before
        /// Update assigns one.
        /// </summary>
        private string PlayerBehaviorGene = "d";
        /// <summary>
        /// Kept aligned with behaviorList: the condition at index i is played with the move string
        /// at index i.
        /// </summary>
        private List<string> condtionList = new List<string>();
        private List<string> behaviorList = new List<string>();
        private string currentcondtion;
        /// <summary>
        /// Last condition acted on; a different condition resets behaviorSequence to 0.
        /// </summary>
        private string previous_condition;
        /// <summary>
        /// Number of conditions Update has appended since Start.
        /// </summary>
        private int conditionIndex;
        private bool player_death;
        /// <summary>
        /// Sensing-circle radius, set to 3 in Start.
        /// </summary>
        private float r;
        /// <summary>
        /// Generated strings use only 'w' (jump), 'd' (right) and 's' (toggle crouch); 'a' and 'q'
        /// are never produced here.
        /// </summary>
        private char[] alphabet = new char[3] {'w', 'd', 's'};
        private bool player_control;
        private int currentCondtion_index;
        public int minChar;
        public int maxChar;
        private float vel;
        private bool crouch;
        /// <summary>
        /// Next character to play in PlayerBehaviorGene, wrapping to 0.
        /// </summary>
        private int behaviorSequence;
        private int deathWay;
        /// <summary>
        /// Starting x until death, then replaced by the x distance travelled.
        /// </summary>
        private double distance;
        /// <summary>
        /// Positions of the current and previous condition in condtionList, read before this frame
        /// adds anything, so -1 is possible.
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
            // Schedules playerBehavior immediately and then every 0.2 seconds, independent of
            // frame rate.
            InvokeRepeating("playerBehavior", 0, 0.2f);
            // Empty, so the first non-empty condition counts as a change.
            previous_condition = string.Empty;
            player_death = false;
            player_control = false;
            // Start x, which playerDeath subtracts.
            distance = transform.position.x;
        }


        // Update is called once per frame
        private void Update()
        {
            // Per-circle codes: KillBox adds k, RampUp R, MovingPlatform M, Goal g, Start s; other
            // tags add nothing.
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
            // These circles are offset 6 units right in x from the left pair.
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

            // For example, "k" from left bottom, nothing from left mid, "R" from right bottom and
            // "M" from right mid give "kRM"; codes inside one circle follow the order
            // OverlapCircleAll returns.
            currentcondtion = left + left_up + right + right_up;
            // Looked up before the add branch, so a first-time condition gives -1; playerDeath
            // sends both indices.
            current_death_index = condtionList.IndexOf(currentcondtion);
            previous_death_index = condtionList.IndexOf(previous_condition);

            // Same lookup-or-add logic, executed only while player_control is true; Start sets it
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

            // Known condition: take its move string, resetting the sequence only when the
            // condition differs from the previous one so repeated frames don't restart it.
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
                // New condition: append it with a random string at the matching index; the gene
                // switches on the next frame, when the lookup sees it as a change.
                condtionList.Add(currentcondtion);
                behaviorList.Add(generateRadomBehavior());
                conditionIndex++;
            }
        }

        private void FixedUpdate()
        {
            // vel and crouch stay as last set by playerBehavior; only the jump flag is cleared
            // after use.
            m_Character.Move(vel, crouch, m_Jump);
            // Each 'w' step therefore requests at most one jump.
            m_Jump = false;
        }

        private void playerBehavior()
        {

            if (!player_control)
            {
                // Valid only while behaviorSequence is below the gene length, kept by the reset on
                // condition change and the wrap below.
                char behavior = PlayerBehaviorGene[behaviorSequence];

                switch (behavior)
                {
                    case 'a':
                        vel = -1;
                        break;
                    case 's':
                        // Toggles, so 's' twice returns to standing.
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
                // Wrap example: the gene "ssd" plays s, s, d, s, s, d, …
                if (behaviorSequence == PlayerBehaviorGene.Length)
                {
                    behaviorSequence = 0;
                }
            }
        }

        public string generateRadomBehavior()
        {
            string output = string.Empty;
            // Integer Random.Range excludes the maximum, giving a length of 4 to 9.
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
                // With probability 1/2 any of w, d or s, otherwise d or s only, so w appears with
                // probability 1/6 and d and s 5/12 each.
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
            // Position 0 to Length-1: the character is never appended at the end; an empty input
            // gets it at 0.
            s = s.Insert(UnityEngine.Random.Range(0, s.Length), temp);
            return s;
        }


        public void playerDeath(int way)
        {
            player_death = true;
            deathWay = way;
            // Travelled x distance; for example, a start at -3 and death at 9 gives 12.
            distance = transform.position.x - distance;
            // Each call finds the PlayerManager-tagged object anew and invokes the named method on
            // it with the value.
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player9B", behaviorList);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player9C", condtionList);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player9D", distance);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player9CD", current_death_index);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player9PD", previous_death_index);
            // Sends 8 to player_death on the CA-tagged object.
            GameObject.FindGameObjectWithTag("CA").SendMessage("player_death",8);
            // Done last, after all messages are sent.
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Swaps in a behavior table; pair it with PlayerC so the two lists stay the same length
        /// and index-aligned.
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
