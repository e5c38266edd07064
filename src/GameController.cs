using UnityEngine;
using System.Collections;

/// <summary>
/// The fight scene's controller: creates the character chosen on the select screen, and shows the
/// game-over panel after the player dies.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;

    public GameObject[] characters;
    public GameObject gameOverPanel;
    public float gameOverDelay = 1f;

    void Awake(){
        Instance = this;
    }

    void Start(){
        Instantiate(characters[DataScript.Instance.GetCurrentId()]);
    }

    IEnumerator GameOver(){
        yield return new WaitForSeconds(gameOverDelay);
        gameOverPanel.SetActive(true);
    }
}
