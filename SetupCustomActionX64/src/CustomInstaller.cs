/*
 * Registers and unregisters COM components with RegAsm as installer steps, using the "dir" install
 * parameter as the base folder. Install first unregisters an existing server executable with the
 * 32-bit RegAsm. Commit then registers the library with the 64-bit RegAsm, runs a helper program
 * and deletes a type library file. Uninstall unregisters the library and runs a counterpart
 * helper. All external tools run through startProcess, one at a time.
 */
using System.IO;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;


namespace SetupCustomActionX64 {
    /// <summary>
    /// RunInstaller(true) lets installer tools find this class and call its overrides.
    /// </summary>
    [RunInstaller(true)]
    public class CustomInstaller : Installer {

        #region installer override methods

        public override void Install(System.Collections.IDictionary stateSaver) {
            base.Install(stateSaver);

            // Path.Combine throws ArgumentNullException if the "dir" parameter was not passed.
            string directory = Context.Parameters["dir"];
            string fileName = Path.Combine(directory, @"com\\PelmeRexAuthServer.exe");
            // The unregister step is skipped when the server executable is absent.
            if (File.Exists(fileName)) {
                string regAsmPath = @"C:\Windows\Microsoft.NET\Framework\v4.0.30319\RegAsm.exe";
                string argument = string.Format(@"/u ""{0}""", fileName);
                startProcess(regAsmPath, argument);
            }
        }

        public override void Commit(System.Collections.IDictionary savedState) {
            base.Commit(savedState);

            string directory = Context.Parameters["dir"];
            string fileName = Path.Combine(directory, @"com\\AuthLib.dll");
            string regAsmPath = @"C:\Windows\Microsoft.NET\Framework64\v4.0.30319\RegAsm.exe";
            // /codebase records the file's location in the registry, so COM can load it from the
            // install folder.
            string argument = string.Format(@"/codebase ""{0}""", fileName);
            startProcess(regAsmPath, argument);

            fileName = Path.Combine(directory, @"bin\\SetupSuppressWindowsCP.exe");
            startProcess(fileName, "");

            fileName = Path.Combine(directory, @"com\\PelmeRexAuthServer.tlb");
            if ( File.Exists(fileName) ) {
                File.Delete(fileName);
            }
        }

        public override void Rollback(System.Collections.IDictionary savedState) {
            base.Rollback(savedState);
        }

        public override void Uninstall(System.Collections.IDictionary savedState) {
            base.Uninstall(savedState);

            string directory = Context.Parameters["dir"];
            string fileName = Path.Combine(directory, @"com\\AuthLib.dll");
            string regAsmPath = @"C:\Windows\Microsoft.NET\Framework64\v4.0.30319\RegAsm.exe";
            string argument = string.Format(@"/u ""{0}""", fileName);
            // This undoes Commit's registration with the same 64-bit RegAsm.
            startProcess(regAsmPath, argument);

            fileName = Path.Combine(directory, @"bin\\SetupUnsuppressWindowsCP.exe");
            startProcess(fileName, "");
        }
        #endregion

        /// <summary>
        /// Runs the program with no shell and no window, and blocks until it exits. The exit code
        /// is not read, so a failing tool does not stop the installer step.
        /// </summary>
        private void startProcess(string fileName, string arguments) {
            using (Process process = new Process()) {
                process.StartInfo.FileName = fileName;
                process.StartInfo.Arguments = arguments;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false;
                process.Start();
                process.WaitForExit();
            }
        }

    }

}
