// The host's part of the example: builds the select and fight scenes in code as the scene files
// would (the scene files are not written), with blank placeholder art and sounds.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Gives SceneManager a builder for each scene and builds that scene's objects in code, filling
/// their fields by hand. Host.Load wakes a scene's objects only after its build action returns, so
/// fields set by a builder run that way are in place before Awake and Start.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These are the keys of SceneManager.scenes; Program registers both and loads Select first.
    /// </summary>
    public const string Select = "Select", Fight = "GamePlay";

    /// <summary>The buttons of the scene by command, as the player clicks them.</summary>
    public static Dictionary<string, Button> buttons = new Dictionary<string, Button>();

    /// <summary>
    /// Program calls this before its first LoadScene.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes[Select] = BuildSelect;
        SceneManager.scenes[Fight] = BuildFight;
    }

    /// <summary>
    /// Places the new object at local x with y 0. Passing active false makes it start hidden, as
    /// the try panel, game-over panel, Miss and Block do.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, float x = 0, bool active = true)
    {
        var g = new GameObject(name, parent);
        g.transform.localPosition = new Vector3(x, 0);
        g.SetActive(active);
        return g;
    }

    static Button Btn(string command, Action onClick, Transform parent = null)
    {
        var b = Obj(command, parent).AddComponent<Button>();
        b.onClick = onClick;
        // A later button with the same command replaces the earlier entry. The assignment yields
        // the button, so callers get it back.
        return buttons[command] = b;
    }

    static void Common()
    {
        // Emptied first so the commands of the previous scene no longer reach its buttons after a
        // load.
        buttons.Clear();
        new GameObject("Data").AddComponent<DataScript>();
        var sound = new GameObject("SoundManager");
        sound.AddComponent<AudioSource>();
        var s = sound.AddComponent<SoundManager>();
        // Reflection gives every single AudioClip field a blank clip named after the field, so
        // each printed sound shows which Make method played it. The hitSounds array is not an
        // AudioClip field, so it is filled next.
        foreach (var f in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(s, new AudioClip { name = f.Name });
        s.hitSounds = new[] { new AudioClip { name = "hitSound1" }, new AudioClip { name = "hitSound2" } };
    }

    static void BuildSelect()
    {
        Common();
        var tutorial = Obj("Tutorial").AddComponent<TutorialStateMachine>();
        tutorial.changeCharacterHint = Obj("ChangeCharacterHint");
        tutorial.unlockHint = Obj("UnlockHint");
        var cs = Obj("CharacterSystem").AddComponent<CharacterSystem>();
        // A maxId of 21 with 22 sprites gives ids 0 to 21 one sprite each.
        cs.maxId = 21;
        cs.sprites = Enumerable.Range(0, 22).Select(i => new Sprite { name = "character" + i }).ToArray();
        cs.characterImage = Obj("CharacterImage").AddComponent<Image>();
        cs.unlockButton = Btn("unlock", cs.Unlock);
        cs.unlockBtnText = Obj("Text", cs.unlockButton.transform).AddComponent<Text>();
        cs.tryButton = Btn("try", cs.TryButtonClick).gameObject;
        cs.tryButton.SetActive(false);
        cs.tryPanel = Obj("TryPanel", null, 0, false);
        Btn("yes", cs.YesClick, cs.tryPanel.transform);
        Btn("no", cs.NoClick, cs.tryPanel.transform);
        Btn("next", cs.Next);
        Btn("previous", cs.Previous);
        Btn("play", cs.Play);
    }

    static void BuildFight()
    {
        Common();
        var cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        var effects = Obj("Effects").AddComponent<SpecialEffectsHelper>();
        effects.effects = new[] { Host.Prefab("HitEffect") };
        effects.skillEffects = new[] { Host.Prefab("SkillEffect") };
        var items = Obj("Items");
        items.AddComponent<Text>();
        items.AddComponent<UI_Item>();
        Obj("Blink").AddComponent<BlinkScript>();
        var game = Obj("GameController").AddComponent<GameController>();
        game.gameOverPanel = Obj("GameOverPanel", null, 0, false);
        // One placeholder is repeated 22 times, so whatever id from 0 to 21 is saved,
        // GameController.Start instantiates the same character.
        game.characters = Enumerable.Repeat(Character(Obj("HealthBar")), 22).ToArray();
        var skill1 = Obj("Skill1Buttons").AddComponent<Skill1ButtonsControl>();
        skill1.buttons = new[] { Btn("skill1 left", skill1.LeftClick), Btn("skill1 right", skill1.RightClick) };
        var skill2 = Obj("Skill2Buttons").AddComponent<Skill2ButtonsControl>();
        skill2.buttons = new[] { Btn("skill2 left", skill2.LeftClick), Btn("skill2 right", skill2.RightClick) };
        var skill3 = Obj("Skill3Buttons").AddComponent<Skill3ButtonsControl>();
        skill3.buttons = new[] { Btn("skill3 left", skill3.LeftClick), Btn("skill3 right", skill3.RightClick) };
        var center = Obj("SkillCenterButton").AddComponent<SkillCenterButton>();
        center.button = Btn("center", center.Click);
        // Takes the buttons registered so far: the six side buttons and center, but not throw,
        // which is added after.
        Obj("SkillButtons").AddComponent<ControlSkillBtnScript>().skillBtns = buttons.Values.Select(b => b.gameObject).ToArray();
        Btn("throw", () => PlayerController.Instance.Throw());
        // Six enemies, three on each side of x 0 and 2 apart. Each needs its BoxCollider2D for the
        // attack rays to hit it.
        foreach (var x in new[] { -6f, -4f, -2f, 2f, 4f, 6f })
        {
            var enemy = Obj("Enemy", null, x);
            enemy.tag = "Enemy";
            enemy.AddComponent<BoxCollider2D>();
            enemy.AddComponent<AbstractEnemyScript>();
        }
    }

    /// <summary>The placeholder character that serves every id, with its states' events as its clips would have them.</summary>
    static GameObject Character(GameObject healthBar)
    {
        // A prefab stays out of the scene, so this character's scripts do not wake until
        // GameController instantiates it.
        var p = Host.Prefab("Character");
        p.tag = "Player";
        var animator = p.AddComponent<Animator>();
        // Each state's event fires once, in the frame whose clock passes 0.1 s, and not at all if
        // another Play starts first.
        foreach (var state in new[] { "Attack1", "Attack2", "Attack1Super", "Attack2Super" }) animator.AddEvent(state, 0.1f, "CastAttack");
        animator.AddEvent("Throw", 0.1f, "ThrowItem");
        animator.AddEvent("ThrowSuper", 0.1f, "ThrowItem");
        animator.AddEvent("AutoDefend", 0.3f, "AutoReturnIdleAfterDef");
        p.AddComponent<Rigidbody2D>();
        p.AddComponent<BoxCollider2D>();
        p.AddComponent<SpriteRenderer>();
        var pc = p.AddComponent<PlayerController>();
        pc.moveSpeed = 10;
        pc.attackLength = 0.8f;
        pc.distanceMove = 3;
        pc.deltaXMoveAfterAtk = 0.3f;
        pc.maxTypeAttack = 2;
        pc.maxTypeAtkInSuperState = 2;
        pc.superMoveSpeed = 15;
        pc.superAtkLength = 1.2f;
        pc.superDistanceMove = 4;
        pc.superAtkDamage = 2;
        pc.percentDefend = 0.2f;
        pc.canDefend = true;
        pc.canGetHit = true;
        pc.healthBar = healthBar;
        pc.missAnimation = Obj("Miss", p.transform, 0, false);
        pc.autoDefAnimation = Obj("Block", p.transform, 0, false);
        pc.scoreTxt = Obj("Score", p.transform);
        pc.throwItem = Host.Prefab("Kunai");
        // Local x 0.5 puts the throw point ahead of the player, and the -180° y turn for facing
        // left carries it to the other side.
        pc.throwPosition = Obj("ThrowPoint", p.transform, 0.5f).transform;
        // Each skill gets its own child whose state, named like the child, sends its
        // return-to-idle event at 0.5 s.
        Skill<AbstractSkill1>(p, "Skill1", "AutoReturnIdleAfterSkill1");
        Skill<AbstractSkill2>(p, "Skill2", "AutoReturnIdleAfterSkill2");
        Skill<AbstractSkillCenter>(p, "SkillCenter", "AutoReturnIdleAfterSkillCenter");
        var buKhe = Skill<BuKhe>(p, "Skill3", "AutoReturnIdleAfterSkill3");
        buKhe.name = "Skill3";
        // A second Skill3 event at 0.2 s spawns the effect well before the 0.5 s return.
        buKhe.GetComponent<Animator>().AddEvent("Skill3", 0.2f, "GenBuKheSkillEffect");
        buKhe.skillTransform = Obj("SkillPoint", p.transform, 1).transform;
        buKhe.skillEffect = Host.Prefab("BuKheEffect");
        var leg = buKhe.skillEffect.AddComponent<BuuLeg>();
        leg.deltaX = 1;
        buKhe.skillEffect.AddComponent<BoxCollider2D>().isTrigger = true;
        var legAnimator = buKhe.skillEffect.AddComponent<Animator>();
        // The animator starts in Idle, so these fire without any Play once an instance's animator
        // steps: Move at 0.1 and 0.2 s, then Hide at 0.3 s.
        legAnimator.AddEvent("Idle", 0.1f, "Move");
        legAnimator.AddEvent("Idle", 0.2f, "Move");
        legAnimator.AddEvent("Idle", 0.3f, "Hide");
        return p;
    }

    /// <summary>
    /// The child and its state share the name given, so the event belongs to the state of that
    /// name.
    /// </summary>
    static T Skill<T>(GameObject player, string name, string returnEvent) where T : Component, new()
    {
        var g = Obj(name, player.transform);
        g.AddComponent<Animator>().AddEvent(name, 0.5f, returnEvent);
        return g.AddComponent<T>();
    }
}
