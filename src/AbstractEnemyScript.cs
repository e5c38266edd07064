using UnityEngine;

/// <summary>
/// An enemy: each blow takes its damage from health, and the enemy is removed when it dies.
/// </summary>
public class AbstractEnemyScript : MonoBehaviour
{
    public int health = 1;

    public void Die(int damage){
        health -= damage;
        if(health <= 0){
            DieBySkill();
        }
    }

    public void DieBySkill(){
        Destroy(gameObject);
    }
}
