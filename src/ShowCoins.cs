using UnityEngine;
using UnityEngine.UI;

public class ShowCoins : MonoBehaviour
{
    private Text coindisplay;
    // Start is called before the first frame update
    void Start()
    {
        coindisplay = gameObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Rewritten every frame rather than on change.
        coindisplay.text = "Coins: " + Coins.totalCoins;
    }
}
