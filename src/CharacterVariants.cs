/*
 * Swaps a character's look between colour variations: the expression sprites come from the chosen
 * entry of characterVariations, and the body gets that entry's tint or, in the second overload, a
 * body sprite. The choice is a 1-based number kept for each character and story under a preference
 * key ending in "defaultselectedbody". OnEnable restores it, ChangeDefaultVariation stores a new
 * one, and SelectDefaultVariation applies one without storing it; all three go through
 * WearDefaultVariation.
 */
using Prime31;
using UnityEngine;
public class CharacterVariants : MonoBehaviour
{
    [Tooltip("All Expression GameObject of the Character in order")]
    public GameObject[] expressions;
    [Tooltip("All the Color Variations for the Character")]
    public CharacterVariationsList[] characterVariations;
    [Tooltip("Body GameObject for the Character to change the color for")]
    public GameObject body;
    [Tooltip("Body colors for the Character")]
    public Color[] bodyColorVariations;
    [Tooltip("Body types for the Character")]
    public Sprite[] bodyTypeVariations;
    /// <summary>
    /// This is a 1-based choice: 0 and 1 both wear variation index 0, and 3 wears index 2.
    /// </summary>
    int defaultVariation;

    void OnEnable()
    {
        int choice = 0;
        if(P31Prefs.hasKey(this.gameObject.GetComponent<Fungus.Character>().name+"S"+GameConstants.currentStoryNumber +"defaultselectedbody"))
        {
            choice = P31Prefs.getInt(this.gameObject.GetComponent<Fungus.Character>().name+"S"+GameConstants.currentStoryNumber +"defaultselectedbody");
        }
        // A missing key leaves choice at 0. In that case, or for a stored 0 or negative value, 1
        // is written back so the key exists afterwards, while this enable still wears index 0.
        if (choice <= 0)
        {
            choice = 0;
            string key = this.gameObject.GetComponent<Fungus.Character>().name+"S"+GameConstants.currentStoryNumber +"defaultselectedbody";
            P31Prefs.setInt(key, 1);
            PlayerPrefs.Save();
        }
        defaultVariation = choice;
        WearDefaultVariation();
    }

    public void SelectDefaultVariation(int defaultChoice)
    {
        defaultVariation = defaultChoice;
        WearDefaultVariation();
    }

    /// <summary>
    /// Writes the number under the same key OnEnable reads, so the choice survives re-enabling.
    /// </summary>
    public void ChangeDefaultVariation(int defaultChoice)
    {
        defaultVariation = defaultChoice;
        string key = this.gameObject.GetComponent<Fungus.Character>().name+"S"+GameConstants.currentStoryNumber +"defaultselectedbody";
        P31Prefs.setInt(key, defaultChoice);
        PlayerPrefs.Save();
        WearDefaultVariation();
    }

    public void WearDefaultVariation()
    {
        if (defaultVariation > 0)
        {
            ChangeCharacterVariation(defaultVariation - 1);
        }
        else
        {
            ChangeCharacterVariation(0);
        }
    }

    /// <summary>
    /// variationNumber is a 0-based index into characterVariations and bodyColorVariations, and
    /// each variation's expressions array must be at least as long as expressions.
    /// </summary>
    public void ChangeCharacterVariation(int variationNumber)
    {
        for (int i = 0; i < expressions.Length; i++)
        {
            SpriteRenderer sprite = expressions[i].GetComponent<SpriteRenderer>();
            sprite.sprite = characterVariations[variationNumber].expressions[i];
        }
        SpriteRenderer spriteBody = body.GetComponent<SpriteRenderer>();
        spriteBody.color = bodyColorVariations[variationNumber];
    }

    public void ChangeCharacterVariation(int variationNumber, int bodyNumber)
    {
        for (int i = 0; i < expressions.Length; i++)
        {
            SpriteRenderer sprite = expressions[i].GetComponent<SpriteRenderer>();
            sprite.sprite = characterVariations[variationNumber].expressions[i];
        }
        // The body sprite is replaced only when bodyNumber is below the array's length; otherwise
        // the body is left as it is.
        if (bodyTypeVariations != null && bodyNumber < bodyTypeVariations.Length)
        {
            SpriteRenderer spriteBody = body.GetComponent<SpriteRenderer>();
            spriteBody.sprite = bodyTypeVariations[bodyNumber];
        }
    }
}
