/*
 * Drives a PlatformerCharacter2D without user input by playing short action strings chosen for
 * what the character senses around it. Each frame, Update probes four circles for tagged colliders
 * and joins their tag letters into a condition key. It then either adopts the action string paired
 * with that key in behaviorList, or stores the key with a new random string. Every 0.2 seconds
 * playerBehavior plays the next letter of the adopted string by setting the move, crouch and jump
 * values, which FixedUpdate hands to Move. On playerDeath the two lists, the x distance covered
 * and two condition indices go to the object tagged PlayerManager, CA is sent 4, and the player is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UnityStandardAssets._2D
{
    /// <summary>
    /// RequireComponent keeps a PlatformerCharacter2D on this GameObject, so Awake's GetComponent
    /// finds one for FixedUpdate to call Move on.
    /// </summary>
    [RequireComponent(typeof(PlatformerCharacter2D))]
    public class Player5 : MonoBehaviour
    {
        private PlatformerCharacter2D m_Character;
        /// <summary>
        /// Raised by playerBehavior on a 'w' and lowered by FixedUpdate right after Move, so one
        /// jump request reaches the character for a single physics step.
        /// </summary>
        private bool m_Jump;
        /// <summary>
        /// Action string being played; it starts as "d" so the first tick moves right before Update
        /// has adopted any string.
        /// </summary>
        private string PlayerBehaviorGene = "d";
        private string currentcondtion;
        /// <summary>
        /// Key of the last adopted condition; only a change of this key restarts playback at letter
        /// 0.
        /// </summary>
        private string previous_condition;
        private int conditionIndex = 0;
        private bool player_death;
        /// <summary>
        /// Entry i of this list pairs with entry i of behaviorList, so both lists grow together in
        /// Update.
        /// </summary>
        List<string> condtionList = new List<string>();
        List<string> behaviorList = new List<string>();
        /// <summary>
        /// Letters the random generators draw from; none of them can produce the 'a' or 'q' cases
        /// in playerBehavior.
        /// </summary>
        char[] alphabet = { 'w', 'd', 's' };
        private float r = 3;
        private bool player_control = false;
        private int currentCondtion_index;
        public int minChar = 0;
        public int maxChar = 0;
        /// <summary>
        /// Held between ticks: only 'd' (1) and 'a' (-1) change it, so a move keeps going while
        /// other letters play.
        /// </summary>
        private float vel;
        private bool crouch;
        private int behaviorSequence = 0;
        private int deathWay = 0;
        /// <summary>
        /// Holds the start x from Start, then playerDeath overwrites it with the x distance
        /// covered.
        /// </summary>
        private double distance;
        private int current_death_index;
        private int previous_death_index;

        private void Awake()
        {
            behaviorSequence = 0;
            m_Character = GetComponent<PlatformerCharacter2D>();
        }

        void Start()
        {
            r = 3;
            conditionIndex = 0;
            // playerBehavior runs at once and then every 0.2 s regardless of frame rate, so a
            // 9-letter string takes 1.8 s per pass.
            InvokeRepeating("playerBehavior", 0, 0.2f);
            previous_condition = string.Empty;
            player_death = false;
            player_control = false;


            distance = gameObject.transform.position.x;
        }



        void Update()
        {
            string left = string.Empty;
            string left_up = string.Empty;
            string right = string.Empty;
            string right_up = string.Empty;
            // Four probes of radius r (3) are used: below the body (y -2.4), above it (y +1.5),
            // and the same two heights 6 units ahead. For example, a kill box under the ahead-low
            // probe only yields "k" in right.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(gameObject.transform.position + new Vector3(0, -2.4F, 0), r);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].tag == "KillBox")
                {
                    left += "k";
                }
                else if (colliders[i].tag == "RampUp")
                {
                    left += "R";
                }
                else if (colliders[i].tag == "MovingPlatform")
                {
                    left += "M";
                }
                else if (colliders[i].tag == "Goal")
                {
                    left += "g";
                }
                else if (colliders[i].tag == "Start")
                {
                    left += "s";
                }
            }

            colliders = Physics2D.OverlapCircleAll(gameObject.transform.position + new Vector3(0, 1.5F, 0), r);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].tag == "KillBox")
                {
                    left_up += "k";
                }
                else if (colliders[i].tag == "RampUp")
                {
                    left_up += "R";
                }
                else if (colliders[i].tag == "MovingPlatform")
                {
                    left_up += "M";
                }
                else if (colliders[i].tag == "Goal")
                {
                    left_up += "g";
                }
                else if (colliders[i].tag == "Start")
                {
                    left_up += "s";
                }
            }

            colliders = Physics2D.OverlapCircleAll(gameObject.transform.position + new Vector3(6, -2.4F, 0), r);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].tag == "KillBox")
                {
                    right += "k";
                }
                else if (colliders[i].tag == "RampUp")
                {
                    right += "R";
                }
                else if (colliders[i].tag == "MovingPlatform")
                {
                    right += "M";
                }
                else if (colliders[i].tag == "Goal")
                {
                    right += "g";
                }
                else if (colliders[i].tag == "Start")
                {
                    right += "s";
                }
            }

            colliders = Physics2D.OverlapCircleAll(gameObject.transform.position + new Vector3(6, 1.5F, 0), r);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].tag == "KillBox")
                {
                    right_up += "k";
                }
                else if (colliders[i].tag == "RampUp")
                {
                    right_up += "R";
                }
                else if (colliders[i].tag == "MovingPlatform")
                {
                    right_up += "M";
                }
                else if (colliders[i].tag == "Goal")
                {
                    right_up += "g";
                }
                else if (colliders[i].tag == "Start")
                {
                    right_up += "s";
                }
            }


            // The probe parts are joined with no separator, in probe order. A RampUp below plus a
            // Goal ahead-low gives "Rg". Within a probe, letters follow the order the colliders
            // come back, so the key depends on that order too.
            currentcondtion = left + left_up + right + right_up;
            // Both indices are read before an unknown key is added below, so on the first frame of
            // a new surrounding current_death_index is -1.
            current_death_index = condtionList.IndexOf(currentcondtion);
            previous_death_index = condtionList.IndexOf(previous_condition);




            if (player_control == true)
            {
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
                    conditionIndex = conditionIndex + 1;
                }
            }

            // For a known key its paired string is adopted. Only a change of key resets
            // behaviorSequence; in unchanged surroundings playback carries on where it was.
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
                // For an unknown key, the key is stored with a random string, but the gene is not
                // switched this frame. If the same key comes up next frame, it is found, differs
                // from previous_condition, and is adopted from letter 0.
                condtionList.Add(currentcondtion);
                behaviorList.Add(generateRadomBehavior());
                conditionIndex = conditionIndex + 1;
            }
        }



        private void FixedUpdate()
        {
            // Pass all parameters to the character control script.
            m_Character.Move(vel, crouch, m_Jump);
            // Clearing after Move means a jump raised by one tick is sent on one physics step
            // only.
            m_Jump = false;
        }

        void playerBehavior()
        {
            if (player_control == false)
            {
                char phrase;
                // behaviorSequence stays inside the string because Update resets it to 0 whenever
                // it swaps in a different string.
                phrase = PlayerBehaviorGene[behaviorSequence];
                switch (phrase)
                {
                    //Move left
                    case 'a':
                        vel = -1;
                        break;


                    //Crouch
                    case 's':
                        // 's' toggles rather than sets crouch, so "dsds" crouches on letter 1 and
                        // stands on letter 3 of every pass.
                        if (crouch == false)
                        {
                            crouch = true;
                        }
                        else
                        {
                            crouch = false;
                        }
                        break;


                    //Move Right
                    case 'd':
                        vel = 1;
                        break;

                    //Do nothing
                    case 'q':
                        break;

                    //Jump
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

                // Wraps after the last letter; a 4-letter string plays indices 0,1,2,3,0 and so
                // on.
                behaviorSequence += 1;
                if (behaviorSequence == PlayerBehaviorGene.Length)
                {
                    behaviorSequence = 0;
                }
            }
        }


        /// <summary>
        /// Integer Random.Range excludes its upper bound, so strings are 4 to 9 letters, each drawn
        /// evenly from alphabet.
        /// </summary>
        public string generateRadomBehavior()
        {
            string s = string.Empty;
            int count = Random.Range(4, 10);
            for (int i = 0; i < count; ++i)
            {
                s += alphabet[Random.Range(0, alphabet.Length)];
            }
            return s;
        }

        /// <summary>
        /// Half the time a letter comes from the whole alphabet, otherwise from indices 1..2 only
        /// ('d' or 's'). That gives 'w' a 1/6 chance and 'd' and 's' 5/12 each.
        /// </summary>
        public string generateRadomBehaviorJumpMore()
        {
            string s = string.Empty;
            int count = Random.Range(4, 10);
            for(int i = 0; i < count; i++)
            {
                int temp = Random.Range(0, 2);
                if (temp == 1)
                {
                    s += alphabet[Random.Range(0, alphabet.Length)];
                }
                else
                {
                    s += alphabet[Random.Range(1, 3)];
                }
            }
            return s;
        }

        /// <summary>
        /// The insert position runs 0 to Length-1, so in a non-empty string the new letter lands
        /// before the last one: "dd" can become "wdd" or "dwd".
        /// </summary>
        public string randomOneChar(string s)
        {
            string temp = string.Empty;
            temp += alphabet[Random.Range(0, alphabet.Length)];
            s = s.Insert(Random.Range(0, s.Length), temp);
            return s;

        }

        public void playerDeath(int way)
        {
            player_death = true;
            deathWay = way;
            // Start x subtracted from death x gives the signed x travelled: start 2, death at 30
            // gives 28.
            distance = gameObject.transform.position.x - distance;
            // Each SendMessage finds the PlayerManager object by tag and calls the named method,
            // here the Player5 set, with one value.
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player5B", behaviorList);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player5C", condtionList);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player5D", distance);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player5CD", current_death_index);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player5PD", previous_death_index);
            // CA receives player_death with the value 4. Destroy takes effect after the current
            // frame's updates.
            GameObject.FindGameObjectWithTag("CA").SendMessage("player_death", 4);
            Destroy(gameObject);

        }

        /// <summary>
        /// Stores the given list reference itself, so keys Update adds afterwards go into that same
        /// list. behaviorList[i] is read for condtionList[i], so this list pairs by position with
        /// the one given to PlayerC.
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
