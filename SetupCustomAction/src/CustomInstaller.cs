/*
 * Replaces one Windows service with another during setup and removes the new one on uninstall.
 * Install stops the old service and runs the old exe with "uninstall". Commit runs the new exe
 * with "install", sets it to start automatically through sc.exe, starts it, and writes its
 * description from this assembly's attributes. Uninstall stops the new service and runs the new
 * exe with "uninstall". Every path is built from the "dir" context parameter.
 */
using System;
using System.IO;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;

namespace SetupCustomAction
{
	[RunInstaller(true)]
	public class CustomInstaller : Installer
	{
		/// <summary>
		/// CharSet.Auto selects the Unicode form of the API on Windows NT, which matches the string
		/// marshalling of the struct below.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError=true, CharSet=CharSet.Auto)]
		public static extern bool ChangeServiceConfig2(IntPtr hService, uint dwInfoLevel, IntPtr lpInfo);

		/// <summary>
		/// Matches the native layout: a single string pointer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		public struct SERVICE_DESCRIPTION
		{
			public string lpDescription;
		}

		private const string SERVICE_NAME_OLD = "HTLogonNotificationService";
		private const string SERVICE_NAME_NEW = "NorvoZo";
		private const string EXE_NAME_OLD = "NorvoZoOld.exe";
		private const string EXE_NAME_NEW = "NorvoZo.exe";
		/// <summary>
		/// Converted to a TimeSpan in StopService.
		/// </summary>
		private const int WAIT_TIMEOUT_STOP = 20;	// sec

		public override void Install(IDictionary stateSaver)
		{
			base.Install(stateSaver);
			
			// インストール開始
			string oldExePath = Path.Combine(this.Context.Parameters["dir"], EXE_NAME_OLD);

			// The old service is stopped before its exe is asked to uninstall it.
			StopService(SERVICE_NAME_OLD);
			UninstallService(SERVICE_NAME_OLD, oldExePath);
		}

		public override void Commit(IDictionary savedState)
		{
			base.Commit(savedState);
			
			// インストール成功
			string newExePath = Path.Combine(this.Context.Parameters["dir"], EXE_NAME_NEW);
			
			// This runs in Commit, after every installer's Install has succeeded, so the new exe
			// is already on disk.
			InstallService(SERVICE_NAME_NEW, newExePath);

			EnableService(SERVICE_NAME_NEW);
			StartService(SERVICE_NAME_NEW);
			OverwriteDiscription();
		}

		public override void Rollback(IDictionary savedState)
		{
			base.Rollback(savedState);
		}

		public override void Uninstall(IDictionary savedState)
		{
			base.Uninstall(savedState);
			
			// アンインストール開始
			string newExePath = Path.Combine(this.Context.Parameters["dir"], EXE_NAME_NEW);

			StopService(SERVICE_NAME_NEW);
			UninstallService(SERVICE_NAME_NEW, newExePath);
		}

		/// <summary>
		/// Compares with ==, which is ordinal and case-sensitive, so "norvozo" would not match
		/// "NorvoZo".
		/// </summary>
		private static bool IsServiceExists(string serviceName)
		{
			foreach (ServiceController scT in ServiceController.GetServices())
			{ 
				if (serviceName == scT.ServiceName)
				{
					return true;
				}
			}
			return false;
		}

		private static void InstallService(string serviceName, string exePath)
		{
			// Skips the exe if a service with this name is already registered, so running the
			// install again does not register it twice.
			if (IsServiceExists(serviceName))
			{
				return;
			}

			// Blocks until the exe exits.
			using (Process p = Process.Start(exePath, "install"))
			{
				p.WaitForExit();
			}
		}

		private static void UninstallService(string serviceName, string exePath)
		{
			if (!IsServiceExists(serviceName))
			{
				return;
			}
			
			using (Process p = Process.Start(exePath, "uninstall"))
			{
				p.WaitForExit();
			}
		}

		private static void StartService(string serviceName)
		{
			if (!IsServiceExists(serviceName))
			{
				return;
			}

			using (ServiceController sc = new ServiceController(serviceName))
			{
				sc.Refresh();
				// Only a Stopped service is started. Pending or paused states are left as they
				// are.
				if (sc.Status == ServiceControllerStatus.Stopped)
				{
					sc.Start();
				}
			}
		}

		private static void StopService(string serviceName)
		{
			if (!IsServiceExists(serviceName))
			{
				return;
			}

			using (ServiceController sc = new ServiceController(serviceName))
			{
				sc.Refresh();
				if (sc.Status == ServiceControllerStatus.Running)
				{
					sc.Stop();
					TimeSpan timeout = new TimeSpan(0, 0, WAIT_TIMEOUT_STOP);
					// Throws a System.ServiceProcess.TimeoutException if the service is not
					// stopped within 20 seconds, which fails the calling installer step.
					sc.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
				}
			}
		}

		private void EnableService(string serviceName)
		{
			if (!IsServiceExists(serviceName))
			{
				return;
			}
			
			// For example, this gives: config "NorvoZo" start=auto.
			string arg = string.Format("config \"{0}\" start=auto", serviceName);
			using(Process proc = Process.Start(
						new ProcessStartInfo()
						{
							FileName = "sc.exe",
							Arguments = arg,
							RedirectStandardOutput = true,
							RedirectStandardError = true,
							UseShellExecute = false,
							CreateNoWindow = true,
						}
					  ))
			{
				proc.WaitForExit();
			}
		}
		
		/// <summary>
		/// There is no existence check here. Reading ServiceHandle throws if the service cannot be
		/// opened.
		/// </summary>
		private static void OverwriteDiscription()
		{
			using (ServiceController sc = new ServiceController(SERVICE_NAME_NEW))
			{
				// サービスハンドル取得
				IntPtr hService = sc.ServiceHandle.DangerousGetHandle();

				// AssemblyInfo.csからASSEMBLY_PRODUCT, ASSEMBLY_DESCRIPTIONを取得
				Assembly exe_assembly = Assembly.GetExecutingAssembly();
				// Indexing with [0] throws if the attribute is absent. For example, product "A"
				// and description "B" give "A B".
				string assemblyProduct = ((AssemblyProductAttribute)exe_assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product;
				string assemblyDescription = ((AssemblyDescriptionAttribute)exe_assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;
				string serviceDescription = string.Format("{0} {1}", assemblyProduct, assemblyDescription);

				// サービスの説明changeServiceConfig2に渡す
				SERVICE_DESCRIPTION sd = new SERVICE_DESCRIPTION();
				sd.lpDescription = serviceDescription;
				// The buffer holds only the struct, which is a single string pointer. The string it
				// points to and the buffer are freed once the call returns.
				IntPtr buff = Marshal.AllocHGlobal(Marshal.SizeOf(sd));
				Marshal.StructureToPtr(sd, buff, false);
				
				// Info level 1 is SERVICE_CONFIG_DESCRIPTION.
				ChangeServiceConfig2(hService, 1, buff);
				
				// This must run before FreeHGlobal, because it reads the string pointer stored in
				// buff.
				Marshal.DestroyStructure(buff, typeof(SERVICE_DESCRIPTION));
				Marshal.FreeHGlobal(buff);
			}
		}
	}
}
