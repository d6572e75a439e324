/*
 * Builds a character "Anna" as SpriteRenderer layers under an inactive object, attaches the look
 * components with their sprite lists, and then activates the object so they wake with the story
 * state that Anna sets. Tests call the components directly, or through look commands run in a
 * flowchart block via FlowTests.Chart and Run. They check sprite names, enabled flags, colours and
 * saved prefs. Pref keys join the object name, the story S1, a chapter such as C3 or C6 and a
 * suffix, and the tests assert those keys exactly.
 */
using Fungus;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>Outfits, hair, accessories and features, variations and expressions, and the look commands.</summary>
public class LooksTests : GameTest
{
    /// <summary>
    /// A sprite with only a name. The components under test pick and compare sprites by name, so no
    /// texture is needed.
    /// </summary>
    static Sprite S(string name)
    {
        return new Sprite { name = name };
    }

    /// <summary>
    /// A child object of parent with a SpriteRenderer; each look component is handed these child
    /// objects as its slots.
    /// </summary>
    static SpriteRenderer Layer(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<SpriteRenderer>();
    }

    /// <summary>Story 1 of 10 chapters in 2 parts, playing part 1 chapter 3; an inactive character "Anna".</summary>
    static GameObject Anna()
    {
        // Story 1 has 10 chapters in 2 parts, 5 per part. Part 2 chapter 1 therefore counts as
        // chapter 5 + 1 = 6, as the parallel-branch test relies on.
        DynamicConstants.storyChapters = new[] { 10 };
        DynamicConstants.storyParts = new[] { 2 };
        GameConstants.currentStoryNumber = 1;
        GameConstants.currentPlayingStoryPart = 1;
        GameConstants.currentChapterNumber = 3;
        // Created inactive so the components added next are set up before they wake.
        GameObject anna = Make("Anna", null, false);
        anna.AddComponent<Character>();
        return anna;
    }

    static CharacterClothes Clothes(GameObject anna, SpriteRenderer dress)
    {
        CharacterClothes clothes = anna.AddComponent<CharacterClothes>();
        clothes.dressObject = dress.gameObject;
        clothes.defaultDresses = new[] { S("d1"), S("d2") };
        // Holds chapter-3 sprites named by character, story and chapter, branch-2 sprites with the
        // _2 suffix, and a plain "red" for wearing by name.
        clothes.otherDresses = new[] { S("AnnaS1C3cheap"), S("AnnaS1C3expensive"), S("AnnaS1C3_2default"), S("AnnaS1C3_2expensive"), S("red") };
        return clothes;
    }

    [Fact]
    public void Outfits_default_saved_purchase_worn_and_worn_again()
    {
        GameObject anna = Anna();
        SpriteRenderer dress = Layer("Dress", anna);
        CharacterClothes clothes = Clothes(anna, dress);
        anna.SetActive(true);
        Assert.Equal("d1", dress.sprite.name);

        // The number is 1-based here: 2 picks d2, and 2 is what is saved under
        // AnnaS1defaultselecteddress.
        clothes.ChangeDefaultDress(2);
        Assert.Equal("d2", dress.sprite.name);
        Assert.Equal(2, P31Prefs.getInt("AnnaS1defaultselecteddress"));
        // HasDress matches whole names: "re" is not found, though it begins "red".
        Assert.True(clothes.HasDress("red"));
        Assert.False(clothes.HasDress("re"));

        // As these tests use PurchaseDress, 1 is the default, 2 is cheap and 3 is expensive. Here
        // 2 wears "AnnaS1C3cheap" and stores 1 under the chapter-3 bought key.
        clothes.PurchaseDress(2);
        Assert.Equal("AnnaS1C3cheap", dress.sprite.name);
        Assert.Equal(1, P31Prefs.getInt("AnnaS1C3boughtcheap"));
        clothes.ChangeDress("red");
        Assert.Equal("red", dress.sprite.name);
        // Brings back the chapter-3 purchase after "red" was worn by name.
        clothes.WearPurchasedDressFromLevel(3);
        Assert.Equal("AnnaS1C3cheap", dress.sprite.name);
        // No chapter default sprite: the character's default dress.
        clothes.PurchaseDress(1);
        Assert.Equal("d2", dress.sprite.name);

        // The saved default comes back on the next load.
        GameObject again = Anna();
        again.name = "Anna";
        SpriteRenderer dress2 = Layer("Dress", again);
        Clothes(again, dress2);
        again.SetActive(true);
        // d2 here can come only from the pref written by ChangeDefaultDress(2) above; the list
        // alone would start on d1.
        Assert.Equal("d2", dress2.sprite.name);
    }

