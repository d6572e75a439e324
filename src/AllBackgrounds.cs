/*
 * Sets the sprite of the scene object named Background to a random BGs entry and logs its name;
 * BGs must not be empty.
 */
using Fungus;
using UnityEngine;

public class AllBackgrounds : MonoBehaviour
{
	public Sprite[] BGs;
	public Sprite[] Props;
	
	void ChangeBG()
	{
		int num = Random.Range(0, BGs.Length);
		SpriteRenderer background = GameObject.Find("Background").GetComponent<SpriteRenderer>();
		background.sprite = BGs[num];
		Debug.Log(BGs[num].name+" set");
	}
}
