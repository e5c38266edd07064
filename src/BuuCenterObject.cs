/*
 * Deactivates its GameObject time seconds after each activation; OnEnable restarts the timer every
 * time the object is re-enabled.
 */
using UnityEngine;
using System.Collections;

public class BuuCenterObject : MonoBehaviour
{
    public float time;

    void OnEnable(){
        StartCoroutine("AutoStop");
    }

    IEnumerator AutoStop(){
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }
}
