using System;

namespace MFCCommonLibrary.ExternalComponents.MSUIWrapper.Annotations
{
    /// <summary>
    /// Names a view page that shows the view model it marks; a view model may name several.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class BindAttribute : Attribute
    {
        public string Path { get; }

        public BindAttribute(string path)
        {
            Path = path;
        }
    }
}
