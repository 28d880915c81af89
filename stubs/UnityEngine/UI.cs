// Stand-in for the Unity engine's UI, written for this project (not Unity's code): the widgets the
// game's scripts read and write. Nothing is drawn; the host prints texts and presses buttons.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 40;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>What a scene wires to a button: the handlers a press calls.</summary>
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            public void Invoke() => listeners.ForEach(l => l());
        }
    }

    public class Canvas : Behaviour { }

    public class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight;
    }
}
