/*
 * Base for third-slot skills: Awake registers the shared instance and caches the Animator. The end
 * step frees the player and schedules the idle return without playing Idle on this object.
 */
using UnityEngine;

public class AbstractSkill3 : MonoBehaviour {

	public static AbstractSkill3 instance;
    protected Animator animator;
    public float delayToReturnIdle;

    public void Awake(){
        instance = this;

        animator = GetComponent<Animator>();
    }
        
    public virtual void TurnLeft(){}
    
    public virtual void TurnRight(){}

    /// <summary>
    /// Left empty here; BuKhe supplies its own version.
    /// </summary>
    public virtual void UseSkill(){
        
    }

    public void AutoReturnIdleAfterSkill3(){
        PlayerController.Instance.isUsingSkill = false;
        PlayerController.Instance.AutoReturn(delayToReturnIdle);

        Skill3ButtonsControl.instance.Refresh();
    }

    public void StopOtherSkillThread(){
        
    }

	public void RefreshSkill3Btn()
	{
		Skill3ButtonsControl.instance.Refresh();
	}
}
