/*
 * Starts msiexec from the system directory to uninstall one fixed product code, showing reduced
 * UI.
 */
using System;
using System.Diagnostics;

namespace Uninstall
{
    class Program
    {
        static void Main(string[] args)
        {
            string sfilepath = Environment.SystemDirectory;
			// Main returns without waiting for msiexec to finish.
			Process.Start(System.IO.Path.Combine(sfilepath, "msiexec.exe"), "/x {6853A11D-202A-4750-9085-4F54EA7B8354} /qr");//sfilepath 为 C:\WINDOWS\system32
        }
    }
}
