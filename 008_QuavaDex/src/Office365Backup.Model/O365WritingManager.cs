/*
 * Writes backed-up mailbox items to one of three outputs chosen by m_BackupOptionEnum: a mailbox
 * writer (O365), a PST writer, or .eml files on disk. CreateWriter looks up the factory class and
 * DLL for that option in the encrypted XML/Writer.xml, obtains an IWriter and subscribes to its
 * export events. AddItem then routes each item by its runtime type name, applies demo caps and
 * folder-path rewriting, and either hands the item to the writer or converts it to an .eml file.
 * Success events advance per-type counters and re-raise eveOnSucess with a column index, and
 * failures append CSV rows to m_FailureList. For the writer outputs, callers set
 * m_BackupOptionEnum, fill m_LstFolders and call CreateWriter before AddItem, then call
 * ReleaseWriter.
 */
using System;
using System.IO;
using System.Linq;

using System.Xml;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using TORTEZA.Writer;

using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;

using Office365Backup.Common;

namespace Office365Backup.Model
{
    /// <summary>
    /// Holds the state of one writing run: the active writer, the folder list used to resolve
    /// folder ids, running counters, demo flags and the failure report. Counters and demo flags are
    /// set only by their initializers and the constructor, so a new instance is needed to start
    /// again from zero.
    /// </summary>
    class O365WritingManager
    {
        #region Members

        #region public members
        /// <summary>
        /// Handed to convertEmailItemToEml as its temporary-folder argument.
        /// </summary>
        string m_TempPath = null;
        internal string m_MailboxName =null;
        /// <summary>
        /// Prefixed to every success event and to every row of the failure report.
        /// </summary>
        internal string m_MaiboxID = null;

        /// <summary>
        /// Set by CreateWriter and cleared by ReleaseWriter. AddtoPst, AddtoOffice365 and
        /// GetFolderItem call through it, so CreateWriter must succeed before items are added for
        /// PST or O365 output.
        /// </summary>
        internal IWriter m_ObjWriter = null;

        #endregion

        #region private members

        /// <summary>
        /// Event that will be raised for successfull 
        /// item save .
        /// </summary>
        internal event OnSucessSave eveOnSucess;

        /// <summary>
        /// Raised when an .eml file is written under a shortened or relocated path, carrying the
        /// original and changed names.
        /// </summary>
        internal event FileNameChanged eveFileNameChanged;
        /// <summary>
        /// Maps a writer name to a two-element object array {DLL name, class name}, filled by
        /// LoadDLLFromXML. A name that is already present keeps its first entry.
        /// </summary>
        internal Hashtable m_objReaderDLLList = null;
        #endregion

        #region public members

        /// <summary>
        /// Folders of the mailbox being written, searched by GetFolderItem on the FolderID string.
        /// An item whose folder id is absent resolves to a null folder.
        /// </summary>
        internal List<Folder> m_LstFolders = null;
        internal List<string> m_FailureList = new List<string>() { "Folder,Subject," }; // header row: the report counts the rows after it
        /// <summary>
        /// Selects the output. AddItem dispatches on it, checkBaseType chooses the factory base
        /// name from it, and CreateWriter uses its ToString() as the Name looked up in Writer.xml.
        /// </summary>
        internal OperationParam.WriterType m_BackupOptionEnum;

        /// <summary>
        /// Chooses the .eml file-name pattern in ConvertMailToEml. Only 0 to 9 produce a name. With
        /// the default -1, the name stays null, the sanitising call throws, the outer catch logs
        /// it, and no file is written.
        /// </summary>
        internal int m_SelectedNamingIndex = -1;
        #endregion public members

        #region counters
        /// <summary>
        /// Running per-type totals. The success handler advances them, and ConvertMailToEml
        /// advances the mail count. The demo caps in AddtoPst, AddtoOffice365 and ConvertMailToEml
        /// compare against these totals. Distribution lists share m_ContCount with contacts.
        /// </summary>
        internal int m_CalCount = 0;
        internal int m_ContCount = 0;
        internal int m_MailCnt = 0;
        internal int m_TaskCnt = 0;
        internal int m_NoteCnt = 0;
        internal int m_JournalCnt = 0;
        internal int m_DistListCnt = 0;

        /// <summary>
        /// Set to true when the demo cap for that item type is reached; after that, further items
        /// of the type are skipped. m_DemoContactComplete covers both contacts and distribution
        /// lists.
        /// </summary>
        internal bool m_DemoMailComplete;
        internal bool m_DemoCalComplete;
        internal bool m_DemoContactComplete;
        internal bool m_DemoJornalComplete;
        internal bool m_DemoTaskcomplete;
        /// <summary>
        /// When false, AddtoOffice365 keeps only the mail folder segments after the third. When
        /// true, the mail's full FolderPath is used.
        /// </summary>
        internal bool m_IsFolderHierarchy;
        #endregion counters

        #endregion Members


        #region Constructor
        internal O365WritingManager()
        {
            // Both collections start null from their initializers, so the constructor creates them
            // empty; callers add folders to m_LstFolders afterwards.
            if (m_LstFolders == null)
                m_LstFolders = new List<Folder>();

            m_DemoMailComplete = false;
            m_DemoCalComplete = false;
            m_DemoContactComplete = false;
            m_DemoJornalComplete = false;
            m_DemoTaskcomplete = false;
            m_IsFolderHierarchy = false;

            if (m_objReaderDLLList == null)
                m_objReaderDLLList = new Hashtable();

        }
        #endregion Constructor

