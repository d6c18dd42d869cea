// Stand-in for the CAD program's .NET API (ZwSoft.ZwCAD.Runtime and .Windows).
using System;

namespace ZwSoft.ZwCAD.Runtime
{
    /// <summary>Implemented by a plug-in; the host calls Initialize on load and Terminate on exit.</summary>
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    /// <summary>Marks a method as a command that the host runs when its name is typed.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class CommandMethodAttribute : Attribute
    {
        public string GlobalName { get; private set; }
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
    }
}

namespace ZwSoft.ZwCAD.Windows
{
    /// <summary>Namespace holder: the plug-in imports it but uses none of its members.</summary>
    internal static class NamespaceHolder { }
}
