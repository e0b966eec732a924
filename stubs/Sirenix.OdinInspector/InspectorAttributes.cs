// Stand-in for Odin Inspector's editor attributes: they only shape the Unity inspector, so they carry their arguments and do nothing.
using System;

namespace Sirenix.OdinInspector
{
    public enum ButtonSizes
    {
        /// <summary>
        /// Odin's ButtonSizes also has Medium, Large and Gigantic; only Small exists here.
        /// </summary>
        Small
    }

    public class ReadOnlyAttribute : Attribute
    {
    }

    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string memberName, object optionalValue)
        {
        }
    }

    public class TitleAttribute : Attribute
    {
        public TitleAttribute(string title)
        {
        }
    }

    public class TitleGroupAttribute : Attribute
    {
        public TitleGroupAttribute(string title)
        {
        }
    }

    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute(string name)
        {
        }

        public ButtonAttribute(string name, ButtonSizes buttonSize)
        {
        }
    }

    public class DisableInEditorModeAttribute : Attribute
    {
    }

    public class DisableInPlayModeAttribute : Attribute
    {
    }

    public class HideInEditorModeAttribute : Attribute
    {
    }
}