        #region Public Methods
        /// <summary>
        /// This function will fetch the DLL name and class name for 
        /// the passed type from the constant XML file of the application.
        /// </summary>
        /// <param name="p_WriterName">Type of writer e.g:- PST,EML,EMLX etc</param>
        /// <param name="p_FactoryClassName">Out parameter which will get the value of class to be created</param>
        /// <param name="p_DllName">out parameter that will have the name of dll to be loaded for the creation of the class</param>
        private void GetClassNameFromWriterXMLFile(string p_WriterName, out string p_FactoryClassName, out string p_DllName)
        {
            // Outputs start empty. A missing file, empty decryption, no matching node or an
            // exception all leave empty class and DLL names.
            p_FactoryClassName = string.Empty;
            p_DllName = string.Empty;
            FileProtection l_FileProtectionObj = null;

            XmlDocument objXMLDocument = null;
            XmlNodeList objXmlNodeList = null;

            try
            {
                // Writer.xml is read from an XML folder next to the executing assembly, and
                // FileProtection decrypts it into XML text before parsing.
                string AssemblyPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string l_strPath = Path.Combine(AssemblyPath, "XML", "Writer.xml");

                if (File.Exists(l_strPath))
                {
                    l_FileProtectionObj = new FileProtection();
                    string l_strXML = l_FileProtectionObj.DecryptXMLFile(l_strPath);
                    // A decryption that yields null or an empty string is treated like a missing
                    // file.
                    if (!string.IsNullOrEmpty(l_strXML))
                    {
                        objXMLDocument = new XmlDocument();
                        objXMLDocument.LoadXml(l_strXML);
                        objXmlNodeList = objXMLDocument.GetElementsByTagName("Writer");
                        foreach (XmlNode l_objNode in objXmlNodeList)
                        {
                            // A node counts only if it is a Writer element carrying Name, Dll and
                            // ClassName attributes. Name is matched case-insensitively and the
                            // first match wins. Example: p_WriterName "PST" matches Name="pst".
                            if (l_objNode != null && l_objNode.Name.ToLower() == "Writer".ToLower() && l_objNode.Attributes["Name"] != null && l_objNode.Attributes["Dll"] != null && null!=l_objNode.Attributes["ClassName"])
                            {
                                if (l_objNode.Attributes["Name"].Value.ToLower() == p_WriterName.ToLower())
                                {
                                    p_FactoryClassName = l_objNode.Attributes["ClassName"].Value;
                                    p_DllName = l_objNode.Attributes["Dll"].Value;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            
            catch (Exception Ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "GetClassNameFromWriterXMLFile", Ex);
            }
            finally
            {
                if (null != l_FileProtectionObj)
                    l_FileProtectionObj = null;

                objXMLDocument = null;
                objXmlNodeList = null;
            }

        }
        /// <summary>
        /// Fills the writer dll list with the dll data read from the xml file.
        /// </summary>
        private bool LoadDLLFromXML()
        {
            // Reads the same decrypted Writer.xml and caches each selected node's Name, Dll and
            // ClassName in m_objReaderDLLList. Returns false when the file is missing or any step
            // throws, including a node that lacks one of the three attributes, because reading
            // .Value on a missing attribute throws.
            string l_StrReader = string.Empty;
            XmlDocument l_objXMLDocument = null;
            string FilePath = string.Empty;
            object[] obj = null;
            FileProtection l_objEncrypt = null;

            try
            {
                string AssemblyPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                FilePath = Path.Combine(AssemblyPath, "XML", "Writer.xml");
                if (!File.Exists(FilePath))
                {
                    MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "LoadTheReaderDLLFromXML", "--->File Not Present");
                    return false;
                }

                l_objEncrypt = new FileProtection();
                string xmlString = l_objEncrypt.DecryptXMLFile(FilePath);

                l_objXMLDocument = new XmlDocument();
                l_objXMLDocument.LoadXml(xmlString);

                XmlNodeList l_objXmlNodeList = l_objXMLDocument.SelectNodes("Writers");
                foreach (XmlNode l_objXmlNode in l_objXmlNodeList)
                {
                    string l_strWriter = l_objXmlNode.Attributes["Name"].Value;
                    string l_strDLLName = l_objXmlNode.Attributes["Dll"].Value;
                    string l_strClassName = l_objXmlNode.Attributes["ClassName"].Value;
                    obj = new object[2];
                    obj[0] = l_strDLLName;
                    obj[1] = l_strClassName;
                    // A duplicate writer name keeps its first pair; the check stops Hashtable.Add
                    // from throwing on the repeat key.
                    if (!m_objReaderDLLList.Contains(l_strWriter))
                    {
                        m_objReaderDLLList.Add(l_strWriter, obj);
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "LoadTheReaderDLLFromXML", Ex.Message);
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "LoadTheReaderDLLFromXML", Ex.StackTrace);
                return false;
            }

            return true;

        }
        /// <summary>
        /// This function will be loading the dll into the class factory
        /// for execution.
        /// </summary>
        /// <param name="p_strDLLFullPathToLoad">full path of the dll to be loaded.</param>
        /// <param name="p_objParams">parameters to be passed to the constructor.</param>
        /// <returns>returns the object if dll is loaded.</returns>
        private object LoadDllFromPathUsingReflection(string p_strDLLFullPathToLoad, object[] p_objParams)
        {
            #region Local Variables
            // Loads the assembly at the given path and returns the result of CreateInstance on the
            // first class that passes checkBaseType and whose direct base type is abstract.
            // Returns null when no type qualifies or when loading or scanning throws.
            Assembly l_Assembly = null;
            string l_strAssemblyQualified = string.Empty;

            object l_ObjLoadedObject = null;
            #endregion

            try
            {
                //reject if the file is not present 
                if (!File.Exists(p_strDLLFullPathToLoad))
                {
                    return false;
                }

                #region (line 1,2,3)
                l_Assembly = System.Reflection.Assembly.LoadFrom(p_strDLLFullPathToLoad);

                //get the types from the assembly
                Type[] l_type = l_Assembly.GetTypes();

                foreach (Type type in l_type)
                {
                    //if type is an interface then don't check the base type.
                    if (type.IsInterface || !type.IsClass)
                    {
                        continue;
                    }

                    //Skip types that do not derive from the writer factory
                    //for the selected backup option.
                    if (!checkBaseType(type))
                    {
                        continue;
                    }

                    // Only a type whose direct base is abstract is instantiated, even when
                    // checkBaseType found the factory base further up the chain for O365.
                    if (null == type.BaseType || (!type.BaseType.IsAbstract))
                    {
                        continue;
                    }

                    // process builds the type with its parameterless constructor and calls the
                    // CreateInstance overload that matches the runtime types of p_objParams.
                    l_ObjLoadedObject = process(type, "CreateInstance", p_objParams);

                    // The first qualifying type is used; types after it in the assembly are not
                    // examined.
                    return l_ObjLoadedObject;
                }
                #endregion
            }
            catch (Exception Ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "LoadDllFromPathUsingReflection", Ex);
            }
            return l_ObjLoadedObject;
        }

        /// <summary>
        /// Creates the writer of the chosen output (m_BackupOptionEnum, PST or O365): the factory class and its DLL
        /// are looked up in XML/Writer.xml, the writer manager loads the factory and creates the writer with the
        /// parameters, and the writer's events are subscribed.
        /// </summary>
        /// <param name="p_objCreateParams">CreateWriterParams (PST) or CreateMailboxWriterParams (O365).</param>
        /// <returns>true when the writer was created.</returns>
        internal bool CreateWriter(object p_objCreateParams)
        {
            string l_strClassName = null;
            string l_strDllName = null;
            try
            {
                GetClassNameFromWriterXMLFile(m_BackupOptionEnum.ToString(), out l_strClassName, out l_strDllName);
                // When Writer.xml has no entry for the option, l_strDllName is empty and this path
                // is just the assembly directory. A null result from GetWriter, or a result that
                // is not an IWriter, then logs and returns false.
                string l_strDllPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), l_strDllName);
                m_ObjWriter = new TORTEZA.WriterManager.WriterManager().GetWriter(l_strDllPath, l_strClassName, new object[] { p_objCreateParams }) as IWriter;
                if (null == m_ObjWriter)
                {
                    MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "CreateWriter", "No writer from " + l_strDllPath + " " + l_strClassName);
                    return false;
                }
                // Handlers are attached to each newly created writer. The counters they advance
                // are not reset here, so totals carry over across writers created on the same
                // instance.
                m_ObjWriter.OnExportSuccess += new ExportSuccess(m_ObjWriter_OnExportSuccess);
                m_ObjWriter.OnExportFailure += new ExportFailure(m_ObjWriter_OnExportFailure);
                m_ObjWriter.OnExportDriveFull += new ExportDriveFull(m_ObjWriter_OnExportDriveFull);
                m_ObjWriter.onExportFileNameChanged += new ExportFileNameChanged(m_ObjWriter_onExportFileNameChanged);
                return true;
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "CreateWriter", ex);
                return false;
            }
        }

