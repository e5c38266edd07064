using UnityEngine;

namespace Assets.SRC.codes.skill
{
    /// <summary>
    /// Base of the skill objects. SetDirection receives the player's facing from the skill that
    /// spawns the object.
    /// </summary>
    public abstract class AbstractSkillObject : MonoBehaviour
    {
        public void SetDirection(string direction){
            transform.rotation = direction == "right" ? Quaternion.Euler(0, 0, 0) : Quaternion.Euler(0, -180, 0);
        }
    }
}
