/*
 * Starts the main form only when given exactly two arguments and no other copy of the program is
 * running; if another copy is running it shows an alert, and with any other argument count it
 * exits without doing anything.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Office365Backup.Common;
using Office365Backup.View;

namespace Office365Backup
{
	internal static class Program
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[STAThread]
		private static void Main(string[] args)
		{
			// Any other argument count returns at once, with no window.
			if (args.Length == 2)
			{
				string firstArgument = args[0];
				string secondArgument = args[1];
				if (CheckIfAppRunning())
				{
					AnotherInstance anotherInstance = new AnotherInstance();
					anotherInstance.ShowAnotherInstance();
				}
				else
				{
					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);
					Application.Run(new SysMainForm(firstArgument, secondArgument));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool CheckIfAppRunning()
		{
			bool isRunning = false;
			try
			{
				string processName = Process.GetCurrentProcess().ProcessName;
				MessageConst.m_ExceptionLogger.LogError(processName, " ", " ");
				// Mono names other Mono-hosted programs after the runtime ("mono-sgen"): those are found by their command line
				System.Collections.Generic.List<Process> instances = new System.Collections.Generic.List<Process>();
				foreach (Process process in Process.GetProcesses())
				{
					if (process.ProcessName == processName)
						instances.Add(process);
					else if (process.ProcessName.StartsWith("mono") && System.IO.File.ReadAllText("/proc/" + process.Id + "/cmdline").Contains(processName + ".exe"))
						instances.Add(process);
				}
				Process[] processes = instances.ToArray();
				// The current process matches itself, so a count above one means another copy
				// exists; for example, two matches return true.
				if (processes.Length > 1)
				{
					isRunning = true;
				}
			}
			catch (Exception)
			{
			}
			// Any failure, such as an unreadable /proc entry, ends the search and reports false,
			// letting startup go ahead.
			return isRunning;
		}

		internal class AnotherInstance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ShowAnotherInstance()
			{
				try
				{
					// Failures while showing the alert are swallowed, and Main then returns,
					// ending the program.
					MessageClass.ShowAlert(MessageClass.CompanyName + " " + MessageClass.ProductName, "Another instance of application is already running.", MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
				}
				catch (Exception exception)
				{
				}
			}
		}
	}
}