        /// <summary>
        /// Releases the writer once its mailbox is written.
        /// </summary>
        internal void ReleaseWriter()
        {
            // The field is cleared in finally, so a Release that throws still leaves no writer
            // behind. CreateWriter must run again before the next PST or O365 item.
            try
            {
                if (null != m_ObjWriter)
                    m_ObjWriter.Release();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "ReleaseWriter", ex);
            }
            finally
            {
                m_ObjWriter = null;
            }
        }

        /// <summary>
        /// Maps the written item's type to a counter and a column index (1 mail, 2 appointment, 3
        /// contact or distribution list, 4 task, 5 journal) and raises eveOnSucess with the
        /// pre-incremented count. The increments sit inside the subscriber check, so counters, and
        /// with them the demo caps, advance only while eveOnSucess has a handler.
        /// </summary>
        void m_ObjWriter_OnExportSuccess(TORTEZA.Writer.ItemInfo p_objItemInfo)
        {
            try
            {
                TORTEZA.Writer.ItemType l_IType = p_objItemInfo.Type;
                //if the event is not null then raise it..
                if (null != eveOnSucess)
                {
                        switch (l_IType)
                        {
                            case TORTEZA.Writer.ItemType.Appointment:
                                eveOnSucess(m_MaiboxID,
                                  ++m_CalCount,
                                  2,
                              p_objItemInfo);
                                break;
                            case TORTEZA.Writer.ItemType.Contact:
                                eveOnSucess(m_MaiboxID,
                                  ++m_ContCount,
                                  3,
                              p_objItemInfo);
                                break;
                            case TORTEZA.Writer.ItemType.DistributionList:
                                eveOnSucess(m_MaiboxID,
                                  ++m_ContCount,
                                  3,
                              p_objItemInfo);
                                break;
                            case TORTEZA.Writer.ItemType.Mail:
                                eveOnSucess(m_MaiboxID,
                                  ++m_MailCnt,
                                  1,
                              p_objItemInfo);
                                break;
                            case TORTEZA.Writer.ItemType.Journal:
                                eveOnSucess(m_MaiboxID,
                                  ++m_JournalCnt,
                                  5,
                              p_objItemInfo);
                                break;
                            // Folder writes raise no event and count nothing.
                            case TORTEZA.Writer.ItemType.Folder:

                                break;
                            case TORTEZA.Writer.ItemType.Tasks:
                                eveOnSucess(m_MaiboxID,
                                   ++m_TaskCnt,
                                   4,
                               p_objItemInfo);
                                break;
                            // Any other item type is counted and reported as mail.
                            default:
                                eveOnSucess(m_MaiboxID,
                                  ++m_MailCnt,
                                  1,
                              p_objItemInfo);
                                break;
                        }
                }
            }
            catch (Exception ex)
            {

                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "m_ObjWriter_OnExportSuccess", ex);
            }
        }

        /// <summary>
        /// Writer-side renames are not forwarded; eveFileNameChanged is raised only by this class's
        /// own .eml path handling.
        /// </summary>
        void m_ObjWriter_onExportFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
        }


        /// <summary>
        /// Appends one report row of the form mailbox id, folder path, ",", subject, "," to
        /// m_FailureList. The id and folder path are joined with no separator, and a null subject
        /// becomes "No Subject". Example: id "u1", folder "\Inbox" and subject "Hi" give
        /// "u1\Inbox,Hi,".
        /// </summary>
        void m_ObjWriter_OnExportFailure(TORTEZA.Writer.ItemInfo p_objItemInfo)
        {
            string itemIdentity = null;
            try
            {
                itemIdentity = m_MaiboxID + p_objItemInfo.FolderPath;
                if (p_objItemInfo.Subject != null)
                    itemIdentity += ("," + p_objItemInfo.Subject + ",");
                else
                    itemIdentity += ",No Subject,";
                m_FailureList.Add(itemIdentity);
            }
            catch(Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "m_ObjWriter_OnExportFailure", ex);
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "m_ObjWriter_OnExportFailure", ex);
            }
        }


        /// <summary>
        /// Nothing is done on a full drive; both add methods set DiskFullContinue to true before
        /// every write.
        /// </summary>
        void m_ObjWriter_OnExportDriveFull()
        {
        }





        #endregion
        #region Privaete Methods
        /// <summary>
        /// Builds a Type array from the runtime types of p_ParameterForMethod, finds the public
        /// method p_MethodName with that signature, creates p_Type through its parameterless
        /// constructor and invokes the method on that instance. Any failure, such as no matching
        /// method or no parameterless constructor, is logged and null is returned.
        /// </summary>
        object process(System.Type p_Type, string p_MethodName, object[] p_ParameterForMethod)
        {
            System.Type[] l_Types = null;
            System.Reflection.MethodInfo l_MethodInfo = null;
            System.Reflection.ConstructorInfo l_ConstructorInfo = null;
            

            Type l_ClassType = null;
            object l_RetValue = null;
            object l_InstanceOfType = null;


            int index = 0;

            try
            {
                l_ClassType = p_Type;
                // GetUpperBound(0) + 1 is the array length, so an empty parameter array gives an
                // empty signature.
                l_Types = new System.Type[p_ParameterForMethod.GetUpperBound(0) + 1];

                //Get the type of parameter to be passed to the constructor.
                //use for loop for the same.
                foreach (object l_objForEaxh in p_ParameterForMethod)
                {
                    try
                    {
                        if (null != l_objForEaxh)
                            l_Types[index] = l_objForEaxh.GetType();
                        // index advances for null parameters too, which leaves their Type slot
                        // null. GetMethod rejects a null entry in the type array, so the lookup
                        // then throws and process returns null.
                        index = index + 1;
                    }
                    catch (Exception Ex)
                    {
                        MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "process", Ex);
                    }
                }

                //Get the method name of the type.
                l_MethodInfo = l_ClassType.GetMethod(p_MethodName, l_Types);

                //Get hold of constructor in our case if default constructor is ok
                l_ConstructorInfo = l_ClassType.GetConstructor(Type.EmptyTypes);

                //Create a object out of the class.
                l_InstanceOfType = l_ConstructorInfo.Invoke(null);

                //Call the method from type with the parameters
                l_RetValue = l_MethodInfo.Invoke(l_InstanceOfType, p_ParameterForMethod);
            }
            catch (Exception Ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "process", Ex);
            }
            return l_RetValue;
        }
        /// <summary>
        /// For PST, returns true only when the direct base type is named IWriterFactory. For O365,
        /// walks up the base types recursively until one is named IMailboxWriterFactory, returning
        /// false on reaching a base named object. Other writer types, a null type and a type
        /// without a base return false. Names are compared by simple name without namespace.
        /// </summary>
        private bool checkBaseType(Type p_type)
        {
            try
            {
                if (p_type != null)
                {
                    if (p_type.BaseType != null)
                    {
                        if (p_type.BaseType.Name.ToLower().CompareTo("object") != 0)
                        {
                            if (m_BackupOptionEnum == OperationParam.WriterType.PST)
                                if (p_type.BaseType.Name.CompareTo("IWriterFactory") == 0)
                                    return true;
                            if (m_BackupOptionEnum == OperationParam.WriterType.O365)
                            {
                                if (p_type.BaseType.Name.CompareTo("IMailboxWriterFactory") == 0)
                                    return true;
                                return checkBaseType(p_type.BaseType);
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                { }
            }
            catch (Exception e)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "checkBaseType", e);
            }
            return false;
        }

        /// <summary>
        /// Maps the year from GetOutlookVersion to a size value: 2000 and 2002 give 2, 2003 and
        /// 2007 give 19, and 2010, 2013 and 2016 give 45. Any other year keeps the initial 18. The
        /// chosen value is written through LogError even on success.
        /// </summary>
        public int GetMaxPstSize()
        {
            int maxPstSize = 18;
            try
            {
                switch (GetOutlookVersion())
                {
                    case 2000:
                        maxPstSize = 2;
                        break;
                    case 2002:
                        maxPstSize = 2;
                        break;
                    case 2003:
                        maxPstSize = 19;
                        break;
                    case 2007:
                        maxPstSize = 19;
                        break;
                    case 2010:
                        maxPstSize = 45;
                        break;
                    case 2013:
                        maxPstSize = 45;
                        break;
                    case 2016:
                        maxPstSize = 45;
                        break;
                }
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "GetMaxPstSize", "=====Max Size = " + maxPstSize);

            }
            catch (Exception ex)
            {

                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "GetMaxPstSize", ex);
            }
            finally
            {
            }
            return maxPstSize;
            
        }

        /// <summary>
        /// Reads the default value of HKEY_CLASSES_ROOT\Outlook.Application\CurVer, takes the text
        /// after its last dot and maps 9, 10, 11, 12, 14, 15 and 16 to 2000, 2002, 2003, 2007,
        /// 2010, 2013 and 2016. A missing key, an unmapped number (which is logged) or an exception
        /// returns 2000. Example: "Outlook.Application.16" gives "16" and then 2016.
        /// </summary>
        internal int GetOutlookVersion()
        {
            RegistryKey RegKey = null;
            try
            {
                RegKey = Registry.ClassesRoot.OpenSubKey(@"Outlook.Application\CurVer", false);
                if (null != RegKey)
                {
                    // When the default value is absent, the fallback text ends in ".9" and
                    // therefore maps to 2000.
                    string curVer = RegKey.GetValue("", "Outlook.Application.9").ToString();
                    RegKey.Close();
                    int Verpostion = curVer.LastIndexOf(".");
                    if (Verpostion >= 0)
                    {
                        curVer = curVer.Remove(0, Verpostion + 1);
                        if (curVer.Equals("9")) return 2000;
                        else if (curVer.Equals("10")) return 2002;
                        else if (curVer.Equals("11")) return 2003;
                        else if (curVer.Equals("12")) return 2007;
                        else if (curVer.Equals("14")) return 2010;
                        else if (curVer.Equals("15")) return 2013;
                        else if (curVer.Equals("16")) return 2016;
                        else MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "GetOutlookVersion", "===========Outlook Version :: " + curVer);
                    }
                }
            }
            catch (Exception ex)
            {
                if (null != RegKey)
                    RegKey.Close();
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "GetOutlookVersion", ex);
            }
            return 2000;
        }

        /// <summary>
        /// Routes one item by m_BackupOptionEnum; any other writer type does nothing. The EML route
        /// accepts only Mail, so other item types throw on the cast and are logged.
        /// p_strDestPathWithUser becomes the root of each destination folder path.
        /// </summary>
        internal void AddItem(object p_ItemObj, string p_strDestPathWithUser)
        {
            try
            {
                switch (m_BackupOptionEnum)
                {
                    case OperationParam.WriterType.O365:AddtoOffice365(p_ItemObj, p_strDestPathWithUser);
                        break;
                    case OperationParam.WriterType.EML:ConvertMailToEml((Mail)p_ItemObj, p_strDestPathWithUser);
                        break;
                    case OperationParam.WriterType.PST:AddtoPst(p_ItemObj, p_strDestPathWithUser);
                        break;
                }
            }
            catch (Exception ex)
            {

                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "AddItem", ex);
            }
        }
        /// <summary>
        /// Identifies the item by its runtime type name and applies the demo caps: 100 mails, 25
        /// appointments, and 25 contacts and distribution lists combined. It then rewrites the
        /// folder path through GetMailFolderPath, fills CreateParams and passes the resolved folder
        /// to the writer. Tasks and journals are matched with "is" and get only the item and its
        /// folder id. A capped item returns before anything is written.
        /// </summary>
        private void AddtoPst(object p_ItemObj, string p_strDestPathWithUser)
        {
            string strCatMethodName = "AddtoPst";
            string l_FolderPath = string.Empty;
            FolderID p_folderId = null;

            ContactItem l_Contact = null;
            AppointmentItem l_Apt = null;
            Mail l_Mail = null;
            DistListItem l_DistListItem = null;

            try
            {
                CreateParams l_objCreateParams = new CreateParams();

                if (p_ItemObj.GetType().Name.ToString() == "Mail")
                {
                    if (MessageClass.DemoVersion)
                    {
                        if (m_MailCnt >= 100)
                        {
                            m_DemoMailComplete = true;
                            return;
                        }
                    }
                    l_Mail = (Mail)p_ItemObj;

                    // GetMailFolderPath drops the first segment, so "\Root\Inbox\Sub" becomes
                    // "\Inbox\Sub". A one-segment path yields an empty string, and the original
                    // path is kept.
                    l_FolderPath = GetMailFolderPath(l_FolderPath, l_Mail.m_strFolderPath);
                    if (!string.IsNullOrEmpty(l_FolderPath))
                        l_Mail.m_strFolderPath = l_FolderPath;
                    l_objCreateParams.objGenericMsgItem = l_Mail;
                    l_objCreateParams.DestinationFileNameWithoutExtension = l_Mail.Subject;
                    // TrimStart avoids a doubled separator: root R and folder "\Inbox" give
                    // "R\Inbox".
                    l_objCreateParams.DestinationFolderPath = p_strDestPathWithUser + "\\" + ((Mail)l_Mail).m_strFolderPath.TrimStart('\\');
                    l_objCreateParams.ShortFolderPath = p_strDestPathWithUser;
                    p_folderId = ((Mail)l_Mail).m_objMailID.m_objFolderID;

                }
                if (p_ItemObj.GetType().Name.ToString() == "AppointmentItem")
                {
                    if (MessageClass.DemoVersion)
                    {
                        if (m_CalCount >= 25)
                        {
                            m_DemoCalComplete = true;
                            return;
                        }
                    }

                    l_Apt = (AppointmentItem)p_ItemObj;

                    l_FolderPath = GetMailFolderPath(l_FolderPath, l_Apt.FolderPath);
                    if (!string.IsNullOrEmpty(l_FolderPath))
                        l_Apt.FolderPath = l_FolderPath;
                    l_objCreateParams.objGenericMsgItem = l_Apt;
                    l_objCreateParams.DestinationFileNameWithoutExtension = l_Apt.Subject;
                    l_objCreateParams.DestinationFolderPath = p_strDestPathWithUser + "\\" + ((AppointmentItem)l_Apt).FolderPath.TrimStart('\\');
                    l_objCreateParams.ShortFolderPath = p_strDestPathWithUser;
                    p_folderId = ((AppointmentItem)l_Apt).Appointment_ID.m_objFolderID;
                }
                if (p_ItemObj.GetType().Name.ToString() == "ContactItem")
                {
                    l_Contact = (ContactItem)p_ItemObj;

                    if (MessageClass.DemoVersion)
                    {
                        if (m_ContCount >= 25)
                        {
                            m_DemoContactComplete = true;
                            return;
                        }
                    }

                    l_FolderPath = GetMailFolderPath(l_FolderPath, l_Contact.FoldePath);
                    if (!string.IsNullOrEmpty(l_FolderPath))
                        l_Contact.FoldePath = l_FolderPath;
                    l_objCreateParams.objGenericMsgItem = l_Contact;
                    l_objCreateParams.DestinationFileNameWithoutExtension = l_Contact.Subject;
                    l_objCreateParams.DestinationFolderPath = p_strDestPathWithUser + "\\" + ((ContactItem)l_Contact).FoldePath.TrimStart('\\');
                    l_objCreateParams.ShortFolderPath = p_strDestPathWithUser;
                    p_folderId = ((ContactItem)l_Contact).Contact_ID.m_objFolderID;
                }
                if (p_ItemObj.GetType().Name.ToString() == "DistListItem")
                {
                    l_DistListItem = (DistListItem)p_ItemObj;

                    if (MessageClass.DemoVersion)
                    {
                        if (m_ContCount >= 25)
                        {
                            m_DemoContactComplete = true;
                            return;
                        }
                    }

                    l_FolderPath = GetMailFolderPath(l_FolderPath, l_DistListItem.FolderPath);
                    if (!string.IsNullOrEmpty(l_FolderPath))
                        l_DistListItem.FolderPath = l_FolderPath;
                    l_objCreateParams.objGenericMsgItem = l_DistListItem;
                    l_objCreateParams.DestinationFileNameWithoutExtension = l_DistListItem.Subject;
                    l_objCreateParams.DestinationFolderPath = p_strDestPathWithUser + "\\" + ((DistListItem)l_DistListItem).FolderPath.TrimStart('\\');
                    l_objCreateParams.ShortFolderPath = p_strDestPathWithUser;
                    p_folderId = ((DistListItem)l_DistListItem).DistList_ID.m_objFolderID;
                }
                // Matched by type test rather than by name, so subclasses of TaskItem or
                // JournalItem also land here.
                if (p_ItemObj is TaskItem || p_ItemObj is JournalItem)
                {
                    l_objCreateParams.objGenericMsgItem = (GenericOutlookItem)p_ItemObj;
                    p_folderId = GetFolderIDOfItem((GenericOutlookItem)p_ItemObj);
                }

                // GetFolderItem may also add the folder to the writer when IsBackupMailBox is set.
                // It returns null when the folder id is not in m_LstFolders.
                m_ObjWriter.DiskFullContinue = true;
                   m_ObjWriter.AddItem(GetFolderItem(p_folderId), l_objCreateParams);
                try
                {
                    // Reached only if AddItem did not throw. The mail's .eml file at
                    // m_strEMLFilePath is then deleted, and a failed delete is ignored.
                    if (p_ItemObj is Mail) System.IO.File.Delete(((Mail)p_ItemObj).m_strEMLFilePath);
                }
                catch { }
                l_Contact = null;
                l_Apt = null;
                l_Mail = null;
            }
            catch (Exception e)
            {

                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", strCatMethodName, e);
            }
        }

        /// <summary>
        /// Follows the same routing as AddtoPst but also honours MessageClass.IsStop and the
        /// per-type switches IsEmails, IsCalendar, IsContacts, IsJournals and IsTask. It applies
        /// demo caps of 100 mails and 25 for each other type. It reduces the folder path to the
        /// segments after the third, except for mail when m_IsFolderHierarchy is true, then adds
        /// the folder and the item to the writer.
        /// </summary>
        private void AddtoOffice365(object p_ItemObj, string p_strDestPathWithUser)
        {
            string strCatMethodName = "AddtoOffice365";
            FolderID p_folderId = null;

            ContactItem l_Contact = null;
            AppointmentItem l_Apt = null;
            Mail l_Mail = null;
            DistListItem l_DistListItem = null;
            JournalItem l_JournalItem = null;
            TaskItem l_TaskItem = null;
            Folder l_folder = new Folder();
            string folderPath = null;

            try
            {
                CreateParams l_objCreateParams = new CreateParams();

                if (MessageClass.IsStop)
                    return;
                if (p_ItemObj.GetType().Name.ToString() == "Mail")
                {
                    if (!OperationParam.IsEmails)
                        return;
                    if (MessageClass.DemoVersion)
                    {
                        if (m_MailCnt >= 100)
                        {
                            m_DemoMailComplete = true;
                            return;
                        }
                    }
                    l_Mail = (Mail)p_ItemObj;

                    l_objCreateParams.objGenericMsgItem = l_Mail;
                    l_objCreateParams.DestinationFileNameWithoutExtension = l_Mail.Subject;
                    l_objCreateParams.DestinationFolderPath = p_strDestPathWithUser + "\\" + ((Mail)l_Mail).m_strFolderPath.TrimStart('\\');
                    l_objCreateParams.ShortFolderPath = p_strDestPathWithUser;
                    p_folderId = ((Mail)l_Mail).m_objMailID.m_objFolderID;

                    l_folder = GetFolderItem(p_folderId);
                    // The folder object comes straight from m_LstFolders and is changed in place,
                    // so its m_folderPath changes for every later item in the same folder.
                    l_folder.m_folderPath = folderPath = ((Mail)p_ItemObj).FolderPath;
                    
                    if (!m_IsFolderHierarchy)
                    {
                        folderPath = ((Mail)p_ItemObj).FolderPath;
                        // Example: "\a\b\c\Inbox\Sub" splits into five parts and skipping three
                        // leaves "\Inbox\Sub". With three parts or fewer, folderPath stays null
                        // and the method returns, so the item is neither written nor reported.
                        string[] TempfolderPath = folderPath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                        folderPath = null;
                        if (TempfolderPath.Length > 3)
                        {
                            foreach (string strTemp in TempfolderPath.Skip(3))
                            {
                                string path = (string)strTemp;
                                folderPath = folderPath + @"\" + path;
                            }
                        }
                        if (null != folderPath)
                            l_folder.m_folderPath = folderPath;
                        else
                            return;
                    }

                }
                else 
                {
                    // These type checks are separate ifs, but at most one can match because each
                    // compares the same runtime type name.
                    if (p_ItemObj.GetType().Name.ToString() == "AppointmentItem")
                    {
                        if (!OperationParam.IsCalendar)
                            return;
                        if (MessageClass.DemoVersion)
                        {
                            if (m_CalCount >= 25)
                            {
                                m_DemoCalComplete = true;
                                return;
                            }
                        }

                        l_Apt = (AppointmentItem)p_ItemObj;

                        l_objCreateParams.objGenericMsgItem = l_Apt;
                        l_objCreateParams.DestinationFileNameWithoutExtension = l_Apt.Subject;
                        l_objCreateParams.DestinationFolderPath = p_strDestPathWithUser + "\\" + ((AppointmentItem)l_Apt).FolderPath.TrimStart('\\');
                        l_objCreateParams.ShortFolderPath = p_strDestPathWithUser;
                        p_folderId = ((AppointmentItem)l_Apt).Appointment_ID.m_objFolderID;

                        folderPath = ((AppointmentItem)p_ItemObj).FolderPath;
                    }
                    if (p_ItemObj.GetType().Name.ToString() == "ContactItem")
                    {
                        if (!OperationParam.IsContacts)
                            return;
                        l_Contact = (ContactItem)p_ItemObj;

                        if (MessageClass.DemoVersion)
                        {
                            if (m_ContCount >= 25)
                            {
                                m_DemoContactComplete = true;
                                return;
                            }
                        }
                        l_objCreateParams.objGenericMsgItem = l_Contact;
                        l_objCreateParams.DestinationFileNameWithoutExtension = l_Contact.Subject;
                        l_objCreateParams.DestinationFolderPath = p_strDestPathWithUser + "\\" + ((ContactItem)l_Contact).FoldePath.TrimStart('\\');
                        l_objCreateParams.ShortFolderPath = p_strDestPathWithUser;
                        p_folderId = ((ContactItem)l_Contact).Contact_ID.m_objFolderID;

                        folderPath = ((ContactItem)p_ItemObj).FoldePath;
                    }
                    if (p_ItemObj.GetType().Name.ToString() == "DistListItem")
                    {
                        if (!OperationParam.IsContacts)
                            return;
                        l_DistListItem = (DistListItem)p_ItemObj;

                        if (MessageClass.DemoVersion)
                        {
                            if (m_ContCount >= 25)
                            {
                                m_DemoContactComplete = true;
                                return;
                            }
                        }
                        l_objCreateParams.objGenericMsgItem = l_DistListItem;
                        l_objCreateParams.DestinationFileNameWithoutExtension = l_DistListItem.Subject;
                        l_objCreateParams.DestinationFolderPath = p_strDestPathWithUser + "\\" + ((DistListItem)l_DistListItem).FolderPath.TrimStart('\\');
                        l_objCreateParams.ShortFolderPath = p_strDestPathWithUser;
                        p_folderId = ((DistListItem)l_DistListItem).DistList_ID.m_objFolderID;

                        folderPath = ((DistListItem)p_ItemObj).FolderPath;
                    }
                    if (p_ItemObj.GetType().Name.ToString() == "JournalItem")
                    {
                        if (!OperationParam.IsJournals)
                            return;
                        l_JournalItem = (JournalItem)p_ItemObj;

                        if (MessageClass.DemoVersion)
                        {
                            if (m_JournalCnt >= 25)
                            {
                                m_DemoJornalComplete = true;
                                return;
                            }
                        }
                        l_objCreateParams.objGenericMsgItem = l_JournalItem;
                        l_objCreateParams.DestinationFileNameWithoutExtension = l_JournalItem.Subject;
                        l_objCreateParams.DestinationFolderPath = p_strDestPathWithUser + "\\" + ((JournalItem)l_JournalItem).FolderPath.TrimStart('\\');
                        l_objCreateParams.ShortFolderPath = p_strDestPathWithUser;                        
                        p_folderId = ((JournalItem)l_JournalItem).Journal_ID.m_objFolderID;

                        folderPath = ((JournalItem)p_ItemObj).FolderPath;
                    }
                    if (p_ItemObj.GetType().Name.ToString() == "TaskItem")
                    {
                        if (!OperationParam.IsTask)
                            return;
                        l_TaskItem = (TaskItem)p_ItemObj;

                        if (MessageClass.DemoVersion)
                        {
                            if (m_TaskCnt >= 25)
                            {
                                m_DemoTaskcomplete = true;
                                return;
                            }
                        }
                        l_objCreateParams.objGenericMsgItem = l_TaskItem;
                        l_objCreateParams.DestinationFileNameWithoutExtension = l_TaskItem.Subject;
                        l_objCreateParams.DestinationFolderPath = p_strDestPathWithUser + "\\" + ((TaskItem)l_TaskItem).FolderPath.TrimStart('\\');
                        l_objCreateParams.ShortFolderPath = p_strDestPathWithUser;
                        p_folderId = ((TaskItem)l_TaskItem).Task_ID.m_objFolderID;

                        folderPath = ((TaskItem)p_ItemObj).FolderPath;

                    }
                    l_folder = GetFolderItem(p_folderId);
                    
                    // Same reduction as in the mail branch: only segments after the third survive,
                    // and a path with three or fewer returns without writing.
                    string[] TempfolderPath = folderPath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                    folderPath = null;
                    if (TempfolderPath.Length > 3)
                    {
                        foreach (string strTemp in TempfolderPath.Skip(3))
                        {
                            string path = (string)strTemp;
                            folderPath = folderPath + @"\" + path;
                        }
                    }
                    if (null != folderPath)
                        l_folder.m_folderPath = folderPath;
                    else
                        return;
                }
                m_ObjWriter.DiskFullContinue = true;

                // Leading and trailing separators are trimmed before AddFolder. A folder the
                // writer refuses is recorded in m_FailureList as mailbox id plus path, and the
                // item is still passed to AddItem.
                if (null != l_folder.m_folderPath)
                {
                    l_folder.m_folderPath = l_folder.m_folderPath.Trim('\\');
                    if (!m_ObjWriter.AddFolder(l_folder))
                    {
                        m_FailureList.Add(m_MaiboxID + l_folder.m_folderPath);
                    }
                }
                m_ObjWriter.AddItem(l_folder, l_objCreateParams);
                
                try
                {
                    // As in AddtoPst, the mail's .eml file is deleted only after AddItem returns
                    // without throwing, and delete errors are ignored.
                    if (p_ItemObj is Mail) System.IO.File.Delete(((Mail)p_ItemObj).m_strEMLFilePath);
                }
                catch { }
                l_Contact = null;
                l_Apt = null;
                l_Mail = null;
            }
            catch (Exception e)
            {

                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", strCatMethodName, e);
            }
        }

        /// <summary>
        /// Appends every segment of p_FolderPath except the first to path, each preceded by "\".
        /// Empty segments from repeated separators are dropped. Example: path "" and "\Top\Inbox"
        /// give "\Inbox".
        /// </summary>
        private static string GetMailFolderPath( string path, string p_FolderPath)
        {
            string[] folderPath = p_FolderPath.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 1; i < folderPath.Length; i++)
            {
                path = path + @"\" + folderPath[i];
            }
            return path;
        }

        /// <summary>
        /// Writes one mail as an .eml file under p_strDestPath, mirroring its folder path as
        /// directories. The mail's m_strFolderPath is overwritten with a sanitised form. The file
        /// name is built from m_SelectedNamingIndex, sanitised, shortened or relocated to fit the
        /// length limits, and made unique before MailManipulator converts the mail. m_MailCnt rises
        /// only after a conversion that does not throw.
        /// </summary>
        private void ConvertMailToEml(Mail p_ObjMail, string p_strDestPath)
        {
            TORTEZA.MessagingHelper.MailManipulator l_emlConvertor;
            string l_strDestPath, strSubject, l_strRetMailFileName;
            ExportFileInfo p_objFileInfo;

            try
            {
                if (MessageClass.DemoVersion)
                {
                    if (m_MailCnt >= 100)
                    {
                        m_DemoMailComplete = true;
                        return;
                    }
                }

                
                l_emlConvertor = new TORTEZA.MessagingHelper.MailManipulator();

                //Create new Folder
                p_ObjMail.m_strFolderPath = RemoveInvalidChar(p_ObjMail.m_strFolderPath.Trim('\\').Replace(':', '_'));
                // CombinePath turns each segment of the sanitised folder path, in which ":" has
                // become "_", into one directory level.
                l_strDestPath = CombinePath(p_strDestPath, p_ObjMail.m_strFolderPath);

                // A directory path longer than 248 characters is replaced by a single CDTPL folder
                // under p_strDestPath, which drops the mail's folder structure for this item.
                if (l_strDestPath.Length > 248)
                {
                    l_strDestPath = Path.Combine(p_strDestPath, "CDTPL");
                }
                // CreateDirectory creates every missing directory in the chain.
                if (!System.IO.Directory.Exists(l_strDestPath))
                    System.IO.Directory.CreateDirectory(l_strDestPath);
                
                //Save the eml at the destination
                l_strRetMailFileName = null;
                strSubject = p_ObjMail.Subject;

                // A null or empty subject becomes "no subject", so every naming pattern below has
                // subject text.
                if (string.IsNullOrEmpty(strSubject))
                    strSubject = "no subject";

                switch (m_SelectedNamingIndex)
                {
                    case 0:       //Subject
                        l_strRetMailFileName = strSubject;
                        break;
                        
                    // Subject, then sender. The email address is used unless it is null while a
                    // sender name exists, in which case the name is used.
                    case 1:       //SubeEmail
                        

                        if (null==strSubject && null==p_ObjMail.SenderEmailAddress && null==p_ObjMail.SenderName)
                        {
                            l_strRetMailFileName = "no subject_no sender";
                        }
                        else if (null == p_ObjMail.SenderEmailAddress && null != p_ObjMail.SenderName)
                            l_strRetMailFileName = strSubject + "_" + p_ObjMail.SenderName;
                        else
                            l_strRetMailFileName = strSubject + "_" + p_ObjMail.SenderEmailAddress;
                        
                        break;
                    // Date parts come from the received time, or from the sent time when the
                    // received time is DateTime.MinValue. They are appended as plain integers with
                    // no padding or separators, so day 5 and month 3 give "53" before the year.
                    // Cases 3 to 7 use the same source and differ only in the order of the parts
                    // and in whether the subject leads or follows.
                    case 2:         //SubeDD-MM-YY
                        if(p_ObjMail.ReceivedDateTime !=DateTime.MinValue)
                        l_strRetMailFileName = strSubject + "_" + p_ObjMail.ReceivedDateTime.Day + p_ObjMail.ReceivedDateTime.Month + p_ObjMail.ReceivedDateTime.Year;
                        else
                        l_strRetMailFileName = strSubject + "_" + p_ObjMail.SentOn.Day + p_ObjMail.SentOn.Month + p_ObjMail.SentOn.Year;
                        
                        break;
                    case 3:         //SubeMM-DD-YY
                        if(p_ObjMail.ReceivedDateTime !=DateTime.MinValue)
                        l_strRetMailFileName = strSubject + "_" + p_ObjMail.ReceivedDateTime.Month + p_ObjMail.ReceivedDateTime.Day + p_ObjMail.ReceivedDateTime.Year;
                        else
                        l_strRetMailFileName = strSubject + "_" + p_ObjMail.SentOn.Month + p_ObjMail.SentOn.Day + p_ObjMail.SentOn.Year;

                        break;
                    case 4:         //SubeYY-MM-DD
                        if(p_ObjMail.ReceivedDateTime !=DateTime.MinValue)
                        l_strRetMailFileName = strSubject + "_" + p_ObjMail.ReceivedDateTime.Year + p_ObjMail.ReceivedDateTime.Month + p_ObjMail.ReceivedDateTime.Day;
                        else
                        l_strRetMailFileName = strSubject + "_" + p_ObjMail.SentOn.Year + p_ObjMail.SentOn.Month + p_ObjMail.SentOn.Day;

                        break;
                    case 5:         //DD-MM-YY_Sub

                        if(p_ObjMail.ReceivedDateTime !=DateTime.MinValue)
                            l_strRetMailFileName = p_ObjMail.ReceivedDateTime.Day.ToString() + p_ObjMail.ReceivedDateTime.Month + p_ObjMail.ReceivedDateTime.Year+"_"+ strSubject;
                        else
                            l_strRetMailFileName = p_ObjMail.SentOn.Day.ToString() + p_ObjMail.SentOn.Month + p_ObjMail.SentOn.Year+"_"+ strSubject;
                        break;
                    case 6:         //MM-DD-YY_Sub
                        if(p_ObjMail.ReceivedDateTime !=DateTime.MinValue)
                            l_strRetMailFileName = p_ObjMail.ReceivedDateTime.Month.ToString() + p_ObjMail.ReceivedDateTime.Day + p_ObjMail.ReceivedDateTime.Year+"_"+ strSubject;
                        else
                            l_strRetMailFileName = p_ObjMail.SentOn.Month.ToString() + p_ObjMail.SentOn.Day + p_ObjMail.SentOn.Year+"_"+ strSubject;
                        break;
                    case 7:         //YY-MM-DD_Sub
                        if(p_ObjMail.ReceivedDateTime !=DateTime.MinValue)
                            l_strRetMailFileName = p_ObjMail.ReceivedDateTime.Year.ToString() + p_ObjMail.ReceivedDateTime.Month + p_ObjMail.ReceivedDateTime.Day+"_"+ strSubject;
                        else
                            l_strRetMailFileName = p_ObjMail.SentOn.Year.ToString() + p_ObjMail.SentOn.Month + p_ObjMail.SentOn.Day+"_"+ strSubject;
                        break;
                    // Sender, then subject, choosing the address or the name as in case 1.
                    case 8:         //SubeS-D-M
                        if(null==strSubject && null==p_ObjMail.SenderEmailAddress && null == p_ObjMail.SenderName)
                        {
                            l_strRetMailFileName = "no sender_no subject";
                        }
                        else if (null == p_ObjMail.SenderEmailAddress && null != p_ObjMail.SenderName)
                            l_strRetMailFileName = p_ObjMail.SenderName + "_" + strSubject;
                        else
                            l_strRetMailFileName = p_ObjMail.SenderEmailAddress + "_" + strSubject;

                        break;
                    case 9:         //S-DD-MM-YY_Sub
                        // Unlike cases 2 to 7, the date is formatted "ddMMyyyy" with zero padding.
                        // The sender is the address, or the name when the address is null.
                        l_strRetMailFileName = (p_ObjMail.SenderEmailAddress ?? p_ObjMail.SenderName) + "_" + (p_ObjMail.ReceivedDateTime != DateTime.MinValue ? p_ObjMail.ReceivedDateTime : p_ObjMail.SentOn).ToString("ddMMyyyy") + "_" + strSubject;
                        break;
                }

                // ":" and "\" become "_" so the name cannot create directories, and
                // RemoveInvalidChar then replaces any other invalid file-name characters.
                l_strRetMailFileName = RemoveInvalidChar(l_strRetMailFileName.Replace(':', '_').Replace('\\', '_'));
                l_strDestPath = Path.Combine(l_strDestPath, l_strRetMailFileName + ".eml");

                // When the full path exceeds 248 characters and the name is longer than the
                // excess, the name is cut by the excess and the path is rebuilt from p_strDestPath
                // and the mail's folder. Example: a 260-character path with a 40-character name
                // loses 12 characters, leaving 28. Otherwise the file goes straight into
                // p_strDestPath, and eveFileNameChanged reports the move when that root is under
                // 248 characters.
                if (l_strDestPath.Length > 248)
                {
                    if (l_strRetMailFileName.Length > l_strDestPath.Length - 248)
                    {
                        l_strRetMailFileName = l_strRetMailFileName.Substring(0, l_strRetMailFileName.Length - (l_strDestPath.Length - 248));

                        l_strDestPath = Path.Combine(CombinePath(p_strDestPath, p_ObjMail.m_strFolderPath)
                        , l_strRetMailFileName + ".eml");
                    }
                      else
                    {  if (p_strDestPath.Length < 248)
                        {
                            p_objFileInfo = new ExportFileInfo();
                            p_objFileInfo.OriginalFileName = l_strDestPath;
                            l_strDestPath = Path.Combine(p_strDestPath, l_strRetMailFileName + ".eml");
                            p_objFileInfo.ChangedFileName = l_strDestPath;
                            if (null != eveFileNameChanged)
                                eveFileNameChanged(p_objFileInfo);
                        }
                        else
                        {
                            l_strDestPath = Path.Combine(p_strDestPath, l_strRetMailFileName + ".eml");
                        }
                    }
                }
               // An existing file is not overwritten; getNewFileSequence picks the first free
               // "name(n).eml".
               try
               {
                   if (System.IO.File.Exists(l_strDestPath))
                       l_strDestPath = getNewFileSequence(l_strDestPath);
               }
               catch (Exception e){
                    MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "ConvertMailToEml", e);
                }
                try
                {
                    // GetShortFilePathIfExceedsLongPath applies a stricter 242-character limit and
                    // may move the file into p_strDestPath\CDTPL. The existence check is repeated
                    // because the path may have changed.
                    l_strDestPath = GetShortFilePathIfExceedsLongPath(p_strDestPath, l_strDestPath);
                    if (System.IO.File.Exists(l_strDestPath))
                    {
                        l_strDestPath = getNewFileSequence(l_strDestPath);
                    }
                    // The mail is passed by ref, so the converter can replace the caller's object.
                    l_emlConvertor.convertEmailItemToEml(ref p_ObjMail, l_strDestPath, m_TempPath);
                    m_MailCnt++;
                }
                catch (Exception e)
                {
                    MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "ConvertMailToEml", e);
                }

                if (null != eveOnSucess)
                {
                    // The event carries the current mail total, column 1 and a null ItemInfo.
                    eveOnSucess(m_MaiboxID,
                              m_MailCnt,
                              1,
                          null);
                }
            }
            catch (Exception e)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "ConvertMailToEml", e);
            }
        }
        
        /// <summary>
        /// Searches m_LstFolders in order for the folder whose FolderID string equals the given
        /// one. When MessageClass.IsBackupMailBox is set, the match is also added to the writer, so
        /// m_ObjWriter must exist then. Returns null when the list is null or nothing matches. A
        /// null id throws, and the catch logs it and returns null.
        /// </summary>
        private Folder GetFolderItem(FolderID f_ObjFolderId)
        {
            try
            {
                if (m_LstFolders == null)
                {
                    MessageConst.m_ExceptionLogger.LogInformation("O365WritingManager::GetFolderItemm_LstFolders is null");
                }
                else
                {
                    for (int i = 0; i < m_LstFolders.Count; i++)
                    {
                        if (f_ObjFolderId.m_strFolderID.Equals(m_LstFolders[i].m_objFolderID.m_strFolderID))
                        {
                            if (MessageClass.IsBackupMailBox)
                                m_ObjWriter.AddFolder(m_LstFolders[i]);
                            return m_LstFolders[i];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "GetFolderItem", ex);
            }
            return null;
        }

        /// <summary>
        /// The folder id of a task or journal.
        /// </summary>
        private FolderID GetFolderIDOfItem(GenericOutlookItem p_Item)
        {
            // Anything that is not a TaskItem is cast to JournalItem; AddtoPst calls this only for
            // those two types.
            if (p_Item is TaskItem)
                return ((TaskItem)p_Item).Task_ID.m_objFolderID;
            return ((JournalItem)p_Item).Journal_ID.m_objFolderID;
        }

        #region File Name Generation method


        /// <summary>
        /// Returns the path unchanged when neither a file nor a directory exists there. Otherwise
        /// it tries "name(1).ext", "name(2).ext" and so on in the same directory until one is free.
        /// The counter is always appended to the original base name, so "a.eml" leads to "a(1).eml"
        /// and then "a(2).eml", never "a(1)(1).eml". Errors are logged and the last candidate is
        /// returned.
        /// </summary>
        string getNewFileSequence(string f_strSrcFilepath)
        {
            #region Local Variables
            int l_iFileIndex = 1;
            string l_strDestPath = System.IO.Path.GetDirectoryName(f_strSrcFilepath);

            string l_strFullFilePath = f_strSrcFilepath;
            String fname = Path.GetFileName(f_strSrcFilepath);
            String ext = Path.GetExtension(f_strSrcFilepath);
            #endregion
            try
            {
                while ((Directory.Exists(l_strFullFilePath) || File.Exists(l_strFullFilePath)))
                {
                    l_strFullFilePath = System.IO.Path.GetFileNameWithoutExtension(f_strSrcFilepath);
                    l_strFullFilePath = l_strFullFilePath + @"(" + l_iFileIndex + @")";
                    l_strFullFilePath = Path.Combine(l_strDestPath, l_strFullFilePath + ext);
                    ++l_iFileIndex;
                }
            }
            catch (Exception e)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "getNewFileSequence", e);
            }
            finally
            {
                f_strSrcFilepath = null;
                ext = null;
                fname = null;
            }
            return l_strFullFilePath;
        }


        /// <summary>
        /// Leaves DestinationFilePath as it is when it is 242 characters or shorter. A longer path
        /// is moved into ShortFolderPath\CDTPL (created if needed), or into the file's own
        /// directory when ShortFolderPath is empty. The base name is then cut one character at a
        /// time until the path without extension is at most 242 characters, the extension is
        /// re-added, a free name is chosen, and eveFileNameChanged reports the old and new names.
        /// </summary>
        internal string GetShortFilePathIfExceedsLongPath(string ShortFolderPath, string DestinationFilePath)
        {
            bool l_bIsMaximum = false;

            string l_strNewFileName = DestinationFilePath;
            string l_strSubject = null;
            string l_strExtension = null;
            try
            {
                if (!string.IsNullOrEmpty(l_strNewFileName))
                {
                    l_strSubject = Path.GetFileName(DestinationFilePath);
                    // The file name must contain a "."; without one, Substring throws, the catch
                    // logs it, and the original path is returned.
                    l_strSubject = l_strSubject.Substring(0, l_strSubject.LastIndexOf('.'));
                    l_strExtension = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));

                    if (DestinationFilePath.Length > 242)
                    {
                        l_bIsMaximum = true;
                    }
                    if (l_bIsMaximum)
                    {
                        ExportFileInfo l_objEptFileInfo = new ExportFileInfo();
                        l_objEptFileInfo.OriginalFileName = DestinationFilePath;

                        if (string.IsNullOrEmpty(ShortFolderPath))
                        {
                            ShortFolderPath = Path.GetDirectoryName(DestinationFilePath);
                        }
                        else
                        {
                             if (!Directory.Exists(Path.Combine(ShortFolderPath, "CDTPL")))
                            {
                                Directory.CreateDirectory(Path.Combine(ShortFolderPath, "CDTPL"));
                                ShortFolderPath = Path.Combine(ShortFolderPath, "CDTPL");
                            }
                            else
                            {
                                ShortFolderPath = Path.Combine(ShortFolderPath, "CDTPL");
                            }
                        }
                        l_strNewFileName = Path.Combine(ShortFolderPath, l_strSubject);
                        int i = l_strSubject.Length;
                        if (l_strNewFileName.Length > 242)
                        {
                            // Stops at one remaining character even if the folder alone keeps the
                            // path over 242. Example: a 10-character folder and a 300-character
                            // subject end with 231 subject characters, because 10 + 1 + 231 is
                            // 242.
                            while (l_strNewFileName.Length > 242)
                            {
                                if (i == 1) { break; }
                                l_strNewFileName = Path.Combine(ShortFolderPath, l_strSubject.Substring(0, i - 1));
                                i--;
                            }
                        }
                        l_strNewFileName = l_strNewFileName + l_strExtension;
                        l_strNewFileName = getNewFileSequence(l_strNewFileName);

                        l_objEptFileInfo.ChangedFileName = l_strNewFileName;
                        if (null != eveFileNameChanged)
                            eveFileNameChanged(l_objEptFileInfo);
                    }
                    else
                    {
                        l_strNewFileName = DestinationFilePath;
                    }
                }
            }
            catch (Exception ex)
            {

                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "GetShortFilePathIfExceedsLongPath", ex);
            }
            return l_strNewFileName;
        }
        #endregion
        #region File Name Correction method
        /// <summary>
        /// Joins a file-system folder and a mailbox folder path ("\"-separated) into a file-system path, one
        /// directory per mailbox folder.
        /// </summary>
        /// <param name="p_strRoot">File-system folder.</param>
        /// <param name="p_strFolderPath">Mailbox folder path.</param>
        /// <returns>The joined path.</returns>
        private static string CombinePath(string p_strRoot, string p_strFolderPath)
        {
            // Empty segments from leading, trailing or doubled "\" are dropped, so "\Inbox\\Sub"
            // under root R gives R\Inbox\Sub.
            string l_strPath = p_strRoot;
            foreach (string l_strPart in p_strFolderPath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
                l_strPath = Path.Combine(l_strPath, l_strPart);
            return l_strPath;
        }

        /// <summary>
        /// Splits on "\", replaces every character from Path.GetInvalidFileNameChars with "_" in
        /// each non-empty segment, and rejoins the segments with "\"; empty segments vanish.
        /// Example: "\Inbox\Re?x" gives "Inbox\Re_x". A null input throws inside the try, and an
        /// empty string is returned.
        /// </summary>
        public static string RemoveInvalidChar(string strString)
        {
            string strMtdname = "RemoveInvalidChar";
            string strtPath = "";

            string[] folderName;
            try
            {
                folderName = strString.Split(new char[] { '\\' });


                for (int i = 0; i < folderName.Length; i++)
                {
                    if (string.IsNullOrEmpty(folderName[i]) == false)
                    {
                        foreach (char invalidchar in System.IO.Path.GetInvalidFileNameChars())
                        {
                            folderName[i] = folderName[i].Replace(invalidchar, '_');
                        }
                        // Appending All the directory parts.
                        strtPath = strtPath + @"\" + folderName[i];
                        
                    }
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", strMtdname, ex);
            }

            // Removes the separator added before the first kept segment.
            return strtPath.TrimStart('\\');
        }
        #endregion

        #endregion

        #region Delegates
        internal delegate void FileNameChanged(ExportFileInfo p_FileInfo);
        internal delegate void OnMailboxCompletion(string P_userID);
        /// <summary>
        /// p_Count is the running total for the item's type and CoulmnInx selects its column (1
        /// mail, 2 appointment, 3 contact, 4 task, 5 journal). p_ItemInfo is null when raised from
        /// ConvertMailToEml.
        /// </summary>
        internal delegate void OnSucessSave(string p_UserID, int p_Count, int CoulmnInx, TORTEZA.Writer.ItemInfo p_ItemInfo);
        #endregion Delegates
    }
}
