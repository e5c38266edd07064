using UnityEngine;

namespace Assets.SRC.codes.enemy
{
    /// <summary>
    /// Casts the attack rays. The first hit is usually the caster's own collider.
    /// </summary>
    public class DetectorCollision
    {
        public static DetectorCollision Instance = new DetectorCollision();

        public void DrawRay(Vector2 origin, Vector2 direction, float length){
            Debug.DrawRay(origin, direction * length, Color.red);
        }

        public RaycastHit2D[] DetectedCollision(Vector2 origin, Vector2 direction, float length){
            return Physics2D.RaycastAll(origin, direction, length);
        }
    }
}
