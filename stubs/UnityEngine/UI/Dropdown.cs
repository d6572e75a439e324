// Stand-in for Unity's UI Dropdown: its options, the chosen index, and the caption showing it.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's, setting value here neither clamps it nor refreshes the caption.
    /// </summary>
    public class Dropdown : Selectable
    {
        public List<OptionData> options = new List<OptionData>();
        public int value;
        public Text captionText;

        public void ClearOptions()
        {
            options.Clear();
        }

        public void AddOptions(List<OptionData> newOptions)
        {
            options.AddRange(newOptions);
        }

        public void RefreshShownValue()
        {
            if (captionText != null && value >= 0 && value < options.Count)
            {
                captionText.text = options[value].text;
            }
        }

        public class OptionData
        {
            public string text;
        }
    }
}
