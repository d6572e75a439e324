/*
 * Builds a flowchart object with Chart, puts commands on that object, and starts them as a new
 * block with Run. Each test then lets frames pass through Host and checks what the commands
 * changed: the background sprite, flowchart variables read from prefs, message text under Canvas,
 * the interstitial log line and pause flag, and the story text under auto play. Pref attaches a
 * prefs-reading command and writes its key through the base class's reflective Set. LooksTests
 * reuses Chart and Run, so both are internal static.
 */
using Fungus;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Background, flow and prefs commands, and auto play: commands run in a block.</summary>
public class FlowTests : GameTest
{
    /// <summary>
    /// The Flowchart component sits on the returned object so Run can find it with GetComponent;
    /// commands and blocks are added to this same object.
    /// </summary>
    internal static GameObject Chart()
    {
        GameObject fc = Make("Flowchart");
        fc.AddComponent<Flowchart>();
        return fc;
    }

    /// <summary>A new block on the flowchart's object holding the commands, started.</summary>
    internal static Block Run(GameObject fc, params Command[] commands)
    {
        // Every call adds another Block component to the same object. Running twice, as the
        // background test does, leaves earlier blocks in place and starts only the new one.
        Block block = fc.AddComponent<Block>();
        // Commands run in the order passed; callers create them with AddComponent on the
        // flowchart's object before passing them.
        block.CommandList.AddRange(commands);
        fc.GetComponent<Flowchart>().ExecuteBlock(block);
        return block;
    }

    static T Pref<T>(GameObject fc, string key) where T : Command
    {
        // The key goes into the non-public field playerPrefKey. The tests then read the flowchart
        // variable of the same name, so the key also names the variable.
        T command = fc.AddComponent<T>();
        Set(command, "playerPrefKey", key);
        return command;
    }

    [Fact]
    public void ChangeBGTo_takes_the_named_background_else_the_direct_sprite()
    {
        // "street" is in the list and "beach" is not, so the second command is the one that must
        // fall back to its direct sprite.
        Make("Backgrounds").AddComponent<AllBackgrounds>().BGs = new[] { new Sprite { name = "park" }, new Sprite { name = "street" } };
        SpriteRenderer bg = Make("Background").AddComponent<SpriteRenderer>();
        GameObject fc = Chart();
        ChangeBGTo byName = fc.AddComponent<ChangeBGTo>();
        byName.backGroundName = "street";
        // Both commands carry a direct sprite named "direct", so the first assertion shows the
        // named lookup wins over it.
        Set(byName, "BackGround", new Sprite { name = "direct" });
        ChangeBGTo direct = fc.AddComponent<ChangeBGTo>();
        direct.backGroundName = "beach";
        Set(direct, "BackGround", new Sprite { name = "direct" });

        Block block = Run(fc, byName);
        Host.Frames(2);
        Assert.Equal("street", bg.sprite.name);
        // The block no longer executing shows the command let the block go on after the swap.
        Assert.False(block.IsExecuting());

        Run(fc, direct);
        Host.Frames(2);
        Assert.Equal("direct", bg.sprite.name);
    }

    [Fact]
    public void Break_leaves_the_While_past_its_End_and_falls_through_outside_it()
    {
        // The pref is set before the block runs. If the second Break stopped the block, "after"
        // would never be read and would not equal 5.
        P31Prefs.setInt("after", 5);
        GameObject fc = Chart();
        // While, Break, End: the loop is left; the second Break is past the End, so it goes on.
        Block block = Run(fc, fc.AddComponent<While>(), fc.AddComponent<Break>(), fc.AddComponent<End>(),
            fc.AddComponent<Break>(), Pref<GetPlayerPrefValueInt>(fc, "after"));
        Host.Frames(10);

        Assert.False(block.IsExecuting());
        Assert.Equal(5, fc.GetComponent<Flowchart>().GetIntegerVariable("after"));
    }

    [Fact]
    public void GetPlayerPrefValue_copies_prefs_into_same_named_variables_and_leaves_missing_ones()
    {
        // Mixes the P31Prefs wrapper with PlayerPrefs itself; the float command must see a value
        // written straight through PlayerPrefs.
        P31Prefs.setInt("lives", 3);
        PlayerPrefs.SetFloat("speed", 1.5f);
        P31Prefs.setString("hero", "Zoe");
        GameObject fc = Chart();
        Flowchart flowchart = fc.GetComponent<Flowchart>();
        // These variables have no matching pref, and the asserts at the end require them
        // unchanged.
        flowchart.SetIntegerVariable("noInt", 7);
        flowchart.SetFloatVariable("noFloat", 2.5f);
        flowchart.SetStringVariable("noString", "keep");

        Run(fc, Pref<GetPlayerPrefValueInt>(fc, "lives"), Pref<GetPlayerPrefValueFloat>(fc, "speed"),
            Pref<GetPlayerPrefValueString>(fc, "hero"), Pref<GetPlayerPrefValueInt>(fc, "noInt"),
            Pref<GetPlayerPrefValueFloat>(fc, "noFloat"), Pref<GetPlayerPrefValueString>(fc, "noString"));
        Host.Frames(8);

        Assert.Equal(3, flowchart.GetIntegerVariable("lives"));
        Assert.Equal(1.5f, flowchart.GetFloatVariable("speed"));
        Assert.Equal("Zoe", flowchart.GetStringVariable("hero"));
        Assert.Equal(7, flowchart.GetIntegerVariable("noInt"));
        Assert.Equal(2.5f, flowchart.GetFloatVariable("noFloat"));
        Assert.Equal("keep", flowchart.GetStringVariable("noString"));
    }

