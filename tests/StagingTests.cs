using Fungus;
using UnityEngine;
using Xunit;

/// <summary>
/// The story scene's stage ("Center" view at x 2, characters with MoveScale under
/// "Characters", dialog boxes under "DialogBoxes") driven line by line as the story's commands do.
/// </summary>
public class StagingTests : GameTest
{
    GameObject boxes;

    Character[] BuildStage(params string[] names)
    {
        GameObject center = Make("Center");
        center.AddComponent<View>();
        center.transform.localPosition = new Vector3(2f, 0, 0);
        // Off the origin, so a tween that moved local instead of world positions would show.
        GameObject characters = Make("Characters");
        characters.transform.localPosition = new Vector3(0, 1f, 0);
        Character[] cast = new Character[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            GameObject go = Make(names[i], characters);
            cast[i] = go.AddComponent<Character>();
            Set(cast[i], "nameText", names[i]);
            go.AddComponent<MoveScale>();
        }
        boxes = Make("DialogBoxes");
        foreach (string box in new[] { "SayDialogLeft", "SayDialogRight", "SayDialogNarration", "Portraits" })
        {
            Make(box, boxes).AddComponent<SayDialog>();
        }
        return cast;
    }

    /// <summary>One story line: the count, the listener, then the speaker, in the order the staging needs.</summary>
    static void Line(CharacterManagement stage, int count, Character other, Character talker, string position)
    {
        stage.ChangeNumberofCharacters(count);
        stage.ChangeOtherCharacter(other);
        stage.TalkingCharacter(talker, position);
    }

    static void Line(MoreCharacters stage, int count, Character other, Character talker, string position)
    {
        stage.ChangeNumberofCharacters(count);
        stage.ChangeOtherCharacter(other);
        stage.TalkingCharacter(talker, position);
    }

