/*
 * Base for center skills. Awake registers the static instance and caches the Animator. UseSkill
 * stops the three slot skills' coroutines, plays the state named after the GameObject and locks
 * the player. Its end coroutine frees the player, then plays Idle after delayToReturnIdle.
 */
using UnityEngine;
using System.Collections;

public class AbstractSkillCenter : MonoBehaviour
{
    /// <summary>
    /// Shared by every subclass; it holds the one whose Awake ran last, and PlayerController.Die
    /// stops its coroutines.
    /// </summary>
    public static AbstractSkillCenter instance;
    protected Animator animator;
    public float delayToReturnIdle;

    public void Awake(){
        instance = this;

        animator = GetComponent<Animator>();
    }

    public virtual void UseSkill(){
        StopOtherSkillThread();

        animator.Play(this.name);
        PlayerController.Instance.UseSkill();
    }

    public IEnumerator AutoReturnIdleAfterSkillCenter(){
        SkillCenterButton.instance.Refresh();
        PlayerController.Instance.isUsingSkill = false;
        PlayerController.Instance.StopAutoReturnThread();
        yield return new WaitForSeconds(delayToReturnIdle);    
        animator.Play("Idle");
    }

    public void StopOtherSkillThread(){
        AbstractSkill1.instance.StopAllCoroutines();
        AbstractSkill2.instance.StopAllCoroutines();
        AbstractSkill3.instance.StopAllCoroutines();
    }
}
