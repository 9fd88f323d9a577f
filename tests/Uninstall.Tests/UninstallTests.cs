using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Uninstall.Tests
{
    public class UninstallTests
    {
        [Fact]
        public void AsksWindowsInstallerToRemoveTheClient()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string stubs = dir;
            while (!Directory.Exists(Path.Combine(stubs, "stubs")))
            {
                stubs = Path.GetDirectoryName(stubs.TrimEnd(Path.DirectorySeparatorChar));
            }
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "Uninstall.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            psi.EnvironmentVariables["PATH"] = Path.Combine(stubs, "stubs") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
            using (var p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                Assert.Contains("action=/x product={6853A11D-202A-4750-9085-4F54EA7B8354} ui=/qr", output);
            }
        }
    }
}
