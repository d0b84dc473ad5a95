/*
 * Starts the real service and installer from the test folder: one test checks that starting and
 * stopping each print their banner and the version line, the other installs and uninstalls with
 * installutil and expects both to succeed.
 */
using System.Text;
using Xunit;

namespace DalleRex.Tests
{
    [Collection("service")]
    public class HostTests
    {
        [Fact]
        public void ServiceHostStartsAndStopsTheServiceWithItsBanners()
        {
            using (var service = new ServiceProcess())
            {
                // A line of the start banner must appear before the version line is checked.
                service.WaitFor("|______|______|_| \\_/_/    \\_\\ |_____/");
                Assert.Matches(@"= Version \d+\.\d+\.\d+\.\d+ +Copyright © \d{4} DalleRex =", service.Output);

                service.Stop();
                // A line of the stop banner, expected in output captured before the process ended.
                service.WaitFor(" ____) | || (_) | |_) | |_) |  __/ (_| | ");
            }
        }

        [Fact]
        public void InstallUtilRunsTheInstallerBothWays()
        {
            var output = new StringBuilder();
            // No WMI root is set here; both runs share one builder, which is read only after both
            // have exited.
            var install = ServiceProcess.Start("mono", "/usr/lib/mono/4.5/installutil.exe DalleRex.exe", output);
            install.WaitForExit();
            var uninstall = ServiceProcess.Start("mono", "/usr/lib/mono/4.5/installutil.exe /u DalleRex.exe", output);
            uninstall.WaitForExit();

            Assert.Equal(0, install.ExitCode);
            Assert.Equal(0, uninstall.ExitCode);
            Assert.Contains("OnAfterInstall", output.ToString());
            Assert.Contains("OnAfterUninstall", output.ToString());
        }
    }
}
