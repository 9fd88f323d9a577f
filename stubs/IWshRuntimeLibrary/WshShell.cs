// Stand-in for the COM interop assembly IWshRuntimeLibrary (Windows Script Host Object Model): the
// declarations of WshShell.CreateShortcut and IWshShortcut that the installers use. They are
// late-bound (IDispatch, members called by name), so on Windows each call reaches the real
// WScript.Shell COM object; elsewhere creating it fails as the class is not registered.
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    /// <summary>
    /// The shell object. "new WshShell()" creates the COM class WshShellClass; a COM object made
    /// from the same CLSID (Activator.CreateInstance) casts to it as well.
    /// </summary>
    [ComImport]
    [Guid("00020400-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [CoClass(typeof(WshShellClass))]
    public interface WshShell
    {
        /// <summary>Returns the shortcut object (an IWshShortcut) for the .lnk path given.</summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateShortcut(string PathLink);
    }

    /// <summary>The COM class WScript.Shell.</summary>
    [ComImport]
    [Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")]
    [ClassInterface(ClassInterfaceType.None)]
    public class WshShellClass
    {
    }

    /// <summary>A shell link (.lnk): set TargetPath, then Save writes the file.</summary>
    [ComImport]
    [Guid("00020400-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWshShortcut
    {
        string TargetPath { get; set; }

        void Save();
    }
}