    /// <summary>
    /// A named object holding a TextDialog with a child Text reading "hi"; parent and active let a
    /// test place it under Canvas, hidden, or at the root.
    /// </summary>
    static TextDialog Bubble(string name, GameObject parent, bool active)
    {
        GameObject bubble = Make(name, parent, active);
        Make("Text", bubble).AddComponent<Text>().text = "hi";
        return bubble.AddComponent<TextDialog>();
    }

    [Fact]
    public void ClearTextMessages_empties_and_removes_the_messages_under_Canvas()
    {
        GameObject canvas = Make("Canvas");
        TextDialog shown = Bubble("Message1", canvas, true);
        TextDialog hidden = Bubble("Message2", canvas, false);
        // Message3 has no parent, so it is outside Canvas and must keep its text and survive.
        TextDialog elsewhere = Bubble("Message3", null, true);
        // The Text references are taken first because the dialogs are expected to be destroyed;
        // passing true also finds the child of the inactive Message2.
        Text shownText = shown.GetComponentInChildren<Text>(true);
        Text hiddenText = hidden.GetComponentInChildren<Text>(true);
        GameObject fc = Chart();

        Block block = Run(fc, fc.AddComponent<ClearTextMessages>());
        Host.Frames(2);

        Assert.Equal("", shownText.text);
        Assert.Equal("", hiddenText.text);
        // Unity's overloaded == reports a destroyed component as null, which is how removal is
        // checked.
        Assert.True(shown == null && hidden == null);
        Assert.Equal("hi", elsewhere.GetComponentInChildren<Text>().text);
        Assert.False(elsewhere == null);
        Assert.False(block.IsExecuting());
    }

    static bool InterstitialShown()
    {
        // The interstitial line in Host.Log is the only sign of a shown ad that these tests check.
        return Host.Log.Contains("IronSource: interstitial shown");
    }

    [Fact]
    public void CheckForInterstitals_shows_the_interstitial_after_one_second_only_when_allowed()
    {
        // A fresh helper is added after the singleton is cleared, and one frame passes before any
        // command looks for it.
        RALVENIXAdHelper.instance = null;
        GameConstants.isInterstitialLoaded = false;
        Pause.isPaused = true;
        Make("Ads").AddComponent<RALVENIXAdHelper>();
        Host.Frame();
        GameObject fc = Chart();

        // Too soon since the last one: nothing, and the pause stays.
        RALVENIXAdHelper.interstitialTimer = 0f;
        Run(fc, fc.AddComponent<CheckForInterstitals>());
        Host.Frames(20);
        Assert.False(InterstitialShown());
        Assert.True(Pause.isPaused);

        // Bought: never.
        GameConstants.isIAPBought = true;
        RALVENIXAdHelper.interstitialTimer = 100f;
        Run(fc, fc.AddComponent<CheckForInterstitals>());
        Host.Frames(20);
        Assert.False(InterstitialShown());
        Assert.True(Pause.isPaused);

        GameConstants.isIAPBought = false;
        // With the timer still at 100 and the purchase flag cleared, the pause is lifted as soon
        // as Run starts the block. The ad line appears only after more than a second: 0.5 s is not
        // enough, but 0.5 + 0.6 = 1.1 s is.
        Run(fc, fc.AddComponent<CheckForInterstitals>());
        Assert.False(Pause.isPaused);
        Host.Frame(0.5f);
        Assert.False(InterstitialShown());
        Host.Frame(0.6f);
        Assert.True(InterstitialShown());
    }

    [Fact]
    public void AutoPlay_lets_lines_go_by_and_stop_brings_back_each_line_and_the_click()
    {
        GameObject box = Make("SayDialog");
        SayDialog say = box.AddComponent<SayDialog>();
        Text line = Make("StoryText", box).AddComponent<Text>();
        GameObject fc = Chart();
        SayDialogEdit hello = fc.AddComponent<SayDialogEdit>();
        hello.storyText = "Hello";
        SayDialogEdit bye = fc.AddComponent<SayDialogEdit>();
        bye.storyText = "Bye";
        AutoPlay autoPlay = Make("AutoPlay").AddComponent<AutoPlay>();

        // Auto play starts before the block, so both lines pass with no NextLine call; the text
        // left showing is "Bye " with a trailing space.
        autoPlay.StartAutoPlay();
        Block block = Run(fc, hello, bye);
        Host.Frames(40);
        Assert.False(block.IsExecuting());
        Assert.Equal("Bye ", line.text);

        // Stopping must bring each command's storyText back to exactly what it was set to.
        // Rerunning the same block then waits on the first line.
        autoPlay.StopAutoPlay();
        Assert.Equal("Hello", hello.storyText);
        Assert.Equal("Bye", bye.storyText);
        fc.GetComponent<Flowchart>().ExecuteBlock(block);
        Host.Frames(40);
        Assert.Equal("Hello", line.text);
        // ActiveCommand still being hello after 40 frames shows the block is waiting for a click,
        // which NextLine gives.
        Assert.Same(hello, block.ActiveCommand);
        say.NextLine();
        Host.Frames(3);
        Assert.Equal("Bye", line.text);
        say.NextLine();
        Host.Frames(3);
        Assert.False(block.IsExecuting());
    }
}