    [Fact]
    public void Outfits_in_a_parallel_branch_use_the_branch_names_and_keys()
    {
        GameObject anna = Anna();
        // Part 2 chapter 1 is chapter 6, a branch of chapter 3 taken as branch 2.
        GameConstants.currentPlayingStoryPart = 2;
        GameConstants.currentChapterNumber = 1;
        // These prefs make chapter 6 a parallel of chapter 3 taken as branch 2. Names then resolve
        // to the AnnaS1C3_2 sprites, while the bought flag is keyed by the chapter played, C6.
        P31Prefs.setInt("S1C6parallelof", 3);
        P31Prefs.setInt("S1C3parallel", 2);
        SpriteRenderer dress = Layer("Dress", anna);
        CharacterClothes clothes = Clothes(anna, dress);
        anna.SetActive(true);

        clothes.PurchaseDress(1);
        Assert.Equal("AnnaS1C3_2default", dress.sprite.name);
        // The branch's lastchosen key records the pick even when it is the default.
        Assert.Equal("AnnaS1C3_2default", P31Prefs.getString("AnnaS1C3_2lastchosen"));

        // An expensive pick is saved under the branch key and stays worn; bought in the chapter played.
        clothes.PurchaseDress(3);
        Assert.Equal("AnnaS1C3_2expensive", dress.sprite.name);
        Assert.Equal("AnnaS1C3_2expensive", P31Prefs.getString("AnnaS1C3_2lastchosen"));
        Assert.Equal(1, P31Prefs.getInt("AnnaS1C6boughtexpensive"));
        // After "red" is worn, WearPurchasedDress must bring back the saved expensive pick.
        clothes.ChangeDress("red");
        clothes.WearPurchasedDress();
        Assert.Equal("AnnaS1C3_2expensive", dress.sprite.name);
    }

    [Fact]
    public void Hairstyles_saved_default_then_add_by_name_to_slots_and_remove()
    {
        GameObject anna = Anna();
        SpriteRenderer h0 = Layer("Hair0", anna), h1 = Layer("Hair1", anna);
        CharacterHairstyles hair = anna.AddComponent<CharacterHairstyles>();
        hair.hairstylesGameObject = new[] { h0.gameObject, h1.gameObject };
        hair.hairstyles = new[] { S("plain"), S("bun"), S("long_bun") };
        // Three sprites and two slots; the saved default 2 shows "bun", the second sprite, so this
        // pref is 1-based.
        P31Prefs.setInt("AnnaS1defaultselectedhair", 2);
        anna.SetActive(true);
        Assert.Equal("bun", h0.sprite.name);

        // Substring match, the last one wins; no match takes the first.
        hair.AddHairstyle("bun");
        Assert.Equal("long_bun", h0.sprite.name);
        // "curly" matches nothing, so slot 1 gets the first sprite, "plain", and its renderer is
        // enabled.
        hair.AddHairstyle(1, "curly");
        Assert.Equal("plain", h1.sprite.name);
        Assert.True(h1.enabled);

        // Removing a slot clears its sprite and disables its renderer, and other slots keep what
        // they show.
        hair.RemoveHairstyle(1);
        Assert.Null(h1.sprite);
        Assert.False(h1.enabled);
        Assert.Equal("long_bun", h0.sprite.name);
        hair.RemoveAllHairstyles();
        Assert.False(h0.enabled);

        // A new default is shown again.
        hair.ChangeDefaultHairStyle(1);
        Assert.True(h0.enabled);
        Assert.Equal("plain", h0.sprite.name);
    }

