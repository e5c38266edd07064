using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The left and right buttons of skill 1: a click turns the player and uses the skill, and the
/// buttons stay unusable until the skill refreshes them.
/// </summary>
public class Skill1ButtonsControl : MonoBehaviour
{
    public static Skill1ButtonsControl instance;

    public Button[] buttons;

    void Awake(){
        instance = this;
    }

    public void LeftClick(){
        AbstractSkill1.instance.TurnLeft();
        UseSkill();
    }

    public void RightClick(){
        AbstractSkill1.instance.TurnRight();
        UseSkill();
    }

    void UseSkill(){
        AbstractSkill1.instance.UseSkill();
        SetInteractable(false);
    }

    public void Refresh(){
        SetInteractable(true);
    }

    void SetInteractable(bool interactable){
        foreach(Button button in buttons){
            button.interactable = interactable;
        }
    }
}
