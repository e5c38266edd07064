/*
 * Center combo skill. ChangeToLoop enters the looping combo animation, and while isUsingCombo is
 * set, taps on either screen half turn the player. CastComboAttack and CastLongAttack cast a ray
 * along the player's facing and kill every Enemy-tagged collider on it. FinishCombo ends the loop
 * after skillTime unless the player has died.
 */
using UnityEngine;
using System.Collections;
using Assets.SRC.codes.enemy;
using Assets.SRC.codes.skill;

public class BuuCombo : AbstractSkillCenter
{
    public float skillTime;

    public bool isUsingCombo = false;

    public float comboAttackLength, longAttackLength;

    RaycastHit2D[] hits;

    void Update(){
        // Turning uses the same tap rules as PlayerController.Update: taps in the bottom fifth of
        // the screen or while paused are ignored, and a tap exactly on the middle column turns
        // neither way.
        if(isUsingCombo && Input.GetMouseButtonDown(0)){
            if(Input.mousePosition.y > Screen.height/5 && GameStateManager.Instance().gameState != GameState.Paused){
                if(Input.mousePosition.x > Screen.width/2){
                    PlayerController.Instance.ChangeDirection("right");
                }

                if(Input.mousePosition.x < Screen.width/2){
                    PlayerController.Instance.ChangeDirection("left");
                }
            }
        }
    }

    public void CastComboAttack(){

        // The ray starts at this object's position, not the player's collider centre, and its
        // length is comboAttackLength.
        DetectorCollision.Instance.DrawRay(transform.position, PlayerController.Instance.currentDirection == "right" ? Vector2.right : Vector2.left, comboAttackLength);
        bool atkHit = false;
        hits = DetectorCollision.Instance.DetectedCollision(transform.position, PlayerController.Instance.currentDirection == "right" ? Vector2.right : Vector2.left, comboAttackLength);
        // One hit or none is treated as a miss. With more hits but no Enemy tag among them, no
        // sound plays at all.
        if(hits.Length > 1){
            foreach(RaycastHit2D cast in hits){
                if(cast.collider.tag == "Enemy"){

                    SoundManager.Instance.MakeRandomHitSound();

                    SpecialEffectsHelper.Instance.GenRandomEffect(cast.collider.gameObject);
                    // Each enemy on the ray takes a fixed damage of 2, whatever the player's buff
                    // or super state.
                    cast.collider.gameObject.GetComponent<AbstractEnemyScript>().Die(2);

                    if(!atkHit){
                        atkHit = true;
                    }
                }
            }
        }else{
            SoundManager.Instance.MakeMissSound();
        }
    }

    public void CastLongAttack(){

        DetectorCollision.Instance.DrawRay(transform.position, PlayerController.Instance.currentDirection == "right" ? Vector2.right : Vector2.left, longAttackLength);
        bool atkHit = false;
        hits = DetectorCollision.Instance.DetectedCollision(transform.position, PlayerController.Instance.currentDirection == "right" ? Vector2.right : Vector2.left, longAttackLength);
        if(hits.Length > 1){
            foreach(RaycastHit2D cast in hits){
                if(cast.collider.tag == "Enemy"){

                    SoundManager.Instance.MakeRandomHitSound();

                    SpecialEffectsHelper.Instance.GenRandomEffect(cast.collider.gameObject);
                    // The long attack uses longAttackLength and calls DieBySkill instead of a
                    // damage amount.
                    cast.collider.gameObject.GetComponent<AbstractEnemyScript>().DieBySkill();

                    if(!atkHit){
                        atkHit = true;
                    }
                }
            }
        }else{
            SoundManager.Instance.MakeMissSound();
        }
    }


    /// <summary>
    /// Skipped once the player is dead. Otherwise it enters the loop and makes the player hittable
    /// again during it.
    /// </summary>
    public void ChangeToLoop(){
        if(!PlayerController.Instance.isDie){
            animator.Play("Skill3");
            isUsingCombo = true;
            PlayerController.Instance.canGetHit = true;
        }
    }

    public void SetFinishCombo(){
        isUsingCombo = false;
    }

    public void SetStartCombo(){
        isUsingCombo = true;
    }

    /// <summary>
    /// Must be started with StartCoroutine. Stopping AbstractSkillCenter.instance's coroutines
    /// cancels it when that instance is this component, so the end animation and blast never play.
    /// </summary>
    public IEnumerator FinishCombo()
    {
        SoundManager.Instance.MakeSkillSound();
        yield return new WaitForSeconds(skillTime);
        if(!PlayerController.Instance.isDie){
            animator.Play("Skill3End");
            isUsingCombo = false;
            SoundManager.Instance.MakeBlastSound();
        }
        
    }
}
