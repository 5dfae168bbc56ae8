// Example: does Windows Installer's part for a custom action. It loads the action's assembly,
// creates its [RunInstaller(true)] installer, sets Context with the install folder "dir", and calls
// Install then Commit (Rollback when one throws), or Uninstall, printing what each step did.
//   mono InstallerHost.exe ACTION.dll install|uninstall DIR
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Linq;
using System.Reflection;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 3 || (args[1] != "install" && args[1] != "uninstall"))
        {
            Console.Error.WriteLine("usage: InstallerHost.exe ACTION.dll install|uninstall DIR");
            return 2;
        }
        var assembly = Assembly.LoadFrom(args[0]);
        var failed = false;
        foreach (var type in assembly.GetTypes().Where(t => typeof(Installer).IsAssignableFrom(t)
            && t.GetCustomAttributes(typeof(RunInstallerAttribute), false).Cast<RunInstallerAttribute>().Any(a => a.RunInstaller)))
        {
            var installer = (Installer)Activator.CreateInstance(type);
            installer.Context = new InstallContext();
            installer.Context.Parameters["dir"] = args[2];
            var state = new Hashtable();
            Console.WriteLine("{0}, dir={1}", type.FullName, args[2]);
            if (args[1] == "uninstall")
            {
                failed |= !Step("Uninstall", () => installer.Uninstall(state));
            }
            else if (!Step("Install", () => installer.Install(state)) || !Step("Commit", () => installer.Commit(state)))
            {
                failed = true;
                Step("Rollback", () => installer.Rollback(state));
            }
        }
        return failed ? 1 : 0;
    }

    private static bool Step(string name, Action step)
    {
        try
        {
            step();
            Console.WriteLine("  {0}: done", name);
            return true;
        }
        catch (Exception ex)
        {
            Console.WriteLine("  {0}: threw {1}: {2}", name, ex.GetType().FullName, ex.Message);
            return false;
        }
    }
}
