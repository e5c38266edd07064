/*
 * Spawns a fresh skillObject at each transform in skillPoints; with an empty array, nothing is
 * spawned.
 */
using UnityEngine;
using Assets.SRC.codes.enemy;

public class MUltiSkillGenerator : MonoBehaviour
{
    public Transform[] skillPoints;
    public GameObject skillObject;

    public void GenMultiSKillObject(){

        foreach(Transform point in skillPoints){
            Instantiate(skillObject, point.position, point.rotation);
        }
    }
}
