using UnityEngine;

/// <summary>
/// Runs the player's blink on this object, so the player's own StopAllCoroutines cannot cut it
/// half-way and leave the player unhittable or hidden.
/// </summary>
public class BlinkScript : MonoBehaviour
{
    public static BlinkScript instance;

    void Awake(){
        instance = this;
    }

    public void BlinkWhenGetHit(){
        StartCoroutine(PlayerController.Instance.BlinkOut());
    }
}
