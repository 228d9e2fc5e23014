/*
 * Runs the installer assembly's entry point on a fresh temp folder, then checks the command line
 * written to the log and that only a seeded user file remains.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

public class ProgramTests
{
  readonly string folder = Directory.CreateTempSubdirectory().FullName;
  readonly string log = Path.GetTempFileName();

  /// <summary>
  /// CallerFilePath supplies this file's path, so ../../stubs resolves to a stubs directory beside
  /// tests.
  /// </summary>
  static string Stubs([CallerFilePath] string source = "") => Path.GetFullPath(Path.Combine(source, "../../stubs"));

  // Runs the program's own Main on the folder, with the stand-ins on PATH.
  void Run()
  {
    Environment.SetEnvironmentVariable("PATH", Stubs() + ":" + Environment.GetEnvironmentVariable("PATH"));
    Environment.SetEnvironmentVariable("MSIEXEC_LOG", log);
    // Cleared first so an absent log shows that no command ran, which the second test asserts.
    File.Delete(log);
    File.WriteAllText(Path.Combine(folder, "mine.txt"), "user's file");
    Assembly.Load("MPQuickTimeInstaller").EntryPoint.Invoke(null, new object[] { new[] { folder } });
    Assert.Equal(new[] { Path.Combine(folder, "mine.txt") }, Directory.GetFiles(folder));
  }

  [Fact]
  public void InstallsQuickTimeAndDeletesOnlyTheInstallerFiles()
  {
    File.Copy(Path.Combine(Stubs(), "QuickTimeInstaller.exe"), Path.Combine(folder, "QuickTimeInstaller.exe"));
    Run();
    Assert.Equal(new[] { Path.Combine(folder, "QuickTime.msi") + " /qn DESKTOP_SHORTCUTS=NO" }, File.ReadAllLines(log));
  }

  [Fact]
  public void LeavesAFolderWithoutTheInstallerAlone()
  {
    Run();
    Assert.False(File.Exists(log));
  }
}
