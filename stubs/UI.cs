// Stand-in for the Unity engine's UI module (UnityEngine.UI): a Text holds its string, an Image
// its sprite, and a Button's onClick is what the host calls for a click.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public Action onClick;
    }
}
