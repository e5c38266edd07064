/*
 * Spawned kick object. Any Enemy-tagged collider entering its trigger takes 2 damage with a hit
 * effect and sound. Move steps it deltaX along its facing with a miss sound.
 */
using UnityEngine;
using Assets.SRC.codes.enemy;
using Assets.SRC.codes.skill;

public class BuuLeg : AbstractSkillObject
{
    public float deltaX;

    void Start () {
		SoundManager.Instance.MakeMissSound();
	}

    void OnTriggerEnter2D(Collider2D other){
        if(other.tag == "Enemy"){

            SpecialEffectsHelper.Instance.GenRandomEffect(other.gameObject);
            other.gameObject.GetComponent<AbstractEnemyScript>().Die(2);

            SoundManager.Instance.MakeRandomHitSound();
        }
    }

    void Move(){   
        SoundManager.Instance.MakeMissSound();

        transform.position = new Vector2(transform.position.x + deltaX * GetDirection(), transform.position.y);
    }

    /// <summary>
    /// rotation.y is the quaternion's y component, not an angle. It is 0 with no Y rotation, so the
    /// object moves right; a 180° turn about Y makes it non-zero, so it moves left.
    /// </summary>
    public int GetDirection(){
        if(transform.rotation.y == 0){
            return 1;
        }
        return -1;
    }

    void OnEnable(){
        
    }


    public void Hide(){
        gameObject.SetActive(false);
    }

    public void MakeSwordSound(){
        SoundManager.Instance.MakeSwordSound();
    }
}
