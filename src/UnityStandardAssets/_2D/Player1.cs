/*
 * Drives a PlatformerCharacter2D without input. Every frame, Update notes the tags found by four
 * probe circles near the character and joins them into a condition string. It looks that string up
 * in condtionList; the matching entry in behaviorList becomes the current gene, and an unseen
 * condition gets a fresh random gene. playerBehavior runs every 0.2 s and turns one gene letter at
 * a time into vel, crouch and m_Jump, which FixedUpdate passes to Move. playerDeath sends both
 * lists, the x distance covered and two list indices to the PlayerManager object, reports death 9
 * to the CA object, and destroys this player.
 */
using UnityEngine;

namespace UnityStandardAssets._2D
{
    [RequireComponent(typeof (PlatformerCharacter2D))]
    public class Player1 : MonoBehaviour
    {
        private PlatformerCharacter2D m_Character;
        private bool m_Jump;

				/// <summary>
				/// Current gene; it starts as "d", so the player walks right until its first
				/// condition has been stored and matched.
				/// </summary>
				string PlayerBehaviorGene = "d";

        /// <summary>
        /// previous_condition starts empty (set in Start); the gene position is reset only when the
        /// condition differs from it.
        /// </summary>
        string currentcondtion, previous_condition;

       

        private int conditionIndex;

        /// <summary>
        /// Parallel lists: the gene at an index in behaviorList belongs to the condition at the
        /// same index in condtionList, and Update always adds to both together.
        /// </summary>
        System.Collections.Generic.List<string> condtionList = new System.Collections.Generic.List<string>();
        System.Collections.Generic.List<string> behaviorList = new System.Collections.Generic.List<string>();

        bool player_death;


        float r;

        bool player_control;
        int currentCondtion_index;
        public int minChar;
        public int maxChar;

        /// <summary>
        /// Letters that the gene generators draw from; 'a' and 'q', which playerBehavior also
        /// handles, are never generated.
        /// </summary>
        char[] alphabet = { 'w', 'd', 's' };

        float vel;
        bool crouch;
       

        int behaviorSequence;

        int deathWay;
        /// <summary>
        /// Holds the starting x from Start until playerDeath turns it into the x travelled.
        /// </summary>
        double distance;
        int current_death_index;
        int previous_death_index;
        
        
        

        private void Awake()
        {
            
            behaviorSequence = 0;
            m_Character = GetComponent<PlatformerCharacter2D>();

        }

        void Start()
        {
            r = 3;
            conditionIndex = 0;
            
            // Steps the gene five times a second, independent of frame rate, starting at once.
            InvokeRepeating("playerBehavior", 0.0f, 0.2f);
            previous_condition = string.Empty;
            player_death = false;
            player_control = false;
            distance = transform.position.x;
        }


