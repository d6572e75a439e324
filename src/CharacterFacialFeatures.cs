/*
 * Shows or hides facial feature sprites on slot objects, each with a SpriteRenderer, and picks the
 * sprite from features by name.
 */
using UnityEngine;

public class CharacterFacialFeatures : MonoBehaviour {

	public GameObject[] featuresGameObject;
    public Sprite[] features;
   
   /// <summary>
   /// Picks the last entry in features whose name contains featureName, which includes an equal
   /// name. With entries smile and bigsmile, a search for smile picks bigsmile; with no match,
   /// index 0 is shown. Always uses slot 0.
   /// </summary>
   public void AddFeature(string featureName){
        int chosenFeature = 0;
        for (int i = 0; i < features.Length; i++){
            if ((features[i].name == featureName) || (features[i].name.Contains(featureName))){
                chosenFeature = i;
            }
        }
        if (featuresGameObject[0] != null){
            SpriteRenderer tempFeatureSpriteRenderer = featuresGameObject[0].GetComponent<SpriteRenderer>();
            tempFeatureSpriteRenderer.enabled = true;
            tempFeatureSpriteRenderer.sprite = features[chosenFeature];
        }
        
    }

    public void AddFeature(int order, string featureName)
    {
        int chosenFeature = 0;
        for (int i = 0; i < features.Length; i++)
        {
            if ((features[i].name == featureName) || (features[i].name.Contains(featureName)))
            {
                chosenFeature = i;
            }
        }
        if (featuresGameObject[order] != null)
        {
            SpriteRenderer tempFeatureSpriteRenderer = featuresGameObject[order].GetComponent<SpriteRenderer>();
            tempFeatureSpriteRenderer.enabled = true;
            tempFeatureSpriteRenderer.sprite = features[chosenFeature];
        }

    }

    /// <summary>
    /// Clears and hides one slot; it stays empty until an AddFeature call fills it.
    /// </summary>
    public void RemoveFeature(int order){
        if (featuresGameObject[order] != null)
        {
            SpriteRenderer tempFeatureSpriteRenderer = featuresGameObject[order].GetComponent<SpriteRenderer>();
            tempFeatureSpriteRenderer.sprite = null;
            tempFeatureSpriteRenderer.enabled = false;
        }
    }

    /// <summary>
    /// Every element must be a GameObject with a SpriteRenderer, because elements are not checked
    /// for null here.
    /// </summary>
    public void RemoveAllFeatures(){
        if (featuresGameObject != null){
            foreach(GameObject gameObjectFeature in featuresGameObject){
                SpriteRenderer tempFeatureSpriteRenderer = gameObjectFeature.GetComponent<SpriteRenderer>();
                tempFeatureSpriteRenderer.sprite = null;
                tempFeatureSpriteRenderer.enabled = false;   
            }
        }
    }

  
}
