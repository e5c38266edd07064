/*
 * Spawns skillEffect at skillTransform and tells the new object the player's facing through
 * SendMessage; with the default options, a missing receiver logs an error.
 */
using UnityEngine;

public class FinishComboScript : MonoBehaviour
{
    public GameObject skillEffect;
    public Transform skillTransform;

    public void GenFinishComboSkillEffect(){
        GameObject newObject = Instantiate(skillEffect, skillTransform.position, skillTransform.rotation);
        newObject.SendMessage("SetDirection", PlayerController.Instance.currentDirection);
    }
}
