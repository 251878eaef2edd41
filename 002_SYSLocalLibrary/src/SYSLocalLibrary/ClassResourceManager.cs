using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Reflection;
using log4net;

namespace SYSLocalLibrary
{
    /// <summary>
    ///   Class which works on extracting information from resource
    ///   manager on a particular culture, which has been set initially.
    /// </summary>
    /// 
    /// <remarks>
    ///   The class helps in performing various options, which helps in performing 
    ///   various operations on resource manager.
    ///   Provides us with the import options:
    ///   a) Getting information from Resource File.
    /// </remarks>
    public class ClassResourceManager
    {
        public ILog m_objLogFile = LogManager.GetLogger("ClassResourceManager class");  //Create Object of Log File
        public ResourceManager p_objResourceManager = null;             //Creat Object of CLASS NAME ResourceManager of C# library
        public string CLASS_NAME = "ClassResourceManager";              //Class Name

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ClassResourceManager()
        {
            try
            {
                // GetExecutingAssembly returns the assembly that holds this class, so resources
                // are looked up there under the fixed base name, not in the calling application.
                p_objResourceManager = new ResourceManager("MailExaminer.MailExaminer", Assembly.GetExecutingAssembly());
            }
            catch (Exception exc)
            {
                m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Exception Message::" + exc.Message);
                m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Stack Trace::" + exc.StackTrace);
            }
        }

        /// <summary>
        /// Constructor taking object of executing Assembly
        /// </summary>
        /// <param name="p_objExecutingAssembly">Object of Executing assembly</param>
        public ClassResourceManager(Assembly p_objExecutingAssembly)
        {
            try
            {
                // A null assembly makes the ResourceManager constructor throw; the exception is
                // only logged and p_objResourceManager stays null, so every later GetString
                // returns "".
                p_objResourceManager = new ResourceManager("MailExaminer.MailExaminer", p_objExecutingAssembly);
            }
            catch (Exception exc)
            {
                m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Exception Message::" + exc.Message);
                m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Stack Trace::" + exc.StackTrace);
            }
        }

        /// <summary>
        /// Constructor taking FullyQualifiedNameSpace and object of Executing Assembly
        /// </summary>
        /// <param name="p_strFullyQualiFiedNameSpace">Fully Qualified NameSpace</param>
        /// <param name="p_objExecutingAssembly">Object of Executing Assembly</param>
        public ClassResourceManager(string p_strFullyQualiFiedNameSpace, Assembly p_objExecutingAssembly)
        {
            try
            {
                // Missing resources are not detected here; ResourceManager reports them on the
                // first lookup, which GetString catches.
                p_objResourceManager = new ResourceManager(p_strFullyQualiFiedNameSpace, p_objExecutingAssembly);
            }
            catch (Exception exc)
            {
                m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Exception Message::" + exc.Message);
                m_objLogFile.Error("ClassResourceManager->ClassResourceManager::Stack Trace::" + exc.StackTrace);
            }
        }

        /// <summary>
        ///Functiion to Get Label String
        /// </summary>
        /// <param name="p_strName">ResouceLable</param>
        /// <param name="p_strSelectedLanguage">Selected Language</param>
        /// <returns>Lable String</returns>
        public string GetString(string p_strName, string p_strSelectedLanguage)
        {
            string sReturnValue = "";                           //String variable to hold the Retrun Value
            CultureInfo objCultureInfo = null;                  //Object of Culture Info class
            try
            {
                //replacing "(" and ")" from the Controls ID and Label
                if (p_strName.Contains("(") || p_strName.Contains(")"))
                {
                    // Both brackets are dropped wherever they appear, so "Save(Ctrl+S)" is looked
                    // up as "SaveCtrl+S"; resource keys must be stored without brackets.
                    p_strName = p_strName.Replace("(", "");
                    p_strName = p_strName.Replace(")", "");
                }

                // A null or unknown culture name throws here and the method returns "".
                objCultureInfo = new CultureInfo(p_strSelectedLanguage);
                sReturnValue = p_objResourceManager.GetString(p_strName, objCultureInfo);
                // ResourceManager.GetString gives null, not "", when the key is absent, so callers
                // can get either value for a missing label.
                return sReturnValue;
            }
            catch (Exception exc)
            {
                // Failures are logged at Info level, not Error like the constructors.
                m_objLogFile.Info("ClassResourceManager->GetString::Exception Message::" + exc.Message);
                m_objLogFile.Info("ClassResourceManager->GetString::Stack Trace::" + exc.StackTrace);

                return "";
            }
        }

    }
}
