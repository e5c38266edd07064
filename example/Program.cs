// The example host: starts on the select screen and reads one command a line, fed to the game as
// the player's tap, key or click; then runs the engine stand-in for a moment and prints the state.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene(Scenes.Select);
Host.Step();
Console.WriteLine(State());
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    float seconds = 0.3f;
    try
    {
        switch (words[0])
        {
            case "tap": Input.Tap(float.Parse(words[1]), float.Parse(words[2])); break;
            case "key": Input.Key(Enum.Parse<KeyCode>(words[1])); break;
            case "hit": PlayerController.Instance.Die(words[1]); break;
            case "wait": seconds = float.Parse(words[1]); break;
            default:
                if (Scenes.buttons.TryGetValue(string.Join(" ", words), out var button)) button.Click();
                else Console.WriteLine("unknown command: " + line);
                break;
        }
        Host.Run(seconds);
    }
    catch (Exception e)
    {
        Console.WriteLine("refused: " + e.Message);
    }
    Console.WriteLine(State());
}

static string State()
{
    var select = CharacterSystem.instance;
    if (select != null && select.gameObject.live)
        return $"[select] id {CharacterSystem.currentId} | unlock button \"{select.unlockBtnText.text}\" interactable {select.unlockButton.interactable} | coins {DataScript.coin}";
    var p = PlayerController.Instance;
    return $"[fight] x {p.transform.position.x:0.00} facing {p.currentDirection} | state {p.GetComponent<Animator>().state} | health {p.currentHealth}/{p.maxHealth}"
        + $" | using skill {p.isUsingSkill} | enemies {Host.All<AbstractEnemyScript>().Count} | items {DataScript.Instance.GetItem()}"
        + (GameController.Instance.gameOverPanel.activeSelf ? " | GAME OVER" : "");
}
