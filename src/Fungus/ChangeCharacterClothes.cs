/*
 * Fungus command that dresses the chosen character through its CharacterClothes component. It can
 * put on a dress bought in a given level, a named dress, or the default dress when the name is
 * empty, then continues the flow at once.
 */
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Characters",
                 "Change Character Clothes",
                 "Change Clothes of the character.")]
    [AddComponentMenu("")]
    public class ChangeCharacterClothes : Command
    {
        [Tooltip("Character that has the Clothes")]
        [SerializeField]
        protected Character character;

        [Tooltip("Name of the clothes")]
        [SerializeField]
        protected string clothes;

        [Tooltip("Carry a Previously Purchased Dress")]
        [SerializeField]
        protected bool isPurchased;

        [Tooltip("Purchased dress from Level")]
        [SerializeField]
        protected int levelPurchasedIn;



        protected CharacterClothes _clothes;


        public override void OnEnter()
        {
            _clothes = character.gameObject.GetComponent<CharacterClothes>();          

            // isPurchased only counts with a level above zero; with level 0 the name decides
            // instead. A null name matches no branch, so nothing changes before Continue.
            if (isPurchased && levelPurchasedIn > 0)
                _clothes.WearPurchasedDressFromLevel(levelPurchasedIn);
            else if (clothes != null && clothes != string.Empty)
                _clothes.ChangeDress(clothes);
            else if (clothes == string.Empty)
                _clothes.WearDefaultDress();


            Continue();
            
        }


        public override string GetSummary()
        {
            string summary = string.Empty;
            
            // An empty name reaches the second branch and reads "Wear Dress " with no name, while
            // OnEnter puts on the default dress for that case.
            if(isPurchased && levelPurchasedIn > 0)
                summary = $"Purchased dress from level {levelPurchasedIn}";
            else if (clothes != null)
                summary = $"Wear Dress {clothes}";
            else
                summary = string.Empty;

            return summary;
        }

    }
}
