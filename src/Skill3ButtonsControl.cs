using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The left and right buttons of skill 3: a click turns the player and uses the skill, and the
/// buttons stay unusable until the skill refreshes them.
/// </summary>
public class Skill3ButtonsControl : MonoBehaviour
{
    public static Skill3ButtonsControl instance;

    public Button[] buttons;

    void Awake(){
        instance = this;
    }

    public void LeftClick(){
        AbstractSkill3.instance.TurnLeft();
        UseSkill();
    }

    public void RightClick(){
        AbstractSkill3.instance.TurnRight();
        UseSkill();
    }

    void UseSkill(){
        AbstractSkill3.instance.UseSkill();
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
