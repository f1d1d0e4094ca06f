// Stand-in for TextMeshPro (TMPro): text components, font assets and the dropdown, keeping what they are set to.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_FontAsset : Object { }

    public class TMP_Text : MaskableGraphic
    {
        public string text = "";
        public TMP_FontAsset font;
        public float fontSize = 36f;
        public void SetText(string value) { text = value; }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        public TMP_Text captionText;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int current;

        // As in Unity: clamped to the options, and listeners hear only a change.
        public int value
        {
            get { return current; }
            set
            {
                if (value == current || options.Count == 0) return;
                current = Mathf.Clamp(value, 0, options.Count - 1);
                RefreshShownValue();
                onValueChanged.Invoke(current);
            }
        }

        public void ClearOptions() { options.Clear(); current = 0; RefreshShownValue(); }

        public void AddOptions(List<string> names) { foreach (string n in names) options.Add(new OptionData(n)); RefreshShownValue(); }

        public void AddOptions(List<OptionData> data) { options.AddRange(data); RefreshShownValue(); }

        /// <summary>
        /// Only the caption text is refreshed here; TextMeshPro's dropdown also updates its caption
        /// image.
        /// </summary>
        public void RefreshShownValue()
        {
            if (captionText != null) captionText.text = current < options.Count ? options[current].text : "";
        }
    }
}
