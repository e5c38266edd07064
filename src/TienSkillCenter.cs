/*
 * Center skill with a timed loop. While isLooping is set, taps on either screen half turn the
 * player. ChangeToLoop plays the loop state and ends it after skillTime. Fly and FlyBack raise and
 * lower this object by deltaYFly, and FlyBack re-enables the score text that HideText hides.
 */
using UnityEngine;
using System.Collections;
using Assets.SRC.codes.enemy;
using UnityEngine.UI;

public class TienSkillCenter : AbstractSkillCenter
{
    public float deltaYFly;
    public float skillTime;

    public bool isLooping;

    public Text txtScore;

    void Update(){
        // Turning works only after SetIsLooping has run. It uses the same screen rules as
        // PlayerController.Update and stops when FinishSkill clears the flag.
        if(isLooping && Input.GetMouseButtonDown(0)){
            if(Input.mousePosition.y > Screen.height/5 && GameStateManager.Instance().gameState != GameState.Paused){
                if(Input.mousePosition.x > Screen.width/2){
                    TurnRight();
                }

                if(Input.mousePosition.x < Screen.width/2){
                    TurnLeft();
                }
            }
        }
    }

    public void HideText(){
        txtScore.enabled = false;
    }

    public void SetIsLooping(){
        isLooping = true;
    }

    public void ChangeToLoop(){
        animator.Play("Skill3_Loop");
        // After skillTime, FinishSkill plays the end state; stopping this component's coroutines
        // first skips it.
        StartCoroutine(FinishSkill());
    }

    IEnumerator FinishSkill()
    {
        yield return new WaitForSeconds(skillTime);
        animator.Play("Skill3End");
        isLooping = false;
    }

    public void TurnRight(){
        PlayerController.Instance.ChangeDirection("right");
    }

    public void TurnLeft(){
        PlayerController.Instance.ChangeDirection("left");
    }

    public void Fly(){
        // Assigning a Vector2 back sets z to 0. Fly and FlyBack move by the same amount, so y = 0
        // with deltaYFly 2 goes to 2 and back to 0.
        Vector2 currentPosition = transform.position;
        currentPosition.y += deltaYFly;
        transform.position = currentPosition;
    }

    public void FlyBack(){
        Vector2 currentPosition = transform.position;
        currentPosition.y -= deltaYFly;
        transform.position = currentPosition;

        txtScore.enabled = true;
    }
}
