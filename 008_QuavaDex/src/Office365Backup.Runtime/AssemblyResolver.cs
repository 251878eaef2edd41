/*
 * Subscribes ResolveAssembly to the current AppDomain's AssemblyResolve event and reduces assembly
 * display names to their simple names.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Office365Backup.Runtime
{
	internal partial class AssemblyResolver
	{
		private static bool initialized = false;

		private static Hashtable assemblyNames = new Hashtable();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
			if (!AssemblyResolver.initialized)
			{
				// Set before subscribing so repeated calls skip adding a second handler.
				AssemblyResolver.initialized = true;
				AppDomain currentDomain = AppDomain.CurrentDomain;
				currentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolver.ResolveAssembly);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetShortName(string e)
		{
			string str = e.Trim();
			int i = str.IndexOf(',');
			if (i >= 0)
			{
				str = str.Substring(0, i);
			}
			return str;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AssemblyResolver()
		{
		}
	}
}
