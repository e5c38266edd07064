/*
 * Drives the fight scene through taps, keys, button clicks and direct calls on PlayerController,
 * then checks its fields, animator state, enemies and played sounds. Input comes before Host.Step
 * or Host.Run and state is read after them, so the order of those calls decides what each
 * assertion sees.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void TapDashesIntoTheFirstEnemyAndHitsIt()
    {
        var p = Fight();
        Input.Tap(1000, 400);
        Host.Run(0.1f);
        // At 0.1 s the dash is under way but hasn't hit: Enemy(2), matching exact x, still finds
        // the enemy at 2.
        Assert.Equal("Attack1", State(p));
        Assert.NotNull(Enemy(2));
        Host.Run(0.4f);
        Assert.Null(Enemy(2));
        Assert.Single(AudioSource.played, c => c.StartsWith("hitSound"));
        Assert.Equal("Idle", State(p));
        Assert.False(p.isUsingSkill);
        // A second dash, sent after the first has returned to Idle, uses the next attack type:
        // Attack2 with currentTypeAttack 1.
        Input.Key(KeyCode.RightArrow);
        Host.Run(0.3f);
        Assert.Equal("Attack2", State(p));
        Assert.Equal(1, p.currentTypeAttack);
    }

    [Fact]
    public void DashIsRefusedWhileBusyDeadPausedInTheBottomFifthOrOnTheCentre()
    {
        var p = Fight();
        p.isUsingSkill = true;
        Input.Key(KeyCode.RightArrow);
        Host.Step();
        p.isUsingSkill = false;
        p.isDie = true;
        Input.Key(KeyCode.RightArrow);
        Host.Step();
        p.isDie = false;
        Input.Tap(1000, 100);
        Host.Step();
        Input.Tap(640, 400);
        Host.Step();
        GameStateManager.Instance().gameState = GameState.Paused;
        Input.Tap(1000, 400);
        Host.Step();
        Assert.Equal(0f, p.transform.position.x);
        Input.Key(KeyCode.LeftArrow);
        Host.Step();
        Assert.True(p.transform.position.x < 0);
    }

    [Fact]
    public void MissShowsTheMissAnimationAndHoldsTheNextDashUntilIdle()
    {
        var p = Fight();
        p.transform.position = new Vector3(0, 5);
        Input.Tap(1000, 400);
        Host.Run(0.5f);
        Assert.True(p.missAnimation.activeSelf);
        Assert.Equal(1, Played("missSound"));
        Input.Tap(300, 400);
        Host.Step();
        // The miss dash ended at x 3, the normal distanceMove, and the left tap given during the
        // miss hasn't moved the player yet.
        Assert.Equal(3f, p.transform.position.x);
        Host.Run(0.4f);
        Assert.Equal("Idle", State(p));
        Assert.False(p.isAttacking);
    }

    [Fact]
    public void SuperStateHitsWithSuperDamage()
    {
        var p = Fight();
        Enemy(2).health = 2;
        Enemy(-2).health = 2;
        Input.Key(KeyCode.RightArrow);
        Host.Run(0.6f);
        // Normal atkDamage is 1, so one hit takes the enemy from 2 to 1 and leaves it standing.
        Assert.Equal(1, Enemy(2).health);
        p.TransformToSuperState();
        Input.Key(KeyCode.LeftArrow);
        Host.Run(0.2f);
        Assert.Equal("Attack1Super", State(p));
        Host.Run(0.2f);
        // One super hit removes the enemy at -2 though it also had 2 health, so the super-state
        // damage is at least 2.
        Assert.Null(Enemy(-2));
    }

    [Fact]
    public void BlockKeyMakesThePlayerUnhittableUntilTheBlockReturns()
    {
        var p = Fight();
        Input.Key(KeyCode.D);
        Host.Step();
        Assert.Equal("AutoDefend", State(p));
        Assert.True(p.autoDefAnimation.activeSelf);
        Assert.False(p.scoreTxt.activeSelf);
        p.Die("left");
        Assert.Equal(5, p.currentHealth);
        Host.Run(0.6f);
        Assert.True(p.canGetHit);
        Assert.False(p.isUsingSkill);
        Assert.True(p.canDefend);
    }

    [Fact]
    public void BlockRollBlocksUnlessInSuperState()
    {
        var p = Fight();
        p.percentDefend = 1;
        p.Die("left");
        Assert.Equal("AutoDefend", State(p));
        Assert.Equal(5, p.currentHealth);
        Host.Run(0.6f);
        // After the 0.6 s wait the same roll no longer blocks in the super state, so this hit
        // takes health from 5 to 4.
        p.isInSuperState = true;
        p.Die("left");
        Assert.Equal(4, p.currentHealth);
    }

    [Fact]
    public void HitsBlinkTheBarDownThenDeathKnocksBackAndShowsGameOver()
    {
        var p = Fight();
        p.Die("left");
        Assert.Equal(4, p.currentHealth);
        // The bar's x scale follows health: 4 of 5 gives 0.8, compared to three decimal places.
        Assert.Equal(0.8f, p.healthBar.transform.localScale.x, 3);
        // A second hit straight after the first is ignored: health is still 4 after 0.5 s, and
        // only 1.2 s later is the player hittable again.
        p.Die("left");
        Input.Key(KeyCode.LeftArrow);
        Host.Run(0.5f);
        Assert.Equal(4, p.currentHealth);
        Host.Run(1.2f);
        Assert.True(p.canGetHit);
        Assert.True(p.sprite.enabled);
        // Two heals from 4 end at 5, so the second one is capped at full health.
        p.IncreaseHealth();
        p.IncreaseHealth();
        Assert.Equal(5, p.currentHealth);
        p.currentHealth = 1;
        Time.timeScale = 0.2f;
        p.Die("right");
        Assert.Equal("Dying", State(p));
        Assert.Equal("right", p.currentDirection);
        Assert.True(p.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.Equal(1f, Time.timeScale);
        Host.Run(0.5f);
        Assert.False(GameController.Instance.gameOverPanel.activeSelf);
        Host.Run(0.6f);
        Assert.True(GameController.Instance.gameOverPanel.activeSelf);
    }

    [Fact]
    public void ThrowUsesAnItemAndSpawnsTheProjectile()
    {
        // Saved before the scene loads so the fight starts with 3 items; one throw leaves 2 in
        // both PlayerPrefs and the item text.
        PlayerPrefs.SetInt("item", 3);
        var p = Fight();
        Scenes.buttons["throw"].Click();
        Assert.Equal("Throw", State(p));
        Host.Run(0.12f);
        Assert.Equal(2, PlayerPrefs.GetInt("item"));
        Assert.Equal("2", UI_Item.instance.GetComponent<Text>().text);
        Assert.Equal(0.5f, Host.All<Transform>().Find(t => t.name == "Kunai(Clone)").position.x);
        Assert.False(p.isUsingSkill);
        Host.Run(0.2f);
        Assert.Equal("Idle", State(p));
    }

    [Fact]
    public void SuperStateAndBuffSwapTheirValuesAndRestoreThem()
    {
        var p = Fight();
        // Set before the switch so maxTypeAttack can be seen taking it: 3 in the super state, back
        // to 2 after FinishSuperState.
        p.maxTypeAtkInSuperState = 3;
        p.TransformToSuperState();
        Assert.Equal((15f, 1.2f, 4f, 3, 0.7f), (p.moveSpeed, p.attackLength, p.distanceMove, p.maxTypeAttack, p.DELAY_MISS));
        Input.Key(KeyCode.RightArrow);
        Host.Step();
        Assert.Equal(("Attack1Super", 1.2f), (State(p), p.attackLength));
        Host.Run(1f);
        p.FinishSuperState();
        Assert.Equal((10f, 0.8f, 3f, 2, 0.4f), (p.moveSpeed, p.attackLength, p.distanceMove, p.maxTypeAttack, p.DELAY_MISS));
        // BuffAttack doubles atkDamage from 1 to 2, raises moveSpeed and distanceMove to the
        // super-state 15 and 4, and dashes with the FastMove animation.
        p.BuffAttack();
        Input.Key(KeyCode.RightArrow);
        Host.Step();
        Assert.Equal("FastMove", State(p));
        Assert.Equal((2, 15f, 4f), (p.atkDamage, p.moveSpeed, p.distanceMove));
        p.NormalAttack();
        Assert.Equal((1, 10f, 3f, 0f), (p.atkDamage, p.moveSpeed, p.distanceMove, p.percentDefend));
    }

    [Fact]
    public void TutorialDashesMoveEvenWhileBusy()
    {
        var p = Fight();
        p.transform.position = new Vector3(0, 5);
        p.isUsingSkill = true;
        p.MoveRightInTutorial();
        Host.Run(0.4f);
        Assert.Equal(3f, p.transform.position.x);
        p.MoveLeftInTutorial();
        Host.Run(0.4f);
        Assert.Equal(0f, p.transform.position.x);
        // A rotation.y of -1 is a half turn about the y axis, the facing the left dash leaves.
        Assert.Equal(-1f, p.transform.rotation.y);
    }

    [Fact]
    public void AnimationEventHelpersSetTagsFacingAndFlags()
    {
        var p = Fight();
        p.gameObject.SendMessage("ObitoTangHinh");
        Assert.Equal("Dissapear", p.tag);
        p.gameObject.SendMessage("ObitoNormal");
        Assert.Equal("Player", p.tag);
        p.gameObject.SendMessage("SwitchDirection");
        Assert.Equal("left", p.currentDirection);
        // DisableCanGetHit makes the next Die leave health alone; EnableCanGetHit lets the
        // following one take it from 5 to 4.
        p.gameObject.SendMessage("DisableCanGetHit");
        p.Die("left");
        Assert.Equal(5, p.currentHealth);
        p.gameObject.SendMessage("EnableCanGetHit");
        p.Die("left");
        Assert.Equal(4, p.currentHealth);
        p.isUsingSkill = true;
        p.gameObject.SendMessage("PreventIsUsingSkillTrueWhenIdle");
        Assert.False(p.isUsingSkill);
    }
}
