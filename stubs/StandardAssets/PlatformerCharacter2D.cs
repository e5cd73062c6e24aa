// Stands in for PlatformerCharacter2D of Unity's Standard Assets, which no registry serves: a small
// replacement written from its callers (Player1 to Player9) alone.
using UnityEngine;

namespace UnityStandardAssets._2D
{
    public class PlatformerCharacter2D : MonoBehaviour
    {
        [SerializeField] float m_MaxSpeed = 5f;
        [SerializeField] float m_JumpSpeed = 10f;
        [Tooltip("Share of the top speed while crouching")]
        [SerializeField] float m_CrouchSpeed = 0.4f;

        /// <summary>
        /// move sets the horizontal velocity as a share of the top speed, less while crouching; jump
        /// gives an upward speed only while the body stands on a solid collider.
        /// </summary>
        public void Move(float move, bool crouch, bool jump)
        {
            Rigidbody2D body = GetComponent<Rigidbody2D>();
            Vector2 v = body.velocity;
            v.x = move * m_MaxSpeed * (crouch ? m_CrouchSpeed : 1f);
            if (jump && Grounded()) v.y = m_JumpSpeed;
            body.velocity = v;
        }

        bool Grounded()
        {
            Bounds feet = GetComponent<Collider2D>().bounds;
            foreach (Collider2D c in Physics2D.OverlapCircleAll(new Vector2(feet.center.x, feet.min.y - 0.05f), 0.1f))
                if (!c.isTrigger && c.attachedRigidbody == null) return true;
            return false;
        }
    }
}
