/*
 * Shows only the expression child at index x and tints the mood sprite with the colour at the same
 * index in a fixed six-entry list. x must be a valid index into that list, or the colour lookup
 * throws.
 */
using UnityEngine;
using UnityEngine.UI;
public class ExpressionChange : MonoBehaviour
{
    public GameObject mood;
    public GameObject[] expressions;
    private string[] expressionColors = { "#44D8FFFF", "#008FFFFF", "#FF78BEFF", "#5E5C5CFF", "#F92727FF", "#FF761EFF" };

    public void ChangeExpression(int x)
    {
        for (int i = 0; i < expressions.Length; i++)
        {
            expressions[i].SetActive(false);
            if (i == x)
            {
                expressions[i].SetActive(true);
            }
        }
        Color tempColor = new Color();
        ColorUtility.TryParseHtmlString(expressionColors[x], out tempColor);
        mood.GetComponent<SpriteRenderer>().color = tempColor;
    }
}
