using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The centre skill's button: a click uses the skill, and the button stays unusable until the
/// skill refreshes it.
/// </summary>
public class SkillCenterButton : MonoBehaviour
{
    public static SkillCenterButton instance;

    public Button button;

    void Awake(){
        instance = this;
    }

    public void Click(){
        AbstractSkillCenter.instance.UseSkill();
        button.interactable = false;
    }

    public void Refresh(){
        button.interactable = true;
    }
}
