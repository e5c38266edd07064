/*
 * Base for first-slot skills. Awake registers the component as the shared static instance and
 * caches its Animator. UseSkill stops coroutines on the second-slot and center skills, plays the
 * animator state named after the GameObject, and then hands the player's action lock to the skill.
 */
using UnityEngine;

public class AbstractSkill1 : MonoBehaviour
{
    /// <summary>
    /// Holds the AbstractSkill1 whose Awake ran last; other skills use it to stop its coroutines.
    /// </summary>
    public static AbstractSkill1 instance;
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
    /// Ends the skill. It releases the player's action lock, schedules the player's idle return
    /// after delayToReturnIdle, plays Idle here at once, and refreshes the first-slot buttons.
    /// </summary>
    public void AutoReturnIdleAfterSkill1(){
        PlayerController.Instance.isUsingSkill = false;
        PlayerController.Instance.AutoReturn(delayToReturnIdle);
        animator.Play("Idle");

        Skill1ButtonsControl.instance.Refresh();
    }

    public void StopOtherSkillThread(){
        AbstractSkill2.instance.StopAllCoroutines();
        AbstractSkillCenter.instance.StopAllCoroutines();
    }

	public void RefreshSkill1Btn()
	{
		Skill1ButtonsControl.instance.Refresh();
	}
}
