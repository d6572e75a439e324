/*
 * Fungus command that, when run, finds the CharacterAccessories component on the chosen character
 * and does one of four things: removes every accessory, removes the one at a given slot, adds a
 * named accessory at a given slot, or adds it without a slot. The inspector flags pick the action
 * by priority, with removeAll first. GetSummary repeats the same checks in the same order, so the
 * flowchart label matches what OnEnter will do.
 */
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Characters",
                 "Add Character accessory",
                 "Add a accessory to the character.")]
    [AddComponentMenu("")]
    public class ChangeCharacterAccessory : Command
    {
        [Tooltip("Character that has the accessory")]
        [SerializeField]
        protected Character character;

        [Tooltip("Name of the accessory")]
        [SerializeField]
        protected string accessory;

        [Tooltip("Use Multiple accessories")]
        [SerializeField]
        protected bool isMultiple;

        [Tooltip("Position of the accessory, for multiple accessories")]
        [SerializeField]
        protected int accessoryPlacement;

        [Tooltip("Remove all the accessories")]
        [SerializeField]
        protected bool removeAll;

        [Tooltip("Removing multiple accessories")]
        [SerializeField]
        protected bool removeFromMultiple;


        [Tooltip("Remove the accessory at")]
        [SerializeField]
        protected int accessoryPlacementRemove;



        /// <summary>
        /// Looked up again on every OnEnter, so it reflects whichever character is assigned at that
        /// moment.
        /// </summary>
        protected CharacterAccessories _accessories;


        public override void OnEnter()
        {
            _accessories = character.gameObject.GetComponent<CharacterAccessories>();          

            // Only the first true branch runs: removeAll wins over removeFromMultiple, which wins
            // over either add. An empty name with isMultiple set skips the slot add and, being
            // non-null, reaches the plain AddAccessory call.
            if (removeAll)
                _accessories.RemoveAllAccessories();
            else if (removeFromMultiple)
                _accessories.RemoveAccessory(accessoryPlacementRemove);
            else if (isMultiple && accessory != string.Empty)
                _accessories.AddAccessory(accessoryPlacement,accessory);
            else if(accessory != null)
                _accessories.AddAccessory(accessory);


            // Called after whichever branch ran, or none, so the flow moves on at once.
            Continue();
            
        }


        public override string GetSummary()
        {
            string summary = string.Empty;
            
            if (removeAll)
                summary = $"Remove All accessories";
            else if (removeFromMultiple)
                summary = $"Remove from {accessoryPlacementRemove} place";
            else if (isMultiple && accessory != string.Empty)
                summary = $"Add accessory {accessory} at {accessoryPlacement}";
            else if (accessory != null)
                summary = $"Add accessory {accessory}";
            else
                summary = string.Empty;

            return summary;
        }

    }
}
