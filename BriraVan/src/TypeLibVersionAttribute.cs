/*
 * Assembly-level attribute, visible to COM. Its Version is read on every get from this assembly's
 * version number, not from a value given where the attribute is applied.
 */
using System;

namespace BriraVan
{
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public sealed class TypeLibVersionAttribute : Attribute
    {
        public string Version
        {
            get { return typeof(TypeLibVersionAttribute).Assembly.GetName().Version.ToString(); }
        }
    }
}