    static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(System.Math.Abs(expected.x - actual.x) < 0.0001f && System.Math.Abs(expected.y - actual.y) < 0.0001f
            && System.Math.Abs(expected.z - actual.z) < 0.0001f, "expected " + expected + ", got " + actual);
    }

    /// <summary>Shown, at world (x, y, 0) with scale (scaleX, |scaleX|, |scaleX|).</summary>
    static void AssertAt(Character c, float x, float y, float scaleX)
    {
        Assert.True(c.gameObject.activeSelf, c.name + " shown");
        AssertNear(new Vector3(x, y, 0), c.transform.position);
        float size = System.Math.Abs(scaleX);
        AssertNear(new Vector3(scaleX, size, size), c.transform.localScale);
    }

    [Fact]
    public void TwoCharactersBroughtInSwappedAndReplaced_EndInTheirSlotsAfterTheTweens()
    {
        // Height over width 2.0: the smaller figures of tall screens.
        Screen.width = 1080;
        Screen.height = 2160;
        Character[] c = BuildStage("Anna", "Ben", "Cleo", "Dan");
        CharacterManagement stage = Make("Stage").AddComponent<CharacterManagement>();
        Host.Frame();

        Line(stage, 2, c[1], c[0], "left");
        Host.Frame();
        // Halfway through the 0.2 s entrance from the left edge (x -1.6, scale 0.2).
        AssertAt(c[0], -0.1f, -0.35f, -0.275f);

        // They swap before the entrance ends: the new tweens replace the running ones.
        Line(stage, 2, c[0], c[1], "right");
        Host.Frames(3);
        AssertAt(c[1], 2.6f, -0.7f, 0.35f);
        AssertAt(c[0], 1.2f, 0.5f, -0.27f);

        Line(stage, 2, c[3], c[2], "left");
        Host.Frames(3);
        Assert.False(c[0].gameObject.activeSelf);
        Assert.False(c[1].gameObject.activeSelf);
        AssertAt(c[2], 1.4f, -0.7f, -0.35f);
        AssertAt(c[3], 2.8f, 0.5f, 0.27f);

        // The speaker crosses back with a new listener, who stands on the other side.
        Line(stage, 2, c[1], c[2], "right");
        Line(stage, 2, c[0], c[2], "left");
        Host.Frames(3);
        AssertAt(c[2], 1.4f, -0.7f, -0.35f);
        AssertAt(c[0], 2.8f, 0.5f, 0.27f);

        // A new pair replaces one who spoke alone.
        Line(stage, 1, null, c[3], "left");
        Line(stage, 2, c[1], c[0], "right");
        Host.Frames(3);
        Assert.False(c[3].gameObject.activeSelf);
        AssertAt(c[0], 2.6f, -0.7f, 0.35f);
        AssertAt(c[1], 1.2f, 0.5f, -0.27f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OneCharacterLines_EnterReplaceJoinAndLeave_AtWideScreenSizes()
    {
        Screen.width = 1920;
        Screen.height = 1080;
        Character[] c = BuildStage("Anna", "You", "Ben", "Anna");
        CharacterManagement stage = Make("Stage").AddComponent<CharacterManagement>();
        Host.Frame();
        // "you" waits off the left edge, everyone else off the right; the second Anna is not kept.
        Assert.Equal(new Vector3(-3.6f, 0, 0), c[1].transform.localPosition);
        Assert.Equal(new Vector3(3.6f, 0, 0), c[0].transform.localPosition);
        Assert.Equal(3, stage.characters.Count);
        Assert.Same(c[0], stage.characters["Anna"]);
        Assert.False(c[0].gameObject.activeSelf || c[1].gameObject.activeSelf || c[2].gameObject.activeSelf);

        Line(stage, 1, null, c[0], "right");
        Host.Frames(3);
        AssertAt(c[0], 2.7f, -0.9f, 0.4f);

        Line(stage, 1, null, c[1], "left");
        Host.Frames(3);
        Assert.False(c[0].gameObject.activeSelf);
        AssertAt(c[1], 1.3f, -0.9f, -0.4f);

        // The one who spoke becomes the listener on the other side of the new speaker.
        Line(stage, 2, c[1], c[2], "right");
        Host.Frames(3);
        AssertAt(c[1], 1f, 0.3f, -0.3f);
        AssertAt(c[2], 2.7f, -0.9f, 0.4f);

        // Back to one: the listener leaves, the speaker stays.
        Line(stage, 1, null, c[2], "right");
        Host.Frames(3);
        Assert.False(c[1].gameObject.activeSelf);
        AssertAt(c[2], 2.7f, -0.9f, 0.4f);

        stage.NoCharacter();
        Assert.False(c[2].gameObject.activeSelf);
        AssertNear(new Vector3(5.6f, 0, 0), c[2].transform.position);
        AssertNear(new Vector3(0.2f, 0.2f, 0.2f), c[2].transform.localScale);

        // A listener joins the one who goes on speaking, on either side, and is shown.
        Line(stage, 1, null, c[1], "left");
        Line(stage, 2, c[0], c[1], "left");
        Host.Frames(3);
        AssertAt(c[0], 3f, 0.3f, 0.3f);
        stage.NoCharacter();
        Line(stage, 1, null, c[0], "right");
        Line(stage, 2, c[1], c[0], "right");
        Host.Frames(3);
        AssertAt(c[1], 1f, 0.3f, -0.3f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DialogBoxesAndViews_PickedByName_OffscreenViewsFallBackToCenter()
    {
        Character[] c = BuildStage("Anna");
        CharacterManagement stage = Make("Stage").AddComponent<CharacterManagement>();
        Host.Frame();
        for (int i = 0; i < boxes.transform.childCount; i++)
        {
            Assert.False(boxes.transform.GetChild(i).gameObject.activeSelf);
        }
        Assert.Equal("SayDialogLeft", stage.ActiveDialogBox("left").name);
        Assert.Equal("SayDialogRight", stage.ActiveDialogBox("right").name);
        Assert.Equal("SayDialogNarration", stage.ActiveDialogBox(null).name);
        Assert.Equal("SayDialogNarration", stage.ActiveDialogBox("middle").name);

        View center = GameObject.Find("Center").GetComponent<View>();
        View offscreen = Make("OffScreenLeft").AddComponent<View>();
        View garden = Make("Garden").AddComponent<View>();
        garden.transform.localPosition = new Vector3(10f, 0, 0);
        Line(stage, 1, null, c[0], "left");
        stage.ActiveView(garden);
        Assert.Same(garden, stage.activeView);
        // A new view clears the stage, measured from it.
        Assert.False(c[0].gameObject.activeSelf);
        AssertNear(new Vector3(13.6f, 0, 0), c[0].transform.position);
        stage.ActiveView(offscreen);
        Assert.Same(center, stage.activeView);
        stage.ActiveView(garden);
        stage.ActiveView(null);
        Assert.Same(center, stage.activeView);

        stage.ResetAll();
        Assert.Same(center, stage.activeView);
        Assert.Same(c[0], stage.characters["Anna"]);
        Assert.Equal(3, stage.dialogBoxes.Count);
    }

    [Fact]
    public void FixedScales_SetUpOnAwake_PairBroughtInReplacedByANewPairAndSwapped()
    {
        // A tall screen: MoreCharacters keeps its fixed sizes whatever the ratio.
        Screen.width = 1080;
        Screen.height = 2160;
        Character[] c = BuildStage("Anna", "Ben", "Cleo", "Dan");
        MoreCharacters stage = Make("Stage").AddComponent<MoreCharacters>();
        Assert.Equal(4, stage.characters.Count);
        Assert.All(c, x => Assert.False(x.gameObject.activeSelf));
        Assert.Equal("SayDialogRight", stage.ActiveDialogBox("right").name);

        Line(stage, 2, c[1], c[0], "left");
        Host.Frames(3);
        AssertAt(c[0], 1.3f, -0.9f, 0.4f);
        AssertAt(c[1], 3f, 0.3f, 0.3f);

        // The old listener must be known here, or sending it off throws.
        Line(stage, 2, c[3], c[2], "left");
        Host.Frames(3);
        Assert.False(c[0].gameObject.activeSelf);
        Assert.False(c[1].gameObject.activeSelf);
        AssertAt(c[2], 1.3f, -0.9f, 0.4f);
        AssertAt(c[3], 3f, 0.3f, 0.3f);

        Line(stage, 2, c[2], c[3], "right");
        Host.Frames(3);
        AssertAt(c[3], 2.7f, -0.9f, 0.4f);
        AssertAt(c[2], 1f, 0.3f, 0.3f);

        // A listener joins the one who goes on speaking, on either side, and is shown.
        stage.NoCharacter();
        Line(stage, 1, null, c[0], "left");
        Line(stage, 2, c[1], c[0], "left");
        Host.Frames(3);
        AssertAt(c[1], 3f, 0.3f, 0.3f);
        stage.NoCharacter();
        Line(stage, 1, null, c[1], "right");
        Line(stage, 2, c[0], c[1], "right");
        Host.Frames(3);
        AssertAt(c[0], 1f, 0.3f, 0.3f);

        // The speaker crosses with a new listener, who stands on the other side.
        Line(stage, 2, c[2], c[1], "left");
        Host.Frames(3);
        AssertAt(c[1], 1.3f, -0.9f, 0.4f);
        AssertAt(c[2], 3f, 0.3f, 0.3f);

        // A new pair replaces one who spoke alone.
        Line(stage, 1, null, c[3], "right");
        Line(stage, 2, c[1], c[0], "left");
        Host.Frames(3);
        Assert.False(c[3].gameObject.activeSelf);
        AssertAt(c[0], 1.3f, -0.9f, 0.4f);
        AssertAt(c[1], 3f, 0.3f, 0.3f);
        Assert.Empty(Host.Errors);
    }
}
