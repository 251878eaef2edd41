using System;
using System.IO;
using System.Reflection;

namespace Office365Backup.Runtime
{
	/// <summary>
	/// The resolve handler that AssemblyResolver.Initialize subscribes to AppDomain.AssemblyResolve:
	/// a reference that fails to bind is answered with the assembly
	/// of the same short name, already loaded or beside the program, and remembered in assemblyNames.
	/// </summary>
	internal partial class AssemblyResolver
	{
		private static Assembly ResolveAssembly(object p_Sender, ResolveEventArgs p_Args)
		{
			string l_ShortName = AssemblyResolver.GetShortName(p_Args.Name);
			// A missing key and a cached null both read as null, so a name that wasn't found is
			// searched again on every request.
			Assembly l_Assembly = (Assembly)AssemblyResolver.assemblyNames[l_ShortName];
			if (l_Assembly == null)
			{
				foreach (Assembly l_Loaded in AppDomain.CurrentDomain.GetAssemblies())
				{
					// Version and culture are ignored. Among loaded assemblies with this short
					// name, the last one enumerated wins.
					if (l_Loaded.GetName().Name == l_ShortName)
						l_Assembly = l_Loaded;
				}
				string l_Path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, l_ShortName + ".dll");
				if (l_Assembly == null && File.Exists(l_Path))
					l_Assembly = Assembly.LoadFrom(l_Path);
				AssemblyResolver.assemblyNames[l_ShortName] = l_Assembly;
			}
			return l_Assembly;
		}
	}
}
