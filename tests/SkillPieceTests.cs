/*
 * Drives skill-effect components by sending them the messages their animation events would send,
 * then checks what each one changes: enemy health and presence, player flags and facing, animator
 * states, spawned clones, camera size, time scale and played sounds. Each test builds its scene
 * through the GameTest helpers and sets the component's tuning fields in Spawn's callback. It then
 * alternates events with Host.Step or Host.Run, so timers, input and trigger or ray checks get a
 * frame to act before the assertions read their effects.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The skill pieces, started by the animation events that the skills' states send them.</summary>
public class SkillPieceTests : GameTest
{
    /// <summary>
    /// SendMessage goes to the component's GameObject, so every script on that object with a
    /// matching method receives it, the way an animation event reaches them; value is the single
    /// argument and is null when left out.
    /// </summary>
    static void Event(Component piece, string function, object value = null) => piece.gameObject.SendMessage(function, value);

    /// <summary>
    /// Unity appends "(Clone)" to the name of each instantiated copy, so this counts every copy
    /// made from a prefab during the test but never the prefab object itself.
    /// </summary>
    static Transform[] Clones(string name) => Host.All<Transform>().Where(t => t.name == name + "(Clone)").ToArray();

    [Fact]
    public void BuuComboTurnsOnTapsHitsOnItsRayAndFinishes()
    {
        var p = Fight();
        // With combo and long attack lengths of 2.6 and 4.6, the two attacks reach different
        // distances along the ray, which the enemies at Enemy(-2) and Enemy(-4) are used to tell
        // apart.
        var combo = Spawn<BuuCombo>(0, c => { c.comboAttackLength = 2.6f; c.longAttackLength = 4.6f; c.skillTime = 0.2f; });
        Enemy(-2).health = 3;
        combo.UseSkill();
        // While the player is dead, ChangeToLoop must leave the state at BuuCombo; only the second
        // call, after the player is revived, starts the combo loop.
        p.isDie = true;
        Event(combo, "ChangeToLoop");
        Assert.Equal("BuuCombo", State(combo));
        p.isDie = false;
        Event(combo, "ChangeToLoop");
        Assert.True(combo.isUsingCombo);
        // A tap at screen x 100 must turn the player left during the loop; one step is needed so
        // the tap is read before facing is checked.
        Input.Tap(100, 400);
        Host.Step();
        Assert.Equal("left", p.currentDirection);
        Event(combo, "CastComboAttack");
        // One combo attack takes the enemy from 3 health down to 1.
        Assert.Equal(1, Enemy(-2).health);
        Event(combo, "CastLongAttack");
        Host.Step();
        Assert.Null(Enemy(-4));
        Event(combo, "CastComboAttack");
        // This combo attack must play missSound exactly once.
        Assert.Equal(1, Played("missSound"));
        Event(combo, "FinishCombo");
        // Running 0.3 s, longer than skillTime 0.2, lets FinishCombo's timed end reach Skill3End
        // and clear isUsingCombo.
        Host.Run(0.3f);
        Assert.Equal("Skill3End", State(combo));
        Assert.False(combo.isUsingCombo);
    }

    [Fact]
    public void BuuLegHitsEnemiesEachTimeTheyEnterAndStepsAlongItsFacing()
    {
        Fight();
        Enemy(2).health = 3;
        // trigger: true gives the leg a trigger collider, so its hits come from enemies entering
        // it as it moves, not from a ray.
        var leg = Spawn<BuuLeg>(1, l => l.deltaX = 1, trigger: true);
        Event(leg, "Move");
        Host.Step();
        // The first entry takes the enemy from 3 to 1 health.
        Assert.Equal(1, Enemy(2).health);
        Event(leg, "SetDirection", "left");
        Event(leg, "Move");
        Host.Step();
        // With deltaX 1, a leftward Move must leave the leg at x 1.
        Assert.Equal(1f, leg.transform.position.x);
        Event(leg, "SetDirection", "right");
        Event(leg, "Move");
        Host.Step();
        // Moving right again makes the enemy enter a second time, and that hit removes it, so a
        // hit lands on each entry rather than once per leg.
        Assert.Null(Enemy(2));
        Event(leg, "Hide");
        Assert.False(leg.gameObject.activeSelf);
    }

    [Fact]
    public void BuuCenterObjectHidesItselfAfterEachEnable()
    {
        // With time 0.3, the object is still shown at 0.2 s and hidden by 0.4 s; re-enabling it
        // and waiting 0.4 s hides it again, so the timer restarts on each enable.
        var o = Spawn<BuuCenterObject>(0, b => b.time = 0.3f);
        Host.Run(0.2f);
        Assert.True(o.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(o.gameObject.activeSelf);
        o.gameObject.SetActive(true);
        Host.Run(0.4f);
        Assert.False(o.gameObject.activeSelf);
    }

    [Fact]
    public void CellExplosionHidesThePlayerAndItsBombKillsOnItsRay()
    {
        var p = Fight();
        var bomb = Spawn<CellExplosionBomb>(0, b => { b.rayOrigion = b.transform; b.length = 3; });
        // The bomb starts hidden, so its later active state is set only by the explosion events.
        bomb.gameObject.SetActive(false);
        var asura = Scenes.Obj("Asura", null, 0, false);
        var cell = Spawn<CellExplosion>(0, c => { c.explosionObject = bomb.gameObject; c.cellAsura = asura; });
        // The events are sent in animation order; StartExplosion is what marks the player dead and
        // shows the Asura object.
        Event(cell, "ChangeToExplosion");
        Assert.Equal("Explosion", State(cell));
        Event(cell, "Dissappear");
        Event(cell, "ShowAsura");
        Event(cell, "StartExplosion");
        Assert.True(p.isDie);
        Assert.True(asura.activeSelf);
        Event(bomb, "Explosion");
        Host.Step();
        Assert.Null(Enemy(2));
        // An enemy moved to x 2.5, inside the ray length of 3, after the explosion step is left
        // alive (four enemies remain), so this ray kills only in the step that follows Explosion.
        Enemy(4).transform.position = new Vector3(2.5f, 0);
        Host.Step();
        Assert.Equal(4, Host.All<AbstractEnemyScript>().Count);
        // The closing events undo the opening ones: the bomb and Asura are hidden and the player
        // is alive again.
        Event(bomb, "FinishExplosion");
        Event(bomb, "Destroy");
        Event(cell, "HideAsura");
        Event(cell, "Appear");
        Assert.False(bomb.gameObject.activeSelf);
        Assert.False(asura.activeSelf);
        Assert.False(p.isDie);
    }

    [Fact]
    public void ClayRetStopsNearAnEnemyChangesColourExplodesAndLeavesOffScreen()
    {
        Fight();
        var colors = new[] { Color.red, Color.white, new Color(0, 1, 0) };
        // health 2 means the clay needs two Die calls; colors gives its sprite colours, white
        // being the second entry.
        var clay = Spawn<ClayRet>(-1, c => { c.health = 2; c.moveSpeedX = 5; c.rayOrigion = c.transform; c.skillLength = 2; c.colors = colors; });
        clay.gameObject.AddComponent<BoxCollider2D>();
        // After 0.4 s at moveSpeedX 5 the clay must have stopped near an enemy, so a further 0.2 s
        // leaves its x unchanged.
        Host.Run(0.4f);
        float x = clay.transform.position.x;
        Host.Run(0.2f);
        Assert.Equal(x, clay.transform.position.x);
        // The first Die only turns the sprite white and kills nothing; the second one starts
        // Explosion, plays explosionSound once and removes the enemy on the next step.
        clay.Die("left");
        Assert.Equal(Color.white, clay.GetComponent<SpriteRenderer>().color);
        Assert.NotNull(Enemy(2));
        clay.Die("left");
        Assert.Equal("Explosion", State(clay));
        Assert.Equal(1, Played("explosionSound"));
        Host.Step();
        Assert.Null(Enemy(2));
        // Moving to x 100 puts the clay off screen, which must destroy it within one step.
        clay.transform.position = new Vector3(100, 0);
        Host.Step();
        Assert.False(clay.gameObject.live);
    }

    [Fact]
    public void ControlCameraZoomsInSteps()
    {
        Fight();
        var cam = Camera.main;
        var control = Spawn<ControlCamera>(0, c => { c.mainCamera = cam; c.origionalSize = 5; c.zoomOutSize = 6; c.step = 0.5f; c.delay = 0.1f; });
        // ZoomOut applies its first step at once, 5 + 0.5 = 5.5, then one more step after each 0.1
        // s delay, reaching zoomOutSize 6 by 0.3 s; ZoomIn steps back down to 5 the same way.
        Event(control, "ZoomOut");
        Assert.Equal(5.5f, cam.orthographicSize);
        Host.Run(0.3f);
        Assert.Equal(6f, cam.orthographicSize);
        Event(control, "ZoomIn");
        Host.Run(0.3f);
        Assert.Equal(5f, cam.orthographicSize);
        cam.orthographicSize = 6;
        // ZoomInDelay waits 0.2 s before zooming in, so the size is still 6 at 0.1 s and back at 5
        // by 0.5 s.
        Event(control, "ZoomInDelay", 0.2f);
        Host.Run(0.1f);
        Assert.Equal(6f, cam.orthographicSize);
        Host.Run(0.4f);
        Assert.Equal(5f, cam.orthographicSize);
    }

    [Fact]
    public void DropSkillObjectFallsKillsOnTouchExplodesAndKillsOnItsRay()
    {
        Fight();
        // Falling at -10 from y 3 covers about 3 units in 0.3 s, past explosionY 0.5; the trigger
        // kills Enemy(2) on the way down, and Enemy(4) survives until isAttacking lets the ray of
        // length 3 reach it.
        var drop = Spawn<DropSkillObject>(2, d => { d.transform.localPosition = new Vector3(2, 3); d.moveSpeedY = -10; d.explosionY = 0.5f; d.rayOrigional = d.transform; d.rayLength = 3; }, trigger: true);
        Host.Run(0.3f);
        Assert.Null(Enemy(2));
        Assert.Equal("Explosion", State(drop));
        Assert.NotNull(Enemy(4));
        drop.isAttacking = true;
        Host.Step();
        Assert.Null(Enemy(4));
        // Remove must destroy the drop within one step.
        Event(drop, "Remove");
        Host.Step();
        Assert.False(drop.gameObject.live);
    }

    [Fact]
    public void FinishComboSpawnsItsEffectFacingThePlayersWay()
    {
        var p = Fight();
        p.ChangeDirection("left");
        var effect = Host.Prefab("FinishEffect");
        effect.AddComponent<BuuLeg>();
        var finish = Spawn<FinishComboScript>(0, f => { f.skillEffect = effect; f.skillTransform = Point(1); });
        Event(finish, "GenFinishComboSkillEffect");
        var spawned = Clones("FinishEffect").Single();
        // A quaternion y of -1 is a half turn about the Y axis, so the clone is mirrored to match
        // the player's left facing; its x comes from skillTransform at Point(1).
        Assert.Equal(-1f, spawned.rotation.y);
        Assert.Equal(1f, spawned.position.x);
    }

    [Fact]
    public void FireGateSpawnsFireAfterItsDelayThenDestroysItself()
    {
        Fight();
        // smallDelay, timeDelay and timeAlive set when fires spawn and when the gate ends: none by
        // 0.06 s, and by 0.56 s three fires, three fireSound plays and the gate destroyed.
        var gate = Spawn<FireGate>(0, g => { g.fire = Host.Prefab("Fire"); g.firePos = g.transform; g.smallDelay = 0.1f; g.timeDelay = 0.1f; g.timeAlive = 0.25f; });
        Event(gate, "StartGenSkillObject");
        Host.Run(0.06f);
        Assert.Empty(Clones("Fire"));
        Host.Run(0.5f);
        Assert.Equal(3, Clones("Fire").Length);
        Assert.Equal(3, Played("fireSound"));
        Assert.False(gate.gameObject.live);
    }

    [Fact]
    public void HidanSummonsSticksOnBothSidesTeleportsAndKillsOnItsRay()
    {
        var p = Fight();
        // sumonLength 0.25 with sumonDelay 0.1 gives three sticks within 0.4 s, each at an |x|
        // between pointXMin 1 and pointXMax 2; soundDelayTime 0.1 gives three swordSound plays in
        // the same time.
        var hidan = Spawn<HidanCenterCombo>(0, h => { h.sticks = new[] { Host.Prefab("Stick") }; h.sumonLength = 0.25f; h.sumonDelay = 0.1f; h.pointRight = new[] { Point(0) }; h.pointLeft = new[] { Point(0) }; h.pointXMin = 1; h.pointXMax = 2; h.minY = 1; h.maxY = 2; h.rayOrigional = h.transform; h.rayLength = 3; h.soundDelayTime = 0.1f; });
        Event(hidan, "SumonThread");
        Event(hidan, "SoundThread");
        Host.Run(0.4f);
        Assert.Equal(3, Clones("Stick").Length);
        Assert.All(Clones("Stick"), s => Assert.InRange(Math.Abs(s.position.x), 1, 2));
        Assert.Equal(3, Played("swordSound"));
        Event(hidan, "Teleport");
        // Teleport must land the component with |x| between 0.5 and 2.5.
        Assert.InRange(Math.Abs(hidan.transform.position.x), 0.5f, 2.5f);
        hidan.transform.position = new Vector3(0, 0);
        // isAttackingTeleport turns on the ray of length 3, which removes the enemy on the next
        // step.
        hidan.isAttackingTeleport = true;
        Host.Step();
        Assert.Null(Enemy(2));
        // SetCanGetHit passes its bool argument on to the player's canGetHit.
        Event(hidan, "SetCanGetHit", false);
        Assert.False(p.canGetHit);
    }

    [Fact]
    public void ItachiClonePullsBackFliesKillingOnItsRayAndDefendsOnSpace()
    {
        var p = Fight();
        var bird = Scenes.Obj("Bird", null, 0, false);
        var clone = Spawn<ItachiClone>(-1, c => { c.gameObject.AddComponent<Rigidbody2D>(); c.birdEffect = bird; c.birdEffectTransform = Point(-1, 1); c.xForce = 100; c.speedMove = 10; c.rayOrigional = c.transform; c.rayLength = 1; }, trigger: true);
        // PullBack locks the player in a skill, enters Defend, retags the clone Dissapear and
        // gives its body an x velocity of 2, compared to three decimal places.
        Event(clone, "PullBack");
        Assert.True(p.isUsingSkill);
        Assert.Equal("Defend", State(clone));
        Assert.Equal("Dissapear", clone.tag);
        Assert.Equal(2f, clone.GetComponent<Rigidbody2D>().velocity.x, 3);
        clone.transform.position = new Vector3(-1, 0);
        Event(clone, "StartFly");
        Assert.True(bird.activeSelf);
        // The bird is placed at the y of birdEffectTransform, which is Point(-1, 1).
        Assert.Equal(1f, bird.transform.position.y);
        Host.Run(0.3f);
        // Flying for 0.3 s kills the enemy on one side only; Enemy(-2) is still alive.
        Assert.Null(Enemy(2));
        Assert.NotNull(Enemy(-2));
        Event(clone, "FinishFly");
        // FinishFly restores the Player tag and turns physics back on, after which Space must
        // switch the clone to AutoDefend.
        Assert.Equal("Player", clone.tag);
        Assert.False(clone.GetComponent<Rigidbody2D>().isKinematic);
        Input.Key(KeyCode.Space);
        Host.Step();
        Assert.Equal("AutoDefend", State(clone));
    }

    [Fact]
    public void KamuiKillsWhatEntersSwitchesSideEndsByItselfAndRefreshesSkill1()
    {
        Fight();
        var kamui = Spawn<Kamui>(5, k => { k.sideKamui = "left"; k.kamuiPointRight = Point(2); k.kamuiPointLeft = Point(-2); }, trigger: true);
        Host.Step();
        // With sideKamui "left", SwitchPosition moves the kamui to kamuiPointLeft at x -2 while it
        // stays in KamuiStart; the next step kills the enemy its trigger now overlaps.
        Event(kamui, "SwitchPosition");
        Assert.Equal(-2f, kamui.transform.position.x);
        Assert.Equal("KamuiStart", State(kamui));
        Host.Step();
        Assert.Null(Enemy(-2));
        Event(kamui, "ChangeFromStartToLoop");
        Assert.Equal("KamuiLoop", State(kamui));
        // Four seconds in KamuiLoop make it end by itself in KamuiEnd.
        Host.Run(4f);
        Assert.Equal("KamuiEnd", State(kamui));
        // The click disables the skill1 button first, so the later check shows that Hide
        // re-enables it.
        Scenes.buttons["skill1 left"].Click();
        Event(kamui, "Hide");
        Assert.True(Scenes.buttons["skill1 left"].interactable);
        Assert.False(kamui.gameObject.activeSelf);
    }

    [Fact]
    public void MultiSkillGeneratorSpawnsOneObjectAtEveryPoint()
    {
        var generator = Spawn<MUltiSkillGenerator>(0, g => { g.skillObject = Host.Prefab("Shot"); g.skillPoints = new[] { Point(1), Point(2) }; });
        Event(generator, "GenMultiSKillObject");
        // The x positions are sorted because spawn order is not part of what is checked: one clone
        // at each point.
        Assert.Equal(new[] { 1f, 2f }, Clones("Shot").Select(t => t.position.x).OrderBy(x => x));
    }

    [Fact]
    public void ObitoTransformHidesThePlayerShowsTheCounterAndReturns()
    {
        var p = Fight();
        var counter = Scenes.Obj("Counter", null, 0, false);
        var obito = Spawn<ObitoTransform>(0, o => { o.playerController = p; o.counter = counter; o.delayToReturnIdle = 0.1f; });
        Event(obito, "Transform");
        Assert.Equal("Dissapear", p.tag);
        Assert.True(p.isInvisible);
        Event(obito, "ShowCounter");
        Assert.True(counter.activeSelf);
        Event(obito, "FinishTransform");
        Assert.True(p.isUsingSkill);
        Assert.Equal("FinishTransform", State(obito));
        // canGetHit is cleared and the player put in its Skill state first, so the return to idle
        // has something to undo; the Idle state itself follows only after delayToReturnIdle 0.1 s.
        p.canGetHit = false;
        p.GetComponent<Animator>().Play("Skill");
        Event(obito, "DumbReturnIdleAfterSkillCenter");
        Assert.False(p.isUsingSkill);
        Assert.True(p.canGetHit);
        Host.Run(0.2f);
        Assert.Equal("Idle", State(p));
    }

    [Fact]
    public void PainSummonsTheMonsterAndRocketsAndRestoresItsSpriteWhenHidden()
    {
        Fight();
        var body = new Sprite { name = "body" };
        var monster = Scenes.Obj("Monster", null, 0, false);
        var pain = Spawn<PainSumonBody>(0, b => { b.GetComponent<SpriteRenderer>().sprite = body; b.sumonMonster = monster; b.sumonPoint = Point(3); b.tenluaPoint = new[] { Point(-1), Point(-2) }; });
        // One step lets the component record its starting sprite before the events run, which Hide
        // later restores.
        Host.Step();
        Event(pain, "MakeTeleportSound");
        Event(pain, "MakeSealSound");
        Event(pain, "Sumon");
        Assert.True(monster.activeSelf);
        Assert.Equal(3f, monster.transform.position.x);
        Event(pain, "SumonTenlua", 0);
        Event(pain, "SumonTenlua", 1);
        // The three sounds are checked in order: teleport, the seal's skillSound, and
        // smallBlastSound from the rockets.
        Assert.Equal(new[] { "teleportSound", "skillSound", "smallBlastSound" }, AudioSource.played);
        // SumonTenlua's argument picks an entry of tenluaPoint, so indices 0 and 1 place clones at
        // x -1 and -2.
        Assert.Equal(new[] { -2f, -1f }, Clones("Monster").Select(t => t.position.x).OrderBy(x => x));
        pain.GetComponent<SpriteRenderer>().sprite = new Sprite();
        Event(pain, "Hide");
        Assert.Same(body, pain.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void Pupet1ShowsItsSkillThrowsKunaiAtEveryPointThenHides()
    {
        Fight();
        var skill = Scenes.Obj("PupetSkill", null, 0, false);
        var pupet = Spawn<Pupet1>(0, u => { u.skillObject = skill; u.kunai = Host.Prefab("Kunai"); u.kunaiPos = new[] { Point(1), Point(2) }; u.smallDelay = 0.1f; u.timeDelay = 0.1f; u.timeAlive = 0.25f; });
        // The skill object is still hidden at 0.06 s and shown by 0.16 s, with one kunai per
        // kunaiPos point; by 0.56 s three rounds of two give six kunai and three swordSound plays,
        // and both objects are hidden.
        Host.Run(0.06f);
        Assert.False(skill.activeSelf);
        Host.Run(0.1f);
        Assert.True(skill.activeSelf);
        Assert.Equal(2, Clones("Kunai").Length);
        Host.Run(0.4f);
        Assert.Equal(6, Clones("Kunai").Length);
        Assert.Equal(3, Played("swordSound"));
        Assert.False(skill.activeSelf);
        Assert.False(pupet.gameObject.activeSelf);
    }

    [Fact]
    public void RockleeEffectDrawsOnTheEffectLayer()
    {
        var effect = Spawn<RockleeEffect>(0);
        // One step lets the component set its sorting layer when it starts.
        Host.Step();
        Assert.Equal("Effect", effect.GetComponent<Renderer>().sortingLayerName);
    }

    [Fact]
    public void SasoriSummonsSticksOnTheLeftAndKillsOnItsRay()
    {
        var p = Fight();
        // Only pointLeft is used here, so every stick lands at x -3 with y between minYLeft 1 and
        // maxYLeft 2; the timing gives three sticks and three sounds, as in the Hidan test.
        var sasori = Spawn<SasoriCenter>(0, s => { s.sticks = new[] { Host.Prefab("Stick") }; s.sumonLength = 0.25f; s.sumonDelay = 0.1f; s.pointLeft = new[] { Point(-3) }; s.minYLeft = 1; s.maxYLeft = 2; s.rayOrigional = s.transform; s.rayLength = 3; s.soundDelayTime = 0.1f; });
        Event(sasori, "SumonThreadLeft");
        Event(sasori, "SoundThread");
        Host.Run(0.4f);
        Assert.Equal(3, Clones("Stick").Length);
        Assert.All(Clones("Stick"), s => { Assert.Equal(-3f, s.position.x); Assert.InRange(s.position.y, 1, 2); });
        Assert.Equal(3, Played("swordSound"));
        sasori.isAttackingTeleport = true;
        Host.Step();
        Assert.Null(Enemy(2));
        Event(sasori, "SetCanGetHit", false);
        Assert.False(p.canGetHit);
    }

    [Fact]
    public void SkillHelperSummonsShowsHidesAndSlowsTime()
    {
        var a = Scenes.Obj("A", null, 0, false);
        var helper = Spawn<SkillHelper>(0, h => { h.objects = new[] { a, Host.Prefab("B") }; h.transforms = new[] { Point(3), Point(4) }; });
        // SumonObject moves an existing object to the matching transform and shows it;
        // SumonDestroyableObject instead makes a copy of the object at that index.
        Event(helper, "SumonObject", 0);
        Assert.True(a.activeSelf);
        Assert.Equal(3f, a.transform.position.x);
        Event(helper, "HideObject", 0);
        Assert.False(a.activeSelf);
        Event(helper, "ShowObject", 0);
        Assert.True(a.activeSelf);
        Event(helper, "SumonDestroyableObject", 1);
        Assert.Equal(4f, Clones("B").Single().position.x);
        Event(helper, "SlowTimeScale");
        // SlowTimeScale sets time to 0.2 and switches the helper's animator to unscaled time, so
        // the helper keeps animating at full speed while the game slows.
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Equal(AnimatorUpdateMode.UnscaledTime, helper.GetComponent<Animator>().updateMode);
        Event(helper, "NormalTimeScale");
        // SlowdownWhenUseSkill is a milder 0.5, and NormalWhenUseSkill sets the scale back to 1.
        Event(helper, "SlowdownWhenUseSkill");
        Assert.Equal(0.5f, Time.timeScale);
        Event(helper, "NormalWhenUseSkill");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SkillObjectSoundHelperPlaysTheSwordSound()
    {
        Fight();
        Event(Spawn<SkillObjectSoundHelper>(0), "MakeSwordSound1");
        Assert.Equal(1, Played("swordSound"));
    }

    [Fact]
    public void TienFliesWithTheScoreHiddenTurnsOnTapsInItsLoopAndEnds()
    {
        var p = Fight();
        var score = Scenes.Obj("Score").AddComponent<Text>();
        // deltaYFly 2 sets how far Fly raises the component; FlyBack must bring it back to y 0 and
        // show the score again.
        var tien = Spawn<TienSkillCenter>(0, t => { t.deltaYFly = 2; t.skillTime = 0.3f; t.txtScore = score; });
        Event(tien, "HideText");
        Event(tien, "Fly");
        Assert.False(score.enabled);
        Assert.Equal(2f, tien.transform.position.y);
        Event(tien, "FlyBack");
        Assert.True(score.enabled);
        Assert.Equal(0f, tien.transform.position.y);
        Event(tien, "SetIsLooping");
        Event(tien, "ChangeToLoop");
        Assert.Equal("Skill3_Loop", State(tien));
        // isUsingSkill is set so the tap counts as input during the skill loop, and it must still
        // turn the player left.
        p.isUsingSkill = true;
        Input.Tap(100, 400);
        Host.Step();
        Assert.Equal("left", p.currentDirection);
        // 0.4 s is longer than skillTime 0.3, so the loop must end in Skill3End with isLooping
        // cleared.
        Host.Run(0.4f);
        Assert.Equal("Skill3End", State(tien));
        Assert.False(tien.isLooping);
    }

    [Fact]
    public void ZetsuSummonsSticksAndGetsuTeleportsAndKillsOnItsRay()
    {
        var p = Fight();
        // soundTimeDelay 0.25 gives three throwSound plays within 0.8 s; stick timing matches the
        // Hidan test.
        var zetsu = Spawn<ZetsuSumonCenter>(0, z => { z.sticks = new[] { Host.Prefab("Stick") }; z.sumonLength = 0.25f; z.sumonDelay = 0.1f; z.pointRight = new[] { Point(0) }; z.pointLeft = new[] { Point(0) }; z.pointXMin = 1; z.pointXMax = 2; z.getsu = Host.Prefab("Getsu"); z.getsuPos = Point(-1); z.rayOrigional = z.transform; z.rayLength = 3; z.soundTimeDelay = 0.25f; });
        Event(zetsu, "SumonThread");
        Event(zetsu, "SoundThread");
        Host.Run(0.8f);
        Assert.Equal(3, Clones("Stick").Length);
        Assert.All(Clones("Stick"), s => Assert.InRange(Math.Abs(s.position.x), 1, 2));
        Assert.Equal(3, Played("throwSound"));
        Event(zetsu, "SumonGetsu");
        Assert.Equal(-1f, Clones("Getsu").Single().position.x);
        Event(zetsu, "Teleport");
        Assert.InRange(Math.Abs(zetsu.transform.position.x), 0.5f, 2.5f);
        zetsu.transform.position = new Vector3(0, 0);
        zetsu.isAttackingTeleport = true;
        Host.Step();
        Assert.Null(Enemy(2));
        Event(zetsu, "SetCanGetHit", false);
        Assert.False(p.canGetHit);
    }
}
