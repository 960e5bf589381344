// Stand-in for the Odin inspector attributes (Sirenix.OdinInspector) the scripts carry; they only
// mark fields for the editor.
using System;

namespace Sirenix.OdinInspector
{
    public enum InfoMessageType
    {
        None,
        Info,
        Warning,
        Error,
    }

    /// <summary>
    /// These attributes drop their arguments, whereas Odin's attributes keep them in public fields,
    /// such as the condition of ShowIf.
    /// </summary>
    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string condition)
        {
        }

        public ShowIfAttribute(string condition, object optionalValue)
        {
        }
    }

    public class VerticalGroupAttribute : Attribute
    {
        public VerticalGroupAttribute(string groupId)
        {
        }
    }

    public class HorizontalGroupAttribute : Attribute
    {
        public HorizontalGroupAttribute(string group, float width = 0)
        {
        }
    }

    public class ValidateInputAttribute : Attribute
    {
        public ValidateInputAttribute(string condition, string defaultMessage = null, InfoMessageType messageType = InfoMessageType.Error)
        {
        }
    }

    public class ShowInInspectorAttribute : Attribute
    {
    }

    public class ReadOnlyAttribute : Attribute
    {
    }

    public class PropertyTooltipAttribute : Attribute
    {
        public PropertyTooltipAttribute(string tooltip)
        {
        }
    }

    public class ValueDropdownAttribute : Attribute
    {
        public ValueDropdownAttribute(string valuesGetter)
        {
        }
    }
}
