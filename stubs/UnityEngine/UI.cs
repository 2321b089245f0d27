// Stand-in for the Unity engine: the UI parts the scripts use. Nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }

    public class Button : Behaviour
    {
        public Image image;
        public Action onClick;

        // As the engine's event system does, a click reaches onClick only while the button is enabled.
        public void Click()
        {
            if (enabled) {
                onClick();
            }
        }
    }
}
