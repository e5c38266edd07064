using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a cleared scene, no saved progress and the example's scenes.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
        AudioSource.played.Clear();
        GameStateManager.Instance().gameState = GameState.Playing;
        AdmobManager.Instance = new AdmobManager();
        CharacterSystem.currentId = 0;
        Scenes.Register();
    }

    /// <summary>The fight scene after its first frame, with the block roll off.</summary>
    protected static PlayerController Fight()
    {
        SceneManager.LoadScene(Scenes.Fight);
        Host.Step();
        PlayerController.Instance.percentDefend = 0;
        return PlayerController.Instance;
    }

    /// <summary>A scene object built inactive, set up, then woken as a scene load would.</summary>
    protected static T Spawn<T>(float x, System.Action<T> setUp = null, bool trigger = false) where T : MonoBehaviour, new()
    {
        var g = Scenes.Obj(typeof(T).Name, null, x, false);
        g.AddComponent<Animator>();
        g.AddComponent<SpriteRenderer>();
        if (trigger) g.AddComponent<BoxCollider2D>().isTrigger = true;
        var t = g.AddComponent<T>();
        setUp?.Invoke(t);
        g.SetActive(true);
        return t;
    }

    protected static Transform Point(float x, float y = 0)
    {
        var t = Scenes.Obj("Point").transform;
        t.localPosition = new Vector3(x, y);
        return t;
    }

    protected static AbstractEnemyScript Enemy(float x) => Host.All<AbstractEnemyScript>().SingleOrDefault(e => e.transform.position.x == x);

    protected static int Count(string name) => Host.All<Transform>().Count(t => t.name == name);

    protected static int Played(string clip) => AudioSource.played.Count(c => c == clip);

    protected static string State(Component c) => c.GetComponent<Animator>().state;
}
