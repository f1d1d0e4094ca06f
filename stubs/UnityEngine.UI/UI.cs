// Stand-in for UnityEngine.UI: graphics (Image, RawImage, Text) and controls (Button, Slider, Toggle) that keep what they are set to.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour, Engine.ITicking
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        float fadeFrom, fadeTo, fadeTime, fadeElapsed;
        bool fadeUnscaled, fading;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        // A graphic requires a CanvasRenderer, which Unity adds with it.
        void Awake() { if (GetComponent<CanvasRenderer>() == null) gameObject.AddComponent<CanvasRenderer>(); }

        public CanvasRenderer canvasRenderer
        {
            get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); }
        }

        // Moves the canvas renderer's alpha to the target over the duration.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = canvasRenderer.GetAlpha();
            fadeTo = alpha;
            fadeTime = duration;
            fadeElapsed = 0f;
            fadeUnscaled = ignoreTimeScale;
            fading = true;
            if (duration <= 0f) Tick();
        }

        void Engine.ITicking.Tick() { Tick(); }

        void Tick()
        {
            if (!fading) return;
            fadeElapsed += fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = fadeTime <= 0f ? 1f : Mathf.Clamp01(fadeElapsed / fadeTime);
            canvasRenderer.SetAlpha(Mathf.Lerp(fadeFrom, fadeTo, t));
            if (t >= 1f) fading = false;
        }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class Font : Object { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        /// <summary>
        /// Falls back to an Image on this object when targetGraphic is not an Image; Unity's getter
        /// returns only targetGraphic as an Image, which gives null in that case.
        /// </summary>
        public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } set { targetGraphic = value; } }
        public void Select() { EventSystem.current?.SetSelectedGameObject(gameObject); }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        /// <summary>
        /// minValue and maxValue are plain fields here, so changing them leaves the current value
        /// as it is; in Unity, setting either one re-clamps the current value and may raise
        /// onValueChanged.
        /// </summary>
        public float minValue = 0f;
        public float maxValue = 1f;
        public bool wholeNumbers;
        float current;

        // Clamped to the range; listeners hear only a change.
        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on = true;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
