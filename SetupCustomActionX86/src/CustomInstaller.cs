/*
 * Registers and unregisters COM components during a Windows Installer run, using the installer's
 * "dir" parameter as the install root. Install clears any existing registration of the server,
 * Commit registers the library and the server's type library with the 32-bit .NET 4 RegAsm and
 * then runs a helper tool, and Uninstall reverses these steps. Every external step goes through
 * startProcess, which blocks until the tool exits.
 */
using System.Diagnostics;
using System.Collections;
using System.Configuration.Install;
using System.ComponentModel;
using System.IO;

namespace SetupCustomActionX86
{
    [RunInstaller(true)]
    public class CustomInstaller : Installer
    {
        /// <summary>
        /// RegAsm /u runs on the server only when the file is already on disk, removing any
        /// existing registration before Commit registers it again.
        /// </summary>
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            // Path.Combine throws ArgumentNullException if the "dir" parameter was not passed to
            // the installer.
            string strServerFile = Path.Combine( Context.Parameters["dir"], "com\\\\HTCloudAuthServer.exe");
            if (File.Exists(strServerFile))
            {
                string commandPath = @"C:\Windows\Microsoft.NET\Framework\v4.0.30319\RegAsm.exe";
                string commandArguments = string.Format("/u \"{0}\"", strServerFile);
                startProcess(commandPath, commandArguments);
            }
        }
        /// <summary>
        /// Registration runs here, once every Install step has succeeded, not during Install.
        /// </summary>
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
            string strDir = Context.Parameters["dir"];

            string strAssemblyPath = Path.Combine( strDir, "com\\\\AuthLib.dll");
            string commandPath = @"C:\Windows\Microsoft.NET\Framework\v4.0.30319\RegAsm.exe";
            // /codebase writes the assembly's file path into the registry, so clients can load it
            // from the install folder.
            string commandArguments = string.Format("/codebase \"{0}\"", strAssemblyPath );
            startProcess(commandPath, commandArguments);

            strAssemblyPath = Path.Combine( strDir, "com\\\\HTCloudAuthServer.exe");
            commandPath = @"C:\Windows\Microsoft.NET\Framework\v4.0.30319\RegAsm.exe";
            // /tlb exports and registers a type library beside the executable; that .tlb file is
            // deleted below once registration is done.
            commandArguments = string.Format("/tlb \"{0}\"", strAssemblyPath);
            startProcess(commandPath, commandArguments);

            /********suppress windows CP*************/
            string strCommandLineTool =  Path.Combine( strDir, "bin\\\\SetupSuppressWindowsCP.exe");
            startProcess(strCommandLineTool, "");

            // /tlb exporting file need to delete here
            string strTlbExpPath = Path.Combine( strDir, "com\\\\HTCloudAuthServer.tlb");
            if (File.Exists(strTlbExpPath))
            {
                File.Delete(strTlbExpPath);
            }
        }

        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
        }
        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);

            string strAuthLibFile = Path.Combine(Context.Parameters["dir"], "com\\\\AuthLib.dll");
            string commandPath = @"C:\Windows\Microsoft.NET\Framework\v4.0.30319\RegAsm.exe";
            string commandArguments = string.Format("/u \"{0}\"", strAuthLibFile);
            startProcess(commandPath, commandArguments);

            // The server registered in Commit is unregistered too, as Install does.
            string strServerFile = Path.Combine(Context.Parameters["dir"], "com\\\\HTCloudAuthServer.exe");
            if (File.Exists(strServerFile))
            {
                startProcess(commandPath, string.Format("/u \"{0}\"", strServerFile));
            }

            /********unsuppress windows CP*************/
            string strCommandLineTool = Path.Combine(Context.Parameters["dir"], "bin\\\\SetupUnsuppressWindowsCP.exe");
            startProcess(strCommandLineTool, "");
        }

        /// <summary>
        /// WaitForExit keeps the steps in order, so the .tlb deletion in Commit runs only after
        /// RegAsm has finished. Exit codes are not read, so a tool that reports failure does not
        /// stop the install step; only a failure to start the process throws.
        /// </summary>
        private void startProcess(string fileName, string arguments)
        {
            // Startup the process with the filename and arguments.
            using (Process exeProcess = new Process())
            {
                exeProcess.StartInfo.FileName = fileName;
                exeProcess.StartInfo.Arguments = arguments;
                exeProcess.StartInfo.CreateNoWindow = true;
                exeProcess.StartInfo.UseShellExecute = false;
                exeProcess.Start();
                exeProcess.WaitForExit();
            }
        }
    }
}
