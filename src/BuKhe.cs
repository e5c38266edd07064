/*
 * Third-slot skill that turns the player, starts its animation and spawns a directional blast
 * effect.
 */
using UnityEngine;
using Assets.SRC.codes.skill;

public class BuKhe : AbstractSkill3
{
    public string name;
	public override void UseSkill(){
        
        // A second press while any action holds the player's lock is ignored.
        if(PlayerController.Instance.isUsingSkill){
            return;
        }
        StopOtherSkillThread();

        // Inside this class this.name resolves to the public name field above, so the state played
        // is the one typed in the inspector.
        animator.Play(this.name);
        PlayerController.Instance.UseSkill();
    }

    public override void TurnLeft(){
        PlayerController.Instance.ChangeDirection("left");
    }
    
    public override void TurnRight(){
        PlayerController.Instance.ChangeDirection("right");
    }

    public GameObject skillEffect;
    public Transform skillTransform;

    public void GenBuKheSkillEffect(){

        // The spawned effect is told the player's current facing as a string through SendMessage.
        GameObject newObject = Instantiate(skillEffect, skillTransform.position, skillTransform.rotation);
        newObject.SendMessage("SetDirection", PlayerController.Instance.currentDirection);

        SoundManager.Instance.MakeBlastSound();
    }

    public void MakeBlastSound(){
        SoundManager.Instance.MakeBlastSound();
    }
}