    [Fact]
    public void Accessories_and_features_add_by_name_to_slots_and_remove()
    {
        GameObject anna = Anna();
        SpriteRenderer a0 = Layer("Acc0", anna), a1 = Layer("Acc1", anna), f0 = Layer("Face0", anna), f1 = Layer("Face1", anna);
        CharacterAccessories accessories = anna.AddComponent<CharacterAccessories>();
        accessories.accessoriesGameObject = new[] { a0.gameObject, a1.gameObject };
        accessories.accessories = new[] { S("hat"), S("glasses") };
        CharacterFacialFeatures features = anna.AddComponent<CharacterFacialFeatures>();
        features.featuresGameObject = new[] { f0.gameObject, f1.gameObject };
        features.features = new[] { S("eye"), S("eyebrow"), S("freckles") };
        anna.SetActive(true);

        // "glass" matches "glasses" and goes to slot 0 by default. "none" matches nothing, so slot
        // 1 takes the first accessory, "hat".
        accessories.AddAccessory("glass");
        accessories.AddAccessory(1, "none");
        Assert.Equal("glasses", a0.sprite.name);
        Assert.Equal("hat", a1.sprite.name);
        accessories.RemoveAccessory(0);
        Assert.False(a0.enabled);
        accessories.RemoveAllAccessories();
        Assert.False(a1.enabled);

        // "eye" matches both "eye" and "eyebrow", and the last match, "eyebrow", wins.
        features.AddFeature("eye");
        features.AddFeature(1, "freckles");
        Assert.Equal("eyebrow", f0.sprite.name);
        Assert.Equal("freckles", f1.sprite.name);
        features.RemoveFeature(1);
        Assert.Null(f1.sprite);
        features.RemoveAllFeatures();
        Assert.False(f0.enabled);
    }

    [Fact]
    public void Variations_tint_or_swap_the_body_and_one_expression_shows_its_mood_colour()
    {
        GameObject anna = Anna();
        SpriteRenderer body = Layer("Body", anna), happy = Layer("Happy", anna), sad = Layer("Sad", anna);
        SpriteRenderer mood = Layer("Mood", anna);
        CharacterVariants variants = anna.AddComponent<CharacterVariants>();
        variants.expressions = new[] { happy.gameObject, sad.gameObject };
        // Each variation lists one sprite per expression object, in the same order as the
        // expressions array.
        variants.characterVariations = new[]
        {
            new CharacterVariationsList { expressions = new[] { S("happyA"), S("sadA") } },
            new CharacterVariationsList { expressions = new[] { S("happyB"), S("sadB") } }
        };
        variants.body = body.gameObject;
        variants.bodyColorVariations = new[] { Color.white, Color.black };
        variants.bodyTypeVariations = new[] { S("slim"), S("tall") };
        ExpressionChange expression = anna.AddComponent<ExpressionChange>();
        expression.mood = mood.gameObject;
        expression.expressions = new[] { happy.gameObject, sad.gameObject };
        // The saved body 2 picks variation index 1, the B sprites, and the second colour, black,
        // when the object wakes.
        P31Prefs.setInt("AnnaS1defaultselectedbody", 2);
        anna.SetActive(true);
        Assert.Equal("happyB", happy.sprite.name);
        Assert.Equal("sadB", sad.sprite.name);
        Assert.Equal(Color.black, body.color);

        // With a body number the sprite is swapped, not tinted; past the end the body stays.
        variants.ChangeCharacterVariation(0, 1);
        // Body 1 is index 1, "tall". Body 5 is past the two sprites, so this call leaves "tall" in
        // place, and the colour stays black.
        variants.ChangeCharacterVariation(0, 5);
        Assert.Equal("happyA", happy.sprite.name);
        Assert.Equal("tall", body.sprite.name);
        Assert.Equal(Color.black, body.color);

        // Only the second expression object stays active, and the mood layer takes the colour
        // asserted for it.
        expression.ChangeExpression(1);
        Assert.False(happy.gameObject.activeSelf);
        Assert.True(sad.gameObject.activeSelf);
        Assert.Equal(new Color(0f, 143 / 255f, 1f, 1f), mood.color);
    }

