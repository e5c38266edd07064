using UnityEngine;

/// <summary>
/// The guide of the first play on the select screen: first the "change character" hint, then the
/// "unlock" hint, until the first unlock ends it for good.
/// </summary>
public class TutorialStateMachine : MonoBehaviour
{
    public static TutorialStateMachine instance;

    public bool isFirstimePlay;

    public GameObject changeCharacterHint;
    public GameObject unlockHint;

    void Awake(){
        instance = this;
        isFirstimePlay = PlayerPrefs.GetInt("isFirstimePlay", 1) == 1;
    }

    void Start(){
        changeCharacterHint.SetActive(isFirstimePlay);
        unlockHint.SetActive(false);
    }

    public void ChangeCharacter(){
        changeCharacterHint.SetActive(false);
        unlockHint.SetActive(true);
    }

    public void UnlockBtnClick(){
        changeCharacterHint.SetActive(false);
        unlockHint.SetActive(false);
        isFirstimePlay = false;
        PlayerPrefs.SetInt("isFirstimePlay", 0);
        PlayerPrefs.Save();
    }
}
