/*
 * Plays the sword sound through SoundManager.
 */
using UnityEngine;

public class SkillObjectSoundHelper : MonoBehaviour
{
    public void MakeSwordSound1(){
        SoundManager.Instance.MakeSwordSound();
    }
}