    /// <summary>
    /// Sets the character first, then reads fields as alternating name and value, so callers pass
    /// them in pairs.
    /// </summary>
    static T Look<T>(GameObject fc, GameObject character, params object[] fields) where T : Command
    {
        T command = fc.AddComponent<T>();
        Set(command, "character", character.GetComponent<Character>());
        for (int i = 0; i < fields.Length; i += 2)
        {
            Set(command, (string)fields[i], fields[i + 1]);
        }
        return command;
    }

    [Fact]
    public void Look_commands_in_a_running_block_apply_their_branch_and_the_block_goes_on()
    {
        GameObject anna = Anna();
        SpriteRenderer dress = Layer("Dress", anna), hair = Layer("Hair", anna), acc0 = Layer("Acc0", anna), acc1 = Layer("Acc1", anna), face = Layer("Face", anna);
        Clothes(anna, dress);
        CharacterHairstyles hairstyles = anna.AddComponent<CharacterHairstyles>();
        hairstyles.hairstylesGameObject = new[] { hair.gameObject };
        hairstyles.hairstyles = new[] { S("plain"), S("bun") };
        CharacterAccessories accessories = anna.AddComponent<CharacterAccessories>();
        accessories.accessoriesGameObject = new[] { acc0.gameObject, acc1.gameObject };
        accessories.accessories = new[] { S("glasses"), S("hat") };
        CharacterFacialFeatures features = anna.AddComponent<CharacterFacialFeatures>();
        features.featuresGameObject = new[] { face.gameObject };
        features.features = new[] { S("eye"), S("freckles") };
        anna.SetActive(true);
        GameObject fc = FlowTests.Chart();

        // Each sets a lower-precedence option too, which must not apply.
        Block block = FlowTests.Run(fc,
            Look<ChangeCharacterClothes>(fc, anna, "clothes", "red"),
            Look<ChangeCharacterHairstyle>(fc, anna, "hairstyle", "bun"),
            Look<ChangeCharacterAccessory>(fc, anna, "accessory", "hat", "isMultiple", true, "accessoryPlacement", 1),
            Look<ChangeCharacterFeature>(fc, anna, "feature", "freckles"),
            Look<ChangeCharacterFeature>(fc, anna, "feature", "eye", "removeAll", true),
            Look<ChangeCharacterHairstyle>(fc, anna, "hairstyle", "bun", "removeAll", true));
        // The block having finished after these frames shows that every one of the six commands
        // let it go on.
        Host.Frames(10);

        Assert.False(block.IsExecuting());
        // The accessory with isMultiple lands in placement 1 and leaves slot 0 empty. The
        // removeAll commands win over the names they also carry, so the face sprite is null and
        // the hair renderer is off.
        Assert.Equal("red", dress.sprite.name);
        Assert.Equal("hat", acc1.sprite.name);
        Assert.Null(acc0.sprite);
        Assert.Null(face.sprite);
        Assert.False(hair.enabled);
    }

    [Fact]
    public void ChangeCharacterClothes_prefers_a_purchased_dress_then_a_name_then_the_default()
    {
        GameObject anna = Anna();
        SpriteRenderer dress = Layer("Dress", anna);
        Clothes(anna, dress);
        anna.SetActive(true);
        // With levelPurchasedIn 3, a purchased look wears this saved choice for chapter 3 in place
        // of "red".
        P31Prefs.setString("AnnaS1C3lastchosen", "AnnaS1C3expensive");
        GameObject fc = FlowTests.Chart();

        FlowTests.Run(fc, Look<ChangeCharacterClothes>(fc, anna, "clothes", "red", "isPurchased", true, "levelPurchasedIn", 3));
        Host.Frames(2);
        Assert.Equal("AnnaS1C3expensive", dress.sprite.name);

        // Level 0 ignores isPurchased.
        FlowTests.Run(fc, Look<ChangeCharacterClothes>(fc, anna, "clothes", "red", "isPurchased", true));
        Host.Frames(2);
        Assert.Equal("red", dress.sprite.name);

        // An empty name falls back to the first default dress, d1.
        FlowTests.Run(fc, Look<ChangeCharacterClothes>(fc, anna, "clothes", ""));
        Host.Frames(2);
        Assert.Equal("d1", dress.sprite.name);
    }
}
