/*
 * Fungus command that changes the face of the chosen character through its CharacterFacialFeatures
 * component. It offers the same actions as the accessory command: remove all features, remove the
 * one at a slot, add a named feature at a slot, or add it plainly. Flags are checked in a fixed
 * priority order, and GetSummary walks the same order so its text describes the branch OnEnter
 * takes.
 */
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Characters",
                 "Add Character Feature",
                 "Add a feature to the character face.")]
    [AddComponentMenu("")]
    public class ChangeCharacterFeature : Command
    {
        [Tooltip("Character that has the feature")]
        [SerializeField]
        protected Character character;

        [Tooltip("Name of the feature")]
        [SerializeField]
        protected string feature;

        [Tooltip("Use Multiple features")]
        [SerializeField]
        protected bool isMultiple;

        [Tooltip("Position of the feature, for multiple features")]
        [SerializeField]
        protected int featurePlacement;

        [Tooltip("Remove all the features")]
        [SerializeField]
        protected bool removeAll;

        [Tooltip("Removing multiple features")]
        [SerializeField]
        protected bool removeFromMultiple;

        [Tooltip("Remove the feature at")]
        [SerializeField]
        protected int featurePlacementRemove;


        /// <summary>
        /// Reassigned on every OnEnter from the assigned character's GameObject.
        /// </summary>
        protected CharacterFacialFeatures _facialFeatures;


        public override void OnEnter()
        {
            _facialFeatures = character.gameObject.GetComponent<CharacterFacialFeatures>();
            // featurePlacementRemove is used only when removeAll is off. featurePlacement is used
            // only when removeAll and removeFromMultiple are both off and isMultiple is set with a
            // non-empty name.
            if (removeAll)
                _facialFeatures.RemoveAllFeatures();
            else if (removeFromMultiple)
                _facialFeatures.RemoveFeature(featurePlacementRemove);
            else if (isMultiple && feature != string.Empty)
                _facialFeatures.AddFeature(featurePlacement,feature);
            else if (feature != null)
                _facialFeatures.AddFeature(feature);
            // Runs after any branch, including when none matched, so the flow moves on at once.
            Continue();
            
        }

        public override string GetSummary()
        {
            string summary = string.Empty;
            
            if (removeAll)
                summary = $"Remove All Features";
            else if (removeFromMultiple)
                summary = $"Remove from {featurePlacementRemove} place";
            else if (isMultiple && feature != string.Empty)
                summary = $"Add feature {feature} at {featurePlacement}";
            else if(feature != null)
                summary = $"Add Feature {feature}";
            else
                summary = string.Empty;

            return summary;
        }

    }
}
