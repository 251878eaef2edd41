/*
 * Loads a DLL from a path at run time and finds a concrete class by its simple name whose
 * base-type chain reaches a type named IWriterFactory or IMailboxWriterFactory. It creates that
 * class with its parameterless constructor and calls its CreateInstance method with the caller's
 * arguments. GetWriter filters the types and hands a match to Process, which makes the reflection
 * calls. Errors are logged through the shared log4net logger and give a null result.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Config;

namespace TORTEZA.WriterManager
{
	public class WriterManager
	{
		public WriterManager()
		{
			m_objLogFile = log4net.LogManager.GetLogger("WriterManager");
            m_objLogFile.Info("WriterManager() -> ");
			log4net.Config.XmlConfigurator.Configure();
		}

		/// <summary>
		/// Recurses up the base types, returning true at the first base named exactly
		/// IWriterFactory or IMailboxWriterFactory, and false on reaching Object or a null base.
		/// Only names are compared, so the namespace is ignored.
		/// </summary>
		private bool CheckBaseType(Type p_type)
		{
			if (p_type != null && p_type.BaseType != null)
			{
				if (p_type.BaseType.Name.ToLower().CompareTo("object") != 0)
				{
					if (p_type.BaseType.Name.CompareTo("IWriterFactory")==0 || p_type.BaseType.Name.CompareTo("IMailboxWriterFactory")==0)
					{
						return true;
					}
					else
					{
						return CheckBaseType(p_type.BaseType);
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		public object GetWriter(string p_strDLLFullPath,string FactoryClassName,object[] p_objParams)
		{
            m_objLogFile.Error("WriterManager() -> " + p_strDLLFullPath);

            if (!File.Exists(p_strDLLFullPath))
			{
                m_objLogFile.Error("WriterManager() -> File does not Exists.");
				return null;
			}
			Assembly objAssembly = null;
			try
			{
				objAssembly = System.Reflection.Assembly.LoadFile(p_strDLLFullPath);
			}
			catch(Exception e)
			{
                m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
			}
			Type[] arrType = null;
			try
			{
				arrType = objAssembly.GetTypes();
			}
			catch(Exception e)
			{
                m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
			}
			if (arrType == null)
			{
				return null;
			}

			foreach(Type type in arrType)
			{
				try
				{
					// The name match is exact and case-sensitive, and the direct base must be
					// abstract. An exception on one type is logged and the loop tries the next.
					if(type.Name.ToString().Equals(FactoryClassName) && !type.IsInterface  && type.IsClass && this.CheckBaseType(type) && type.BaseType!=null && type.BaseType.IsAbstract == true)
					{
                        m_objLogFile.Error("Process");
						return this.Process(type,type.Name, "CreateInstance" ,	p_objParams);
					}
					
				}
				catch(Exception exp)
				{

                    m_objLogFile.Error(exp.Message);
				}
			}
			return null;
		}

		private object Process(Type p_type,string className, string methodName, object[] parameterForTheMethod)
		{
            m_objLogFile.Info("WriterManager -> Process()");
			object returnValue = null;
			MethodInfo mi = null;
			ConstructorInfo ci = null;
			object objInstance = null;
			Type type = p_type;
			Type[] paramType;
			int i =0;
			try
			{
				// There is one slot per argument, filled from each argument's runtime type, so
				// GetMethod picks the overload taking exactly those types. A null argument array
				// throws here, and the method returns null.
				paramType = new Type[parameterForTheMethod.GetUpperBound(0)+1];
				foreach (object temp in parameterForTheMethod)
				{
					
					if(temp != null)
					{
						paramType[i] = temp.GetType();
					}
					i++;
				}				

				mi = type.GetMethod(methodName, paramType);

				// A parameterless constructor is required, because CreateInstance is invoked on
				// this new instance.
				ci = type.GetConstructor(Type.EmptyTypes);
				objInstance = ci.Invoke(null);	

				returnValue = mi.Invoke(objInstance, parameterForTheMethod);
				if(returnValue == null)
				{
                    m_objLogFile.Error("NULLLLL");
				}
                m_objLogFile.Error("Success");
            }
			catch(Exception Ex)
			{
                m_objLogFile.Error(Ex.Message + "\n" + Ex.StackTrace);
			}
			finally
			{
				mi = null;
				ci = null;
				objInstance = null;
				type = null;
				paramType = null;
			}
			return returnValue;
		}
		
		public ILog m_objLogFile;
	}
}
