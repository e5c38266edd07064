/*
 * Center skill whose public methods switch to the explosion state, show or hide cellAsura, fire
 * the bomb object, and toggle the player's isDie flag.
 */
using UnityEngine;
using Assets.SRC.codes.skill;

public class CellExplosion : AbstractSkillCenter 
{
    public bool isExplosion;
    public GameObject explosionObject;

    public GameObject cellAsura;

    public void ChangeToExplosion(){
        animator.Play("Explosion");
    }

    public void ShowAsura(){
        cellAsura.SetActive(true);
    }

    public void HideAsura(){
        cellAsura.SetActive(false);
    }

    /// <summary>
    /// Setting isDie makes PlayerController.Die return early and blocks dashes. Appear clears it
    /// again.
    /// </summary>
    public void Dissappear(){
        PlayerController.Instance.isDie = true;
    }

    public void StartExplosion(){
        explosionObject.SetActive(true);
    }

    public void Appear(){
        PlayerController.Instance.isDie = false;
    }
}
