// Stand-in for the Advanced Inspector editor package: the attributes and types that its example
// scripts use. They only mark code for an inspector, which does not exist here.
using System;
using UnityEngine;

namespace AdvancedInspector
{
    public enum InspectorLevel { Basic, Main, Advanced, Debug }
    public enum HelpType { None, Info, Warning, Error }
    public enum HelpPosition { AfterItem, BeforeItem }
    public enum TextFieldType { Standard, Password, TextArea, Tag, File, Directory }
    public enum EnumDisplay { DropDown, Button, Checkbox }

    public interface IPreview
    {
        UnityEngine.Object[] Preview { get; }
    }

    /// <summary>A component that lives inside another component's field.</summary>
    public abstract class ComponentMonoBehaviour : MonoBehaviour { }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class AdvancedInspectorAttribute : Attribute { }

    /// <summary>
    /// In this stub every constructor in this file has an empty body and ignores its arguments, so
    /// no level, priority, color, message, type or method name can be read back from any of these
    /// attributes. Advanced Inspector's own attributes keep these values so that its inspector can
    /// use them.
    /// </summary>
    public class InspectAttribute : Attribute
    {
        public InspectAttribute() { }
        public InspectAttribute(int priority) { }
        public InspectAttribute(InspectorLevel level) { }
        public InspectAttribute(string methodName) { }
    }

    public class BackgroundAttribute : Attribute
    {
        public BackgroundAttribute(float r, float g, float b) { }
        public BackgroundAttribute(string methodName) { }
    }

    public class HelpAttribute : Attribute
    {
        public HelpAttribute(HelpType type, string message) { }
        public HelpAttribute(HelpType type, HelpPosition position, string message) { }
        public HelpAttribute(string methodName, HelpType type, string message) { }
    }

    public class TextFieldAttribute : Attribute { public TextFieldAttribute(TextFieldType type) { } }
    public class RangeValueAttribute : Attribute { public RangeValueAttribute(float min, float max) { } }
    public class DisplayAsParentAttribute : Attribute { }
    public class DontAllowSceneObjectAttribute : Attribute { }
    public class CreateDerivedAttribute : Attribute { }
    public class RuntimeResolveAttribute : Attribute { public RuntimeResolveAttribute(string methodName) { } }
    public class ConstructorAttribute : Attribute { public ConstructorAttribute(string methodName) { } }

    public class SpacingAttribute : Attribute
    {
        public int Before { get; set; }
        public int After { get; set; }
    }

    public class StyleAttribute : Attribute
    {
        public StyleAttribute(string style) { }
        public bool Label { get; set; } = true;
    }

    public class ToolbarAttribute : Attribute
    {
        public ToolbarAttribute(string name) { }
        public string Style { get; set; }
        public bool Flexible { get; set; }
    }

    public class EnumAttribute : Attribute
    {
        public EnumAttribute(bool masked) { }
        public EnumAttribute(EnumDisplay display) { }
    }

    public class ReadOnlyAttribute : Attribute
    {
        public ReadOnlyAttribute() { }
        public ReadOnlyAttribute(string methodName) { }
    }
}
