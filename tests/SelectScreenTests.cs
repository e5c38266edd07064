/*
 * Loads the select scene with chosen saved values and presses its buttons by name, checking
 * CharacterSystem, the tutorial state, PlayerPrefs and the sounds played. Browsing covers ids 0 to
 * 21 and wraps at both ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SelectScreenTests : GameTest
{
    static CharacterSystem Select(params string[] saved)
    {
        // Each entry is "key=value", stored as an int before the scene loads: "coin=3500" saves
        // coin as 3500; an entry without '=' fails on the missing second part.
        foreach (var key in saved) PlayerPrefs.SetInt(key.Split('=')[0], int.Parse(key.Split('=')[1]));
        SceneManager.LoadScene(Scenes.Select);
        Host.Step();
        return CharacterSystem.instance;
    }

    static void Click(string button) => Scenes.buttons[button].Click();

    [Fact]
    public void BrowseWrapsBothWaysShowsTheCharacterAndTellsTheTutorial()
    {
        var cs = Select("1=1");
        // Previous from id 0 wraps to 21; the two nexts below then go 21 to 0 to 1.
        Click("previous");
        Assert.Equal(21, CharacterSystem.currentId);
        Assert.Equal("character21", cs.characterImage.sprite.name);
        Assert.Equal("15000", cs.unlockBtnText.text);
        Assert.True(cs.unlockButton.interactable);
        Assert.True(TutorialStateMachine.instance.unlockHint.activeSelf);
        Click("next");
        Click("next");
        Assert.Equal(1, CharacterSystem.currentId);
        // Character 1 was saved as unlocked, so the button shows its name and can't be pressed,
        // where locked 21 showed its price.
        Assert.Equal("Sasori", cs.unlockBtnText.text);
        Assert.False(cs.unlockButton.interactable);
        Assert.Equal(3, Played("clickSound"));
    }

    [Fact]
    public void UnlockPaysSavesAndEndsTheTutorial()
    {
        var cs = Select("coin=3500");
        // Character 0 costs 3000: 3500 leaves 500, and the 2999 of the next test is one short.
        Click("unlock");
        Assert.Equal(1, PlayerPrefs.GetInt("0"));
        Assert.Equal(500, PlayerPrefs.GetInt("coin"));
        Assert.Equal(1, Played("unlockSound"));
        Assert.Equal("Deidara", cs.unlockBtnText.text);
        Assert.False(TutorialStateMachine.instance.isFirstimePlay);
        Assert.Equal(0, PlayerPrefs.GetInt("isFirstimePlay"));
        Assert.False(cs.tryButton.activeSelf);
    }

    [Fact]
    public void UnlockWithTooFewCoinsOnlyClicks()
    {
        var cs = Select("coin=2999");
        Click("unlock");
        Assert.Equal(0, PlayerPrefs.GetInt("0"));
        Assert.Equal(2999, DataScript.coin);
        Assert.Equal(new[] { "clickSound" }, AudioSource.played);
        Assert.True(cs.unlockButton.interactable);
    }

    [Fact]
    public void UnlockAllSavesEveryCharacter()
    {
        var cs = Select();
        cs.UnlockAll();
        for (int id = 0; id <= 21; id++) Assert.True(cs.HasUnlock(id));
    }

    class LoadedAd : AdmobManager
    {
        /// <summary>
        /// Reports a loaded video, so only the other conditions decide whether the try button
        /// shows.
        /// </summary>
        public override bool HasLoadVideo() => true;
    }

    [Fact]
    public void TryButtonShowsForALoadedVideoOnCharacters13And14AndAsksForIt()
    {
        AdmobManager.Instance = new LoadedAd();
        var cs = Select("isFirstimePlay=0");
        Assert.False(cs.tryButton.activeSelf);
        // Thirteen nexts from 0 reach id 13; two more later reach 15, where the button is hidden
        // again.
        for (int i = 0; i < 13; i++) Click("next");
        Assert.True(cs.tryButton.activeSelf);
        Click("try");
        Assert.True(cs.tryPanel.activeSelf);
        Click("yes");
        Assert.False(cs.tryPanel.activeSelf);
        Assert.Equal(AdmobManager.Instance.MODE_TRY_CHAR, AdmobManager.Instance.currentRewardVideoMode);
        Click("try");
        Click("no");
        Assert.False(cs.tryPanel.activeSelf);
        Click("next");
        Click("next");
        Assert.False(cs.tryButton.activeSelf);
    }

    [Fact]
    public void TryButtonStaysHiddenWithoutAVideoOrOnFirstPlay()
    {
        var cs = Select("isFirstimePlay=0");
        for (int i = 0; i < 13; i++) Click("next");
        Assert.False(cs.tryButton.activeSelf);
        // The second load has a loaded video but saves isFirstimePlay as 1, so first play alone
        // must hide the button.
        AdmobManager.Instance = new LoadedAd();
        PlayerPrefs.SetInt("isFirstimePlay", 1);
        cs = Select();
        for (int i = 0; i < 13; i++) Click("next");
        Assert.False(cs.tryButton.activeSelf);
    }

    [Fact]
    public void PlayStartsTheFightWithTheSavedCharacterOnlyWhenUnlocked()
    {
        Select("3=1", "currentId=2");
        Assert.Equal(2, CharacterSystem.currentId);
        // Character 2 is locked, only 3 was saved as unlocked, so play leaves the select scene
        // live.
        Click("play");
        Assert.True(CharacterSystem.instance.gameObject.live);
        Click("next");
        Click("play");
        // Play on unlocked 3 saves it as currentId and takes the select scene out of play at once;
        // the fight's player is there after one step.
        Assert.Equal(3, PlayerPrefs.GetInt("currentId"));
        Assert.False(CharacterSystem.instance.gameObject.live);
        Host.Step();
        Assert.NotNull(PlayerController.Instance);
        Assert.True(PlayerController.Instance.gameObject.live);
    }
}