        void Update()
        { 
            string left = string.Empty;
            string left_up = string.Empty;
            string right = string.Empty;
            string right_up = string.Empty;
            // The four probes are circles of radius r = 3 at offsets (0,-2.4), (0,1.5), (6,-2.4)
            // and (6,1.5) from the player; this one is the lower probe at the player's own x.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(gameObject.transform.position + new Vector3(0.0f, -2.4f, 0.0f), r);
            for (int i = 0; i < colliders.Length; i++)
            {

                // Each overlapping collider adds one letter: KillBox k, RampUp R, MovingPlatform
                // M, Goal g, Start s. Any other tag adds nothing, so a probe that touches only
                // other tags yields an empty string.
                if (colliders[i].tag == "KillBox")
                {
                    left += "k";
                }
                else
                {
                    if (colliders[i].tag == "RampUp")
                    {
                        left += "R";
                    }
                    else
                    {
                        if (colliders[i].tag == "MovingPlatform")
                        {
                            left += "M";
                        }
                        else
                        {
                            if (colliders[i].tag == "Goal")
                            {
                                left += "g";
                            }
                            else
                            {
                                if (colliders[i].tag == "Start")
                                {
                                    left += "s";
                                }
                            }

                        }
                    }
                }
            }
            // Upper probe at the player's own x.
            colliders = Physics2D.OverlapCircleAll(gameObject.transform.position + new Vector3(0.0f, 1.5f, 0.0f), r);
            for (int i = 0; i < colliders.Length; i++)
            {

                if (colliders[i].tag == "KillBox")
                {
                    left_up += "k";
                }
                else
                {
                    if (colliders[i].tag == "RampUp")
                    {
                        left_up += "R";
                    }
                    else
                    {
                        if (colliders[i].tag == "MovingPlatform")
                        {
                            left_up += "M";
                        }
                        else
                        {
                            if (colliders[i].tag == "Goal")
                            {
                                left_up += "g";
                            }
                            else
                            {
                                if (colliders[i].tag == "Start")
                                {
                                    left_up += "s";
                                }
                            }

                        }
                    }
                }
            }

            // Lower probe six units ahead on x.
            colliders = Physics2D.OverlapCircleAll(gameObject.transform.position + new Vector3(6.0f, -2.4f, 0.0f), r);
            for (int i = 0; i < colliders.Length; i++)
            {

                if (colliders[i].tag == "KillBox")
                {
                    right += "k";
                }
                else
                {
                    if (colliders[i].tag == "RampUp")
                    {
                        right += "R";
                    }
                    else
                    {
                        if (colliders[i].tag == "MovingPlatform")
                        {
                            right += "M";
                        }
                        else
                        {
                            if (colliders[i].tag == "Goal")
                            {
                                right += "g";
                            }
                            else
                            {
                                if (colliders[i].tag == "Start")
                                {
                                    right += "s";
                                }
                            }

                        }
                    }
                }
            }
            // Upper probe six units ahead on x.
            colliders = Physics2D.OverlapCircleAll(gameObject.transform.position + new Vector3(6.0f, 1.5f, 0.0f), r);

            for (int i = 0; i < colliders.Length; i++)
            {

                if (colliders[i].tag == "KillBox")
                {
                    right_up += "k";
                }
                else
                {
                    if (colliders[i].tag == "RampUp")
                    {
                        right_up += "R";
                    }
                    else
                    {
                        if (colliders[i].tag == "MovingPlatform")
                        {
                            right_up += "M";
                        }
                        else
                        {
                            if (colliders[i].tag == "Goal")
                            {
                                right_up += "g";
                            }
                            else
                            {
                                if (colliders[i].tag == "Start")
                                {
                                    right_up += "s";
                                }
                            }

                        }
                    }
                }
            }

            // The parts are joined without separators, so different probe results can give one
            // key, e.g. "k" on only the lower probe and "k" on only the upper probe both give "k".
            currentcondtion = left + left_up + right + right_up;
            // Both indices are -1 when their string is not in the list; they are taken before a
            // new condition is added below, so a condition first seen in this frame is reported as
            // -1.
            current_death_index = condtionList.IndexOf(currentcondtion);
            previous_death_index = condtionList.IndexOf(previous_condition);
            

            if (player_control)
            {
           if ( condtionList.Contains(currentcondtion))
            {
                int index = condtionList.IndexOf(currentcondtion);
                if ( currentcondtion != previous_condition)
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
            // Known condition: use its gene. On a change of condition the position restarts at 0,
            // because the new gene may be shorter than the old position; on the same condition the
            // position carries on.
            if (condtionList.Contains(currentcondtion))
            {
                int index = condtionList.IndexOf(currentcondtion);
                if ( currentcondtion != previous_condition)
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
                // Unseen condition: store it with a random gene. The current gene stays as it is
                // in this frame; the next Update finds the new entry and, because it differs from
                // previous_condition, switches to it.
                condtionList.Add(currentcondtion);
                behaviorList.Add(generateRadomBehavior());
                conditionIndex++;
            }
        }



        private void FixedUpdate()
        {
            // Pass all parameters to the character control script.
            m_Character.Move(vel, crouch, m_Jump);
            // Jump lasts one physics step: it is cleared after Move uses it, while vel and crouch
            // keep their values until the gene changes them.
            m_Jump = false;
        }


        /// <summary>
        /// Reads one gene letter per call while player_control is false and wraps at the end; e.g.
        /// gene "dws" sets vel to 1, then asks for a jump, then toggles crouch, then starts again
        /// at 'd'.
        /// </summary>
        void playerBehavior()
        {
            if (player_control == false)
            {
                    char temp = PlayerBehaviorGene[behaviorSequence];
                    switch (temp)
                    {
                        // vel starts at 0 and keeps the last value set here, so one 'd' keeps the
                        // player moving right.
                        case 'a': vel = -1;
                            break;
                        // Each 's' flips crouch, so two 's' steps cancel each other.
                        case 's': if (crouch == false)
                                crouch = true;
                            else crouch = false;
                            break;
                        case 'd': vel = 1;
                            break;
                        case 'q': 
                            break;
                        case 'w': if (m_Jump == false)
                                m_Jump = true;
                            break;
                        default: Debug.Log("WHAT ARE YOU DOING HERE?!");
                            break;
                    }
                    behaviorSequence++;
                    if (behaviorSequence == PlayerBehaviorGene.Length)
                    {
                        behaviorSequence = 0;
                    }
            }
        }

        public string generateRadomBehavior()
        {
            string tempBehavior = string.Empty;

            // Random.Range with ints excludes the top, so genes are 4 to 9 letters long, each one
            // w, d or s with equal chance.
            int behaviorSize = Random.Range(4, 10);
            for (int i = 0; i < behaviorSize; i++)
            {
             
                tempBehavior +=  alphabet[Random.Range(0, alphabet.Length)];
            }

            return tempBehavior;
        }
        public string generateRadomBehaviorJumpMore()
        {
            string tempBehavior = string.Empty;

            int behaviorSize = Random.Range(4, 10);
            for (int i = 0; i < behaviorSize; i++)
            {
                // Half the letters come from all three; the other half come from indices 1 and 2
                // only ('d' or 's'). So 'w' has a 1/6 chance, and 'd' and 's' have 5/12 each.
                int mutation = Random.Range(0, 2);

                if (mutation == 1)
                {
                    tempBehavior += alphabet[Random.Range(0, alphabet.Length)];
                }
                else
                {
                    tempBehavior += alphabet[Random.Range(1, 3)];
                }
            }

            return tempBehavior;
        }

        public string randomOneChar(string s)
        {
            string tempBehavior = string.Empty;

            tempBehavior += alphabet[Random.Range(0, alphabet.Length)];
            // The insert position runs from 0 to s.Length - 1, so the letter never goes after the
            // last one; an empty string gets it at 0.
            s = s.Insert(Random.Range(0, s.Length), tempBehavior);

            return s;

        }

        public void playerDeath(int way)
        {
            player_death = true;
            deathWay = way;
            // E.g. start x 2 and death at x 17 give 15; moving left gives a negative value.
            distance = transform.position.x - distance;
            // SendMessage runs at once, and Destroy takes effect at the end of the frame, so every
            // message is delivered while this player still exists.
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player1B", behaviorList);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player1C", condtionList);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player1D", distance);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player1CD", current_death_index);
            GameObject.FindGameObjectWithTag("PlayerManager").SendMessage("Player1PD", previous_death_index);
            // The CA subtracts 1, so this player stands for direction index 8, SE.
            GameObject.FindGameObjectWithTag("CA").SendMessage("player_death", 9);
            Destroy(gameObject);

        }
        
        /// <summary>
        /// Stores the caller's list itself, not a copy, so later additions here also appear in the
        /// caller's list; replace both lists together to keep their indices paired.
        /// </summary>
        public void PlayerB(System.Collections.Generic.List<string> B)
        {
            behaviorList = B;
        }

        public void PlayerC(System.Collections.Generic.List<string> C)
        {
            condtionList = C;
        }

    }
}
