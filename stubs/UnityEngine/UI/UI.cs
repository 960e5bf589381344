// Stand-in for Unity's UI components (UnityEngine.UI): they hold their values and raise their
// events; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        [SerializeField]
        Color colorValue = Color.white;
        [SerializeField]
        bool raycastTargetValue = true;

        public Color color
        {
            get { return colorValue; }
            set { colorValue = value; }
        }

        public bool raycastTarget
        {
            get { return raycastTargetValue; }
            set { raycastTargetValue = value; }
        }
    }

    public class Text : Graphic
    {
        [SerializeField]
        string textValue = "";

        public string text
        {
            get { return textValue; }
            // A null is stored as null here, whereas Unity's Text turns it into an empty string.
            set { textValue = value; }
        }
    }

    public class Image : Graphic
    {
        [SerializeField]
        Sprite spriteValue;
        [SerializeField]
        float fillAmountValue = 1f;

        public Sprite sprite
        {
            get { return spriteValue; }
            set { spriteValue = value; }
        }

        /// <summary>
        /// Kept in 0..1.
        /// </summary>
        public float fillAmount
        {
            get { return fillAmountValue; }
            set { fillAmountValue = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : Graphic
    {
        [SerializeField]
        Texture textureValue;

        public Texture texture
        {
            get { return textureValue; }
            set { textureValue = value; }
        }
    }

    public class Selectable : Behaviour
    {
        [SerializeField]
        bool interactableValue = true;

        public bool interactable
        {
            get { return interactableValue; }
            set { interactableValue = value; }
        }
    }

    /// <summary>
    /// A pointer click invokes onClick only while the button is active and interactable.
    /// </summary>
    public class Button : Selectable, IPointerClickHandler
    {
        [SerializeField]
        UnityEvent onClickValue = new UnityEvent();

        public UnityEvent onClick
        {
            get { return onClickValue; }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // eventData is ignored, so any click counts, whereas Unity's Button reacts only to the
            // left mouse button.
            if (isActiveAndEnabled && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField]
        bool isOnValue;
        [SerializeField]
        ToggleEvent onValueChangedValue = new ToggleEvent();

        public ToggleEvent onValueChanged
        {
            get { return onValueChangedValue; }
        }

        public bool isOn
        {
            get { return isOnValue; }
            set
            {
                if (isOnValue != value)
                {
                    isOnValue = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        float valueValue;
        [SerializeField]
        SliderEvent onValueChangedValue = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return onValueChangedValue; }
        }

        /// <summary>
        /// Kept in 0..1.
        /// </summary>
        public float value
        {
            get { return valueValue; }
            set
            {
                // The range is fixed at 0..1 here, whereas Unity clamps to the slider's minValue
                // and maxValue (0 and 1 by default) and rounds when wholeNumbers is set.
                float clamped = Mathf.Clamp01(value);
                if (valueValue != clamped)
                {
                    valueValue = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [Serializable]
        public class OptionData
        {
            public string text;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        [SerializeField]
        List<OptionData> optionsValue = new List<OptionData>();
        [SerializeField]
        int valueValue;
        [SerializeField]
        DropdownEvent onValueChangedValue = new DropdownEvent();

        public DropdownEvent onValueChanged
        {
            get { return onValueChangedValue; }
        }

        public List<OptionData> options
        {
            get { return optionsValue; }
        }

        /// <summary>
        /// Kept within the options.
        /// </summary>
        public int value
        {
            get { return valueValue; }
            set
            {
                int clamped = Mathf.Clamp(value, 0, Math.Max(0, optionsValue.Count - 1));
                if (valueValue != clamped)
                {
                    valueValue = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        string textValue = "";
        [SerializeField]
        OnChangeEvent onValueChangedValue = new OnChangeEvent();

        public OnChangeEvent onValueChanged
        {
            get { return onValueChangedValue; }
        }

        public string text
        {
            get { return textValue; }
            set
            {
                value = value ?? "";
                if (textValue != value)
                {
                    textValue = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
