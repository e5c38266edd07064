/*
 * Index-based helpers that place, spawn, show or hide entries of objects at the matching
 * transforms, plus switches for the global time scale.
 */
using UnityEngine;

public class SkillHelper : MonoBehaviour {

    public GameObject[] objects;
    public Transform[] transforms;

    /// <summary>
    /// Reuses the existing scene object: it moves it to transforms[i] and activates it. The index
    /// must be valid in both arrays.
    /// </summary>
    public void SumonObject(int i){
        objects[i].transform.position = transforms[i].position;
        objects[i].transform.rotation = transforms[i].rotation;
        objects[i].SetActive(true);
    }

    /// <summary>
    /// Creates a new copy on every call, unlike SumonObject.
    /// </summary>
    public void SumonDestroyableObject(int i){
        Instantiate(objects[i], transforms[i].position, transforms[i].rotation);
    }

    public void ShowObject(int i){
        objects[i].SetActive(true);
    }

    public void HideObject(int i){
        objects[i].SetActive(false);
    }

    public void SetBatTu(){
        
    }

    public void SetBinhThuong(){
        
    }
    
    public void SlowTimeScale(){
        Time.timeScale = 0.2f;
        // Switching this Animator to unscaled time keeps its animation at full speed while
        // everything else runs at 0.2. The Normal methods restore only the time scale, so the
        // Animator stays unscaled.
        GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
    }

    public void NormalTimeScale(){
        Time.timeScale = 1;
    }

    public void SlowdownWhenUseSkill(){
        Time.timeScale = 0.5f;
        GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
    }

    public void NormalWhenUseSkill(){
        Time.timeScale = 1;
    }
}
