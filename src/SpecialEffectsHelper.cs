using UnityEngine;

/// <summary>
/// Spawns a random effect at a target's position: the hit effects for blows, the skill effects for
/// skills.
/// </summary>
public class SpecialEffectsHelper : MonoBehaviour
{
    public static SpecialEffectsHelper Instance;

    public GameObject[] effects;
    public GameObject[] skillEffects;

    void Awake(){
        Instance = this;
    }

    public void GenRandomEffect(GameObject target){
        Instantiate(effects[Random.Range(0, effects.Length)], target.transform.position, Quaternion.identity);
    }

    public void GenRandomSkillEffect(GameObject target){
        Instantiate(skillEffects[Random.Range(0, skillEffects.Length)], target.transform.position, Quaternion.identity);
    }
}
