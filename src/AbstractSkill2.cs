/*
 * Base for second-slot skills, with the same instance, Animator and UseSkill flow as the first
 * slot. Its end step is a coroutine that frees the player at once but delays this object's Idle
 * animation.
 */
using System.Collections;
using UnityEngine;

public class AbstractSkill2 : MonoBehaviour {

	public static AbstractSkill2 instance;
    protected Animator animator;
    public float delayToReturnIdle;

    public void Awake(){
        instance = this;

        animator = GetComponent<Animator>();
    }
        
    public virtual void TurnLeft(){}
    
    public virtual void TurnRight(){}

    public virtual void UseSkill(){
        StopOtherSkillThread();

        animator.Play(this.name);
        PlayerController.Instance.UseSkill();
    }

    /// <summary>
    /// Runs only when passed to StartCoroutine, since calling it directly only builds an
    /// enumerator. It cancels any pending PlayerController idle return so that return cannot fire
    /// during the wait.
    /// </summary>
    public IEnumerator AutoReturnIdleAfterSkill2(){
        Skill2ButtonsControl.instance.Refresh();
        PlayerController.Instance.isUsingSkill = false;
        PlayerController.Instance.StopAutoReturnThread();
        yield return new WaitForSeconds(delayToReturnIdle);  
        animator.Play("Idle");
    }

	public void RefreshSkill2Btn()
	{
		Skill2ButtonsControl.instance.Refresh();
	}

	public void StopOtherSkillThread(){
        AbstractSkill1.instance.StopAllCoroutines();
        AbstractSkillCenter.instance.StopAllCoroutines();
    }
}
