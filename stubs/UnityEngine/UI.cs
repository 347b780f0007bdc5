// Stand-in for Unity's UI controls (UnityEngine.UI), which can't be had here: they hold what the
// game sets on them; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent
        {
            private readonly List<Action> m_listeners = new List<Action>();

            public void AddListener(Action call)
            {
                m_listeners.Add(call);
            }

            public void Invoke()
            {
                m_listeners.ForEach(call => call());
            }
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>
    /// The value is held between minValue and maxValue.
    /// </summary>
    public class Slider : Behaviour
    {
        private float m_value;
        public float minValue;
        public float maxValue = 1;

        public float value
        {
            get { return Math.Max(minValue, Math.Min(maxValue, m_value)); }
            set { m_value = Math.Max(minValue, Math.Min(maxValue, value)); }
        }
    }

    public class ContentSizeFitter : Behaviour
    {
        public enum FitMode
        {
            Unconstrained,
            MinSize
        }

        public FitMode verticalFit;
    }
}
