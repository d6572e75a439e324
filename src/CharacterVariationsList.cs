/*
 * Serializable container for an array of expression sprites.
 */
using UnityEngine;

[System.Serializable]
public class CharacterVariationsList
{
    [Tooltip("All expressions of one type of Color Variation of the Character")]
    public Sprite[] expressions;
}
