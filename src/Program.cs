/*
 * Runs the installer executable from the folder given as the first argument with an extract switch
 * aimed back at that folder, silently installs one extracted msi package through msiexec, then
 * deletes the installer and extracted files. Each launched process is awaited before the next
 * step, and a missing installer ends the run at once.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace MPQuickTimeInstaller
{
  class Program
  {
    const string QUICKTIME_INSTALLER_NAME = "QuickTimeInstaller.exe";

    static void Main(string[] args)
    {
      bool success = false;
      // With no arguments this indexing throws before anything runs.
      string deploymentPath = args[0];
      string quickTimeInstaller = Path.Combine(deploymentPath, QUICKTIME_INSTALLER_NAME);
      Thread.Sleep(1000);

      if (File.Exists(quickTimeInstaller))
        success = true;

      // Return if the required files don't exist
      if (success == false)
        return;

      // Extract them msi files
      ProcessStartInfo startInfo = new ProcessStartInfo(quickTimeInstaller, string.Format("/extract \"{0}\"", deploymentPath));
      startInfo.WindowStyle = ProcessWindowStyle.Hidden;
      Process process = Process.Start(startInfo);
      // Extraction must finish before the msi paths below are used.
      process.WaitForExit();

      string quickTimeMsi = Path.Combine(deploymentPath, "QuickTime.msi");
      string appleUpdateMsi = Path.Combine(deploymentPath, "AppleSoftwareUpdate.msi");
      string appleAppSupportMsi = Path.Combine(deploymentPath, "AppleApplicationSupport.msi");
      string quickTimeAdmin = Path.Combine(deploymentPath, "QuickTimeInstallerAdmin.exe");

      // Only QuickTime.msi is installed, /qn hides all msiexec UI, and the other extracted files
      // are merely deleted below.
      startInfo = new ProcessStartInfo("msiexec.exe", string.Format("/i \"{0}\" /qn DESKTOP_SHORTCUTS=NO", quickTimeMsi));
      startInfo.WindowStyle = ProcessWindowStyle.Hidden;
      process = Process.Start(startInfo);
      process.WaitForExit();

      // Delete the installer files - We don't want them in the target.
      if (File.Exists(quickTimeInstaller)) File.Delete(quickTimeInstaller);
      if (File.Exists(quickTimeMsi)) File.Delete(quickTimeMsi);
      if (File.Exists(appleUpdateMsi)) File.Delete(appleUpdateMsi);
      if (File.Exists(appleAppSupportMsi)) File.Delete(appleAppSupportMsi);
      if (File.Exists(quickTimeAdmin)) File.Delete(quickTimeAdmin);
    }
  }
}
