using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Logger;

namespace TORTEZA.ReaderManager
{
    /// <summary>
    /// Creates a reader out of its DLL by path: the twin of the writer manager, but a reader has no factory,
    /// so its class is constructed directly with the creation arguments.
    /// </summary>
    public class ReaderManager
    {
        #region data members
        private const string CLASS_NAME = "ReaderManager";
        private readonly ExceptionLogger m_objLogFile = new ExceptionLogger("");
        #endregion

        #region public functions
        /// <summary>
        /// Loads the reader assembly (or takes the one of that name already loaded), finds the class by its full or
        /// short name and constructs it with the arguments (a public or non-public class, through its public constructor).
        /// </summary>
        /// <param name="p_strDLLFullPath">Full path of the reader DLL.</param>
        /// <param name="p_strClassName">Full or short name of the reader class.</param>
        /// <param name="p_objParams">Arguments of the reader's constructor.</param>
        /// <returns>The reader, or null when the DLL, the class or a matching constructor is missing.</returns>
        public object GetReader(string p_strDLLFullPath, string p_strClassName, object[] p_objParams)
        {
            try
            {
                // An assembly is matched by file name only. An already loaded assembly of that
                // name is reused even when it came from another directory.
                string l_strAssemblyName = Path.GetFileNameWithoutExtension(p_strDLLFullPath);
                Assembly l_objAssembly = AppDomain.CurrentDomain.GetAssemblies()
                    .FirstOrDefault(a => a.GetName().Name.Equals(l_strAssemblyName, StringComparison.OrdinalIgnoreCase));
                if (l_objAssembly == null)
                {
                    // The file check happens only when nothing of that name is loaded yet.
                    if (!File.Exists(p_strDLLFullPath))
                    {
                        m_objLogFile.LogError(CLASS_NAME, "GetReader", "File does not exist: " + p_strDLLFullPath);
                        return null;
                    }
                    l_objAssembly = Assembly.LoadFrom(p_strDLLFullPath);
                }

                // The full name is tried first. Failing that, the first class with the short name
                // wins, which depends on GetTypes order when two namespaces share the name.
                Type l_objType = l_objAssembly.GetType(p_strClassName, false)
                    ?? l_objAssembly.GetTypes().FirstOrDefault(t => t.IsClass && t.Name == p_strClassName);
                if (l_objType == null)
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetReader", "Class not found: " + p_strClassName);
                    return null;
                }
                // Constructors of any accessibility are considered. A null p_objParams selects the
                // parameterless one, and no match or an ambiguous match lands in the catch.
                return Activator.CreateInstance(l_objType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, p_objParams, null);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetReader", ex);
                return null;
            }
        }
        #endregion
    }
}
