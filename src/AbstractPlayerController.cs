using UnityEngine;
using Assets.SRC.codes.enemy;

/// <summary>
/// Base of the player and of the summoned fighters: movement and attack settings, facing, and the
/// attack states played in turn.
/// </summary>
public abstract class AbstractPlayerController : MonoBehaviour
{
    protected Animator animator;
    protected Rigidbody2D rig2D;
    protected DetectorCollision detector;

    public float moveSpeed;
    public float attackLength;
    public float distanceMove;
    public float deltaXMoveAfterAtk;

    public int currentTypeAttack = 1;
    public int maxTypeAttack;
    public int maxTypeAtkInNormalState;
    public int maxTypeAtkInSuperState;
    public bool isInSuperState;

    protected RaycastHit2D[] hits;

    public string currentDirection = "right";

    protected void Awake(){
        animator = GetComponent<Animator>();
        rig2D = GetComponent<Rigidbody2D>();
        detector = DetectorCollision.Instance;
    }

    /// <summary>
    /// Faces right with no rotation, left with a -180° turn about y, whose quaternion y is -1.
    /// </summary>
    public void ChangeDirection(string direction){
        currentDirection = direction;
        transform.rotation = direction == "right" ? Quaternion.Euler(0, 0, 0) : Quaternion.Euler(0, -180, 0);
    }

    /// <summary>
    /// Plays the state of the current attack type, for example "Attack2" or "Attack2Super", and steps
    /// the type on, back to 1 after maxTypeAttack. The state's event then calls CastAttack.
    /// </summary>
    public void Attack(){
        animator.Play("Attack" + currentTypeAttack + (isInSuperState ? "Super" : ""));
        currentTypeAttack++;
        if(currentTypeAttack > maxTypeAttack){
            currentTypeAttack = 1;
        }
    }

    public abstract void Die(string directionOfAttack);
}
