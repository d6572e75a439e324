/*
 * Builds a story scene by hand: Anna with her dress sprites, face and child objects, the
 * out-of-coins popup, the dress selection panel with its price and dot children, and a flowchart
 * block stopped on its first Waiting command. Turning the panel on pauses the game and opens the
 * selection on the free outfit. Increment and Decrement step through the outfits and dress Anna in
 * each one, and Choose either shows the popup or charges for the outfit, closes the panel and
 * moves the block to its second command. The static pause and selection flags are reset in
 * BuildStoryScene because they outlive a test.
 */
using Fungus;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The story scene's in-game dress selection, opened while a story block waits on the command
/// that showed it. Story 1 has 12 chapters in 3 parts; part 1, chapter 3 is its chapter 3, so
/// Anna's outfits there are AnnaS1C3cheap and AnnaS1C3expensive, priced 25 and 50.
/// </summary>
public class DressSelectionTests : GameTest
{
    /// <summary>The story's command that opened the selection: it waits until the block is moved on.</summary>
    class Waiting : Command
    {
    }

    Character anna;
    SpriteRenderer dress;
    GameObject panel, coinPanel, popup;
    Text description, price;
    /// <summary>
    /// There are four dots for three outfits, so the fourth one must be hidden.
    /// </summary>
    GameObject[] dots = new GameObject[4];
    Block block;
    DressSelectionIngame selection;

    void BuildStoryScene()
    {
        // 12 chapters in 3 parts give 4 a part, so part 1, chapter 3 is story chapter 3, the
        // chapter in the outfit names.
        DynamicConstants.storyChapters = new[] { 12 };
        DynamicConstants.storyParts = new[] { 3 };
        DynamicConstants.DressUnlockValues = new[] { 25, 50 };
        GameConstants.currentStoryNumber = 1;
        GameConstants.currentPlayingStoryPart = 1;
        GameConstants.currentChapterNumber = 3;
        // Both flags are static and would keep their values from an earlier test.
        Pause.isPaused = false;
        DressSelectionIngame.isDressSelectionShowing = false;

        Make("Center").AddComponent<View>();
        Make("SayDialogNarration", Make("DialogBoxes")).AddComponent<SayDialog>();
        GameObject annaObject = Make("Anna", Make("Characters"), false);
        anna = annaObject.AddComponent<Character>();
        Set(anna, "nameText", "Anna");
        annaObject.AddComponent<MoveScale>();
        CharacterClothes clothes = annaObject.AddComponent<CharacterClothes>();
        clothes.dressObject = Make("Dress", annaObject);
        dress = clothes.dressObject.AddComponent<SpriteRenderer>();
        clothes.defaultDresses = new[] { new Sprite { name = "AnnaS1dress" } };
        // The third sprite belongs to the branch chapter used later, and the selection finds each
        // outfit by its name.
        clothes.otherDresses = new[] { new Sprite { name = "AnnaS1C3cheap" }, new Sprite { name = "AnnaS1C3expensive" }, new Sprite { name = "AnnaS1C2_1cheap" } };
        GameObject face = Make("Face", annaObject);
        ExpressionChange expression = face.AddComponent<ExpressionChange>();
        expression.mood = Make("Mood", face);
        expression.mood.AddComponent<SpriteRenderer>();
        expression.expressions = new[] { Make("Calm", face), Make("Happy", face) };
        // The selection looks for Highlights among Anna's children, so it has to exist.
        Make("Highlights", annaObject);
        Make("Mask", annaObject);
        annaObject.SetActive(true);
        Make("Stage").AddComponent<CharacterManagement>();

        popup = Make("OutOfCoinsPopup", null, false);
        Make("Story").AddComponent<StoryScript>().outOfCoinsPopup = popup;

        panel = Make("DressSelection", null, false);
        selection = panel.AddComponent<DressSelectionIngame>();
        selection.selectedCharacter = anna;
        selection.parent = panel;
        // Three outfits: the free default, the cheap one and the expensive one.
        selection.Clothes = 3;
        selection.descriptionText = description = Make("Description", panel).AddComponent<Text>();
        description.gameObject.AddComponent<TextLocalize>();
        selection.CoinPanel = coinPanel = Make("CoinPanel", panel);
        price = Make("Price", coinPanel).AddComponent<Text>();
        selection.bottomScroller = Make("Scroller", panel);
        for (int i = 0; i < dots.Length; i++)
        {
            dots[i] = Make("Dot", selection.bottomScroller);
            dots[i].AddComponent<Image>();
            Make("Inner", dots[i]).AddComponent<Image>();
        }

        GameObject flow = Make("Flowchart");
        Flowchart flowchart = flow.AddComponent<Flowchart>();
        block = flow.AddComponent<Block>();
        block.CommandList.Add(flow.AddComponent<Waiting>());
        block.CommandList.Add(flow.AddComponent<Waiting>());
        // The frame comes before the block is run, so the block then stops on its first Waiting
        // command until the selection moves it on.
        Host.Frame();
        flowchart.ExecuteBlock(block);
    }

