/*
 * Presses the skill buttons registered in Scenes.buttons and checks, over time, each skill's
 * animator state, the player's isUsingSkill flag and whether the buttons can be pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SkillTests : GameTest
{
    /// <summary>
    /// Keys join a skill name with a side, as in "skill1 left"; "center" has no side.
    /// </summary>
    static Button Button(string command) => Scenes.buttons[command];

    [Fact]
    public void Skill1ButtonPlaysItsStateLocksThePlayerAndRefreshesOnReturn()
    {
        var p = Fight();
        Button("skill1 left").Click();
        Assert.Equal("Skill1", State(AbstractSkill1.instance));
        Assert.False(Button("skill1 right").interactable);
        // A tap while Skill1 plays must not move the player from x 0.
        Input.Tap(1000, 400);
        Host.Step();
        Assert.Equal(0f, p.transform.position.x);
        Host.Run(0.6f);
        Assert.False(p.isUsingSkill);
        Assert.Equal("Idle", State(AbstractSkill1.instance));
        Assert.True(Button("skill1 right").interactable);
        // The click disables the button; RefreshSkill1Btn must enable it again.
        Button("skill1 left").Click();
        AbstractSkill1.instance.gameObject.SendMessage("RefreshSkill1Btn");
        Assert.True(Button("skill1 left").interactable);
    }

    [Fact]
    public void Skill2ButtonRefreshesAtOnceAndGoesIdleAfterItsDelay()
    {
        var p = Fight();
        AbstractSkill2.instance.delayToReturnIdle = 0.5f;
        Button("skill2 right").Click();
        Assert.Equal("Skill2", State(AbstractSkill2.instance));
        Assert.True(p.isUsingSkill);
        // After 0.6 s the button and player are free, but the state stays Skill2 until
        // delayToReturnIdle 0.5 s more has run.
        Host.Run(0.6f);
        Assert.True(Button("skill2 left").interactable);
        Assert.False(p.isUsingSkill);
        Assert.Equal("Skill2", State(AbstractSkill2.instance));
        Host.Run(0.5f);
        Assert.Equal("Idle", State(AbstractSkill2.instance));
    }

    [Fact]
    public void ASkillStopsThePendingReturnsOfTheOthers()
    {
        Fight();
        AbstractSkill2.instance.delayToReturnIdle = 0.5f;
        Button("skill2 right").Click();
        Host.Run(0.6f);
        // Starting skill1 while skill2's return to idle is pending must cancel it, so Skill2 is
        // still shown after 1 s.
        Button("skill1 right").Click();
        Host.Run(1f);
        Assert.Equal("Skill2", State(AbstractSkill2.instance));
    }

    [Fact]
    public void Skill3TurnsAndSpawnsItsEffectFacingThePlayersWay()
    {
        var p = Fight();
        p.isUsingSkill = true;
        // UseSkill does nothing while the player is already using a skill.
        AbstractSkill3.instance.UseSkill();
        Assert.Equal("Idle", State(AbstractSkill3.instance));
        p.isUsingSkill = false;
        Button("skill3 left").Click();
        Assert.Equal("left", p.currentDirection);
        Assert.Equal("Skill3", State(AbstractSkill3.instance));
        Host.Run(0.24f);
        // A quaternion y of -1 is a half turn, matching the left facing.
        Assert.Equal(-1f, Host.All<BuuLeg>().Find(l => l.name == "BuKheEffect(Clone)").transform.rotation.y);
        Assert.Equal(1, Played("blastSound"));
        Host.Run(0.3f);
        Assert.False(p.isUsingSkill);
        Assert.True(Button("skill3 right").interactable);
    }

    [Fact]
    public void CentreButtonUsesTheCentreSkillUntilItsReturn()
    {
        var p = Fight();
        Button("center").Click();
        Assert.Equal("SkillCenter", State(AbstractSkillCenter.instance));
        Assert.True(p.isUsingSkill);
        Assert.False(Button("center").interactable);
        Host.Run(0.6f);
        Assert.True(Button("center").interactable);
        Assert.False(p.isUsingSkill);
        Assert.Equal("Idle", State(AbstractSkillCenter.instance));
    }

    [Fact]
    public void ControlSkillBtnScriptHidesAndShowsTheSkillButtons()
    {
        Fight();
        var control = Host.All<ControlSkillBtnScript>()[0];
        control.DeactiveSkillBtn();
        Assert.False(Button("skill2 left").gameObject.activeSelf);
        control.ActiveSkillBtn();
        Assert.True(Button("center").gameObject.activeSelf);
    }
}
