/*
 * Plays the intro, Start, Home and Loading scenes, checking scene changes, saved preferences, the
 * mute toggle and the loading progress. HostTests sends malformed commands and checks that each
 * one logs a message and changes no scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void IntroSkipAndAnimationEndLoadStart()
    {
        // Both the skip click and the intro's GoToNextScene event load Start, so each route is
        // tested from a fresh start.
        Start("Start_new");
        Do("click Canvas/Skip");
        Assert.Equal("Start", Engine.SceneName);
        Start("Start_new");
        Do("event Intro GoToNextScene");
        Assert.Equal("Start", Engine.SceneName);
    }

    [Fact]
    public void StartGrantsCoinsOnceAndOpensHomeBehindTheMask()
    {
        Start("Start");
        // Opening Start saves versionkey 2 and 25 coins. Restarting with 3 coins keeps them at 3,
        // so the grant happens only once.
        Assert.Equal(2, PlayerPrefs.GetInt("versionkey"));
        Assert.Equal(25, PlayerPrefs.GetInt("ReviveCoin"));
        Assert.False(Find("Canvas/Mask").activeSelf);
        Do("click Canvas/StartBtn");
        Assert.True(Find("Canvas/Mask").activeSelf);
        Assert.True(Get<Animator>("Canvas/Mask").enabled);
        // The mask is hidden by 1.9 seconds after its event, but Home loads only at 2 seconds.
        Do("event Canvas/Mask mask", "wait 1.9");
        Assert.False(Find("Canvas/Mask").activeSelf);
        Assert.Equal("Start", Engine.SceneName);
        Do("wait 0.1");
        Assert.Equal("Home", Engine.SceneName);
        PlayerPrefs.SetInt("ReviveCoin", 3);
        Start("Start");
        Assert.Equal(3, PlayerPrefs.GetInt("ReviveCoin"));
    }

    [Fact]
    public void HomeMutesMusicAndOpensLoading()
    {
        Start("Home");
        Assert.Equal("声音", Get<Image>("Canvas/Voice").sprite.name);
        Do("click Canvas/Voice");
        Assert.True(Get<AudioSource>("HomePC").mute);
        Assert.Equal("声音关", Get<Image>("Canvas/Voice").sprite.name);
        Do("click Canvas/Voice");
        Assert.False(Get<AudioSource>("HomePC").mute);
        Assert.Equal("声音", Get<Image>("Canvas/Voice").sprite.name);
        // After two seconds the mask is shown but no load is pending. The async load of Loading
        // begins 0.1 seconds later and finishes 0.3 seconds after that.
        Do("click Canvas/LV1", "wait 2");
        Assert.True(Find("Canvas/Mask").activeSelf);
        Assert.Null(Engine.pendingAsync);
        Do("wait 0.1");
        Assert.Equal("Loading", Engine.pendingAsync.scene);
        Do("wait 0.3");
        Assert.Equal("Loading", Engine.SceneName);
    }

    [Fact]
    public void LoadingFollowsTheProgressThenOpensTheLevel()
    {
        Start("Loading");
        Assert.Equal("0%", TextOf("Canvas/Text"));
        Do("wait 0.1");
        // After 0.1 seconds the slider is at 0.5 and the label shows 50%. By 0.3 seconds the scene
        // is TestLv3.
        Assert.Equal(0.5f, Get<Slider>("Canvas/Slider").value, 3);
        Assert.Equal("50%", TextOf("Canvas/Text"));
        Do("wait 0.2");
        Assert.Equal("TestLv3", Engine.SceneName);
    }
}

public class HostTests : Play
{
    [Fact]
    public void MistypedCommandsPathsAndKeysGetAMessage()
    {
        Start("Start_new");
        // Commands cover an unknown verb, a missing path, an unknown key, a non-numeric wait, too
        // few arguments and an object without an active button.
        Do("jump", "click Canvas/Nowhere", "key Q", "wait soon", "enter Canvas", "click Intro");
        Assert.Contains(Host.Help, log.ToString());
        Assert.Contains("no object at Canvas/Nowhere", log.ToString());
        Assert.Contains("unknown key Q", log.ToString());
        Assert.Contains("wait needs seconds", log.ToString());
        Assert.Contains("enter needs 2 argument(s)", log.ToString());
        Assert.Contains("no active button at Intro", log.ToString());
        Assert.Equal("Start_new", Engine.SceneName);
    }
}