    [Fact]
    public void ChoosingAPaidOutfit_ShortOfCoinsShowsThePopup_ElseChargesOnceAndMovesTheBlockOn()
    {
        BuildStoryScene();
        StoreConstants.totalCoins = 10;

        panel.SetActive(true);
        Assert.True(Pause.isPaused);
        Assert.True(DressSelectionIngame.isDressSelectionShowing);
        Assert.False(anna.gameObject.activeSelf);
        // The cheap outfit, next to the free one it opens on, is worn, with its price and its name
        // as the description key.
        selection.Increment();
        Assert.Equal("AnnaS1C3cheap", dress.sprite.name);
        Assert.Equal("AnnaS1C3cheap", description.GetComponent<TextLocalize>().key);
        Assert.True(coinPanel.activeSelf);
        Assert.Equal("25", price.text);
        // Anna stays hidden for a second after a change; she is still hidden at 0.5 s and shown at
        // 1 s, at half scale and without highlights.
        Host.Frame(0.5f);
        Assert.False(anna.gameObject.activeSelf);
        Host.Frame(0.5f);
        Assert.True(anna.gameObject.activeSelf);
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), anna.transform.localScale);
        Assert.False(anna.transform.Find("Highlights").gameObject.activeSelf);

        // 10 coins are fewer than the price of 25, so only the popup opens: nothing is charged,
        // and the panel and pause stay.
        selection.Choose();
        Assert.True(popup.activeSelf);
        Assert.Equal(10, StoreConstants.totalCoins);
        Assert.True(panel.activeSelf);
        Assert.True(Pause.isPaused);

        popup.SetActive(false);
        StoreConstants.totalCoins = 100;
        selection.Choose();
        // 100 - 25 = 75; the purchase keeps the outfit, restores highlights, ends the pause,
        // closes the panel and, after a frame, leaves the block on command 1.
        Assert.Equal(75, StoreConstants.totalCoins);
        Assert.False(popup.activeSelf);
        Assert.Equal("AnnaS1C3cheap", dress.sprite.name);
        Assert.True(anna.transform.Find("Highlights").gameObject.activeSelf);
        Assert.False(Pause.isPaused);
        Assert.False(DressSelectionIngame.isDressSelectionShowing);
        Assert.False(panel.activeSelf);
        Host.Frame();
        Assert.Equal(1, block.ActiveCommand.CommandIndex);

        // Bought once, it is free from then on.
        panel.SetActive(true);
        selection.Increment();
        // Once the outfit is owned, no price is shown and choosing it again charges nothing.
        Assert.False(coinPanel.activeSelf);
        selection.Choose();
        Assert.Equal(75, StoreConstants.totalCoins);

        // So is one bought in a branch chapter: chapter 4, taken as branch 1 of chapter 2, where
        // the branch outfit shown is the one worn.
        GameConstants.currentChapterNumber = 4;
        // Chapter 4 is recorded as a branch of chapter 2, and chapter 2 as branch 1, so the outfit
        // for this chapter comes from chapter 2, branch 1.
        Prime31.P31Prefs.setInt("S1C4parallelof", 2);
        Prime31.P31Prefs.setInt("S1C2parallel", 1);
        panel.SetActive(true);
        selection.Increment();
        Assert.Equal("AnnaS1C2_1cheap", dress.sprite.name);
        Assert.Equal("AnnaS1C2_1cheap", description.GetComponent<TextLocalize>().key);
        Assert.True(coinPanel.activeSelf);
        selection.Choose();
        // The branch outfit is priced 25 (75 to 50) and is free afterwards.
        Assert.Equal(50, StoreConstants.totalCoins);
        Assert.Equal("AnnaS1C2_1cheap", dress.sprite.name);
        panel.SetActive(true);
        selection.Increment();
        Assert.False(coinPanel.activeSelf);
        selection.Choose();
        Assert.Equal(50, StoreConstants.totalCoins);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Outfits_WrapBothWays_TheFreeOneWearsTheDefaultDressAndCostsNothing()
    {
        BuildStoryScene();
        panel.SetActive(true);
        // Decrementing from the free outfit wraps to the last one, the expensive outfit at 50.
        selection.Decrement();
        Assert.Equal("AnnaS1C3expensive", dress.sprite.name);
        Assert.Equal("50", price.text);
        Assert.Equal(Color.white, dots[2].GetComponent<Image>().color);
        // The dot for the current outfit turns white, while dot 1 shows the colour 232, 58, 76.
        Assert.Equal((Color)new Color32(232, 58, 76, 255), dots[1].GetComponent<Image>().color);
        Assert.False(dots[3].activeSelf);

        selection.Increment();
        Assert.Equal("AnnaS1dress", dress.sprite.name);
        // The free outfit wears the default dress, and its description shows the default key with
        // no price panel.
        Assert.Equal("AnnaS1C3default", description.text);
        Assert.False(coinPanel.activeSelf);
        selection.Decrement();
        Assert.Equal("AnnaS1C3expensive", dress.sprite.name);
        selection.Increment();
        selection.Choose();
        // Choosing the free outfit leaves the balance at 0 and closes the panel.
        Assert.Equal(0, StoreConstants.totalCoins);
        Assert.False(panel.activeSelf);
    }
}
