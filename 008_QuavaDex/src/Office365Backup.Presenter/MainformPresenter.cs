/*
 * Builds the folder and user lists that the backup and restore screens show, and fills the
 * WinForms trees and grids with them. For a mailbox, GetMailboxFolders binds the root folder and
 * GetSubfolders pages through its children recursively, writing each kept folder's path into the
 * shared CommonCollection.folderPathCollection. For a PST file, GetPSTFolderscollection scans the
 * file, and its eGetFolder handler fills m_PstFolderDict. FillupTreeview turns whichever
 * dictionary applies, chosen by MessageClass.IsBackupMailBox, into a node hierarchy, so one of the
 * gathering calls must run before it. m_UserName, set during the mailbox walk, is reused as the
 * tree's root, and m_ConnectionError, once raised, stops further folder walking.
 */
#region NameSpaces

using TORTEZA;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using SYSLocalLibrary;
using Microsoft.Exchange.WebServices.Data;
using Office365Backup.Properties;
using Office365Backup.Common;
using Office365Backup.Model;
using Office365Backup.View;
using System.Windows.Forms;

#endregion

namespace Office365Backup.Presenter
{

	#region SysMainFormPresenter Class
	/// <summary>
	/// Presenter Class contain all the business & Ui methods
	/// </summary>
	internal class SysMainformPresenter
	{
		#region Private Variables
		/// <summary>
		/// private string variable to store this Class Name
		/// </summary>
		private string ClassName;

		/// <summary>
		/// private string variable to store Username
		/// </summary>
		private string m_UserName;

		/// <summary>
		/// private string variable to store Password
		/// </summary>
		private string m_Password;

		/// <summary>
		/// private SysManager variable use to pull out all Office365 and network mailboxes.
		/// </summary>
		private SysManager m_ObjSysManager;

		/// <summary>
		/// Object of SysmainForm ( SysmainForm.cs - view file )
		/// </summary>
		private SysMainForm m_SysMainForm;

		/// <summary>
		/// DataTable use to Store user collection
		/// </summary>
		internal DataTable m_UserDtTable;

		/// <summary>
		/// Dictionary use to Store Pst folder collection.
		/// </summary>
		internal Dictionary<string, string> m_PstFolderDict;
		/// <summary>
		/// Raised when an Exchange ServiceRequestException is seen during the folder walk. Once
		/// true, GetSubfolders stops visiting further folders, and in this class only the
		/// constructor sets it back to false.
		/// </summary>
		private bool m_ConnectionError;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the SysMainformPresenter class.
		/// </summary>
		/// <param name="p_MainForm">SysMainForm object part of view class </param>
		public SysMainformPresenter(SysMainForm p_MainForm)
		{
			ClassName = "SysMainformPresenter";

			m_ConnectionError = false;
			m_UserName = null;
			m_Password = null;
			m_ObjSysManager = null;
			m_SysMainForm = null;
			m_UserDtTable = null;
			m_PstFolderDict = null;

			// Only the view is kept here; the user name, tables and dictionaries stay null until
			// the mailbox walk, GetUserCollection or the PST scan fill them.
			this.m_SysMainForm = p_MainForm;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Setting the Resource manager.
		/// </summary>
		internal void Init()
		{
			try
			{

				// The resource manager is shared through CommonClass, so it is built once and
				// reused by later presenters.
				if (CommonClass.m_objClassResourceManager == null)
				{
					// The base name is the form's namespace plus ".Office365Backup", looked up in
					// the form's assembly.
					CommonClass.m_objClassResourceManager = new ClassResourceManager(m_SysMainForm.GetType().Namespace + ".Office365Backup", typeof(SysMainForm).Assembly);
				}
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError(ClassName, "Init", ex);
			}
		}

		/// <summary>
		/// Matches on the text of the runtime type's full name rather than by a type test, and
		/// raises m_ConnectionError as a side effect so callers can stop the walk.
		/// </summary>
		private bool IsConnectionDisconnectedExcpetion(Exception p)
		{
			if (p.GetType().ToString().Contains("Microsoft.Exchange.WebServices.Data.ServiceRequestException"))
			{
				m_ConnectionError = true; return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Find teh folder in Mailbox for which we have permission to 
		/// fetch (For Network & Office365 ).
		/// </summary>
		/// <param name="p_Username">Username</param>
		/// <param name="p_Password">Password</param>
		/// <param name="p_objExchangeService">Exxcahgne Object for Which we have the permission.</param>
		internal void GetMailboxFolders(string p_Username, string p_Password, ExchangeService p_objExchangeService,
			ref AddImpersonatedUsers p_AddImpersonatedUsers)
		{
			Folder objParentFolder = null;
			string ParentFolderName = null;
			try
			{
				// m_UserName is read later by GetSubfolders to build keys and by FillupTreeview to
				// name the tree's root, so it must be set before either of them runs.
				m_UserName = p_Username;
				////Get the Root Folder Objects.
				try
				{
					// The display name of the bound folder becomes the first path segment of every
					// key stored below it.
					objParentFolder = Folder.Bind(p_objExchangeService, WellKnownFolderName.MsgFolderRoot);

				}
				catch (Microsoft.Exchange.WebServices.Data.ServiceVersionException)
				{
					// When the server rejects MsgFolderRoot for its version, the plain Root folder
					// is tried instead; if that also fails, objParentFolder stays null and no
					// folders are collected.
					try
					{
						objParentFolder = Folder.Bind(p_objExchangeService, WellKnownFolderName.Root);
					}
					catch (Exception ex)
					{
						MessageConst.m_ExceptionLogger.LogError(ClassName, "getMailboxFolders::======ServiceVersionException=====:: ", ex);
						MessageConst.m_ExceptionLogger.LogError(ClassName, "getMailboxFolders", "Stack Trace :: " + ex.StackTrace);

						if (this.IsConnectionDisconnectedExcpetion(ex))
						{
							m_ConnectionError = true;
						}
					}
				}


				// A root with no children leaves folderPathCollection as it was, including any
				// entries from an earlier mailbox.
				if (objParentFolder != null && objParentFolder.ChildFolderCount > 0)
				{

					ParentFolderName = objParentFolder.DisplayName;
					// The shared dictionary is replaced rather than cleared, so references taken
					// earlier keep the old entries.
					if (CommonCollection.folderPathCollection.Keys.Count > 0)
						CommonCollection.folderPathCollection = new Dictionary<string, string>();

					this.GetSubfolders(objParentFolder, ParentFolderName);
				}
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError(ClassName, "getMailboxFolders ", ex);
				MessageConst.m_ExceptionLogger.LogError(ClassName, "getMailboxFolders", "Stack Trace :: " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Recursively records every kept child of p_objFolder in
		/// CommonCollection.folderPathCollection; ParentFolderPath is the path of p_objFolder
		/// without the user prefix.
		/// </summary>
		private void GetSubfolders(Folder p_objFolder, string ParentFolderPath)
		{
			FolderView f_objFldrsView = null;
			Folder f_ReadFolders = null;
			List<Folder> o_rootSubFolders = null;
			ItemView f_objFolderItemView = null;
			PropertyDefinitionBase f_objPropertySet;
			string SubFoldersPath = null;
			string subfolderName = null;
			string subfoldersDN = null;
			string userSubfolderDN = null;

			int folderViewSize = 1000;
			int offsetPointer = 0;

			bool moreFolders = false;

			try
			{

				// Each call starts with a DNS lookup; when it fails, this folder and its whole
				// subtree are skipped without logging.
				if (!CheckInternetConnection())
				{
					return;
				}

				#region Get Folders List
				///<summary>
				/// HERE I AM TRYING TO READ FOLDERS LIST IN 1000 FOLDERS SET
				/// THIS OFFSETPOINTER & FOLDERVIEWSIZE WILL LOOP UNTIL ALL THE CHILD FOLDERS READ
				/// IF READING 1000 FOLDERS & THERE ARE SOME MORE FOLDERS AVAILABLE TO READ THEN THIS
				/// LOOP WILL AUTOMATICALLY CALL & EARCH TIME 1000 FOLDERS READS AND THIS WILL CONTINUE
				/// UNTIL NO MORE FOLDERS FOUND.
				/// 
				/// moreFolders : USE TO CHECK HOW MANY FOLDERS ARE AVAILABLE IN PARTICULAR PARENT FOLDER
				/// IF MORE FOLDERS ARE AVAILABLE THEN MOREFOLDERS WILL RETURN TRUE ELSE FALSE.
				///
				/// foreachResult_rootSubFolders : USE TO LOOP EACH FOLDER OBJECT  AND SEND THAT OBJECT 
				/// TO CALL FUNCTION WHICH GIVE THEM PARTCULAR CHILD FOLER COLLECTIO AND SET IT TO 
				/// DICTIONARY COLLECTION ($FolderpathCollection) FOR TREEVEIW HEIRARCHY.
				/// </summary>
				#endregion Get Folders List

				#region ReadFolderWithLimitedView
				folderViewSize = 1000;
				// Paging example: with 2500 children the views request offsets 0, 1000 and 2000,
				// and the third page reports MoreAvailable false, which ends the loop.
				offsetPointer = 0;
				moreFolders = true;
				f_ReadFolders = p_objFolder;
				o_rootSubFolders = new List<Folder>();
				while (moreFolders)
				{
					try
					{
						FindFoldersResults l_subFolders = null;
						f_objFldrsView = new FolderView(folderViewSize, offsetPointer);
						if (f_objFldrsView != null)
						{
							l_subFolders = f_ReadFolders.FindFolders(f_objFldrsView);
							if (l_subFolders != null)
								o_rootSubFolders.AddRange(l_subFolders.Folders);

							moreFolders = l_subFolders.MoreAvailable;

							if (moreFolders)
								offsetPointer += folderViewSize;
						}
					}
					catch (Exception ex)
					{
						// Any failure stops paging. Folders already gathered are still walked
						// below, unless the error is a ServiceRequestException, which returns
						// before any of them are recorded.
						MessageConst.m_ExceptionLogger.LogError(ClassName, " getsubfolders:while reading folder list ", ex);
						moreFolders = false;
						MessageConst.m_ExceptionLogger.LogError(ClassName, "getsubfolders", "Stack Trace :: " + ex.StackTrace);
						if (this.IsConnectionDisconnectedExcpetion(ex))
						{
							m_ConnectionError = true; return;
						}
					}
				}
				#endregion ReadFolderWithLimitedView

				f_objFldrsView = null;
				f_ReadFolders = null;
				#region GetAllSubfoldersCollection

				foreach (Folder foreachResult_rootSubFolders in o_rootSubFolders)
				{
					subfolderName = null;
					subfoldersDN = null;
					SubFoldersPath = null;
					userSubfolderDN = null;
					offsetPointer = 0;
					f_objPropertySet = ItemSchema.Id;
					try
					{
						if (!CheckInternetConnection())
						{ break; }
						f_objFolderItemView = new ItemView(folderViewSize + 1, offsetPointer);
						{
							if (foreachResult_rootSubFolders != null)
							{
								// A connection error raised deeper in the recursion also ends this
								// level's loop, so the whole walk unwinds.
								if (m_ConnectionError)
								{
									break;
								}
								if (!CheckInternetConnection())
								{
									break;
								}
								// Configuration, journal, task, note and contact-cache folder
								// classes are left out, together with their subtrees.
								if (foreachResult_rootSubFolders.FolderClass != "IPF.Configuration" && foreachResult_rootSubFolders.FolderClass != "IPF.Journal" && foreachResult_rootSubFolders.FolderClass != "IPF.Task" && foreachResult_rootSubFolders.FolderClass != "IPF.StickyNote" && foreachResult_rootSubFolders.FolderClass != "IPF.Contact.MOC.ImContactList" && foreachResult_rootSubFolders.FolderClass != "IPF.Contact.GalContacts" && foreachResult_rootSubFolders.FolderClass != "IPF.Contact.RecipientCache")
								{
									subfolderName = foreachResult_rootSubFolders.DisplayName;

									subfoldersDN = ParentFolderPath + "\\" + subfolderName;
									userSubfolderDN = @"\\" + m_UserName + "\\" + subfoldersDN + @"\";
									// Adding before recursing keeps parents ahead of their
									// children. A key that is already present throws here; the
									// catch below logs it and that folder's subtree is not
									// visited.
									CommonCollection.folderPathCollection.Add(userSubfolderDN, subfolderName);
									if (foreachResult_rootSubFolders.ChildFolderCount > 0)
										GetSubfolders(foreachResult_rootSubFolders, subfoldersDN);
								}
							}
						}

					}
					catch (Exception ex)
					{
						MessageConst.m_ExceptionLogger.LogError(ClassName, "getsubfolders():: Inside Foreach :: ", ex);
						MessageConst.m_ExceptionLogger.LogError(ClassName, "getsubfolders", "Stack Trace :: " + ex.StackTrace);
					}
				}
				#endregion
			}

			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError(ClassName, "getsubfolders()::  ", ex);

				MessageConst.m_ExceptionLogger.LogError(ClassName, "getsubfolders", "Stack Trace :: " + ex.StackTrace);
			}
		}

		/// <summary>
		/// CheckInternetCOnnection.
		/// </summary>
		internal bool CheckInternetConnection()
		{
			bool result = false;
			try
			{
				// Any exception is logged and reported as offline.
				if (this.InternetConnection())
					result = true;
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError(ClassName, "CheckInternetConnection()::  ", ex);
				MessageConst.m_ExceptionLogger.LogError(ClassName, "CheckInternetConnection", "Stack Trace :: " + ex.StackTrace);
			}
			return result;
		}

		/// <summary>
		/// Check internet connection, Reterieve the mailFolders.
		/// </summary>
		/// <returns>Bool Value </returns>
		private bool InternetConnection()
		{
			try
			{
				// Connectivity is judged only by resolving the host from the InternetCheckHost app
				// setting, or a fallback name when that setting is absent; the resolved addresses
				// are not used.
				IPHostEntry hostEntry1 = Dns.GetHostEntry(System.Configuration.ConfigurationManager.AppSettings["InternetCheckHost"] ?? "www.google.com");
				return true;
			}
			catch (Exception)
			{
				// Any lookup failure counts as offline.
				return false;
			}
		}

		/// <summary>
		/// Populate the treeview, Make the Hierachy of folder & subfolder.
		/// </summary>
		/// <param name="p_ObjUserConrtol">User Control File</param>
		internal void FillupTreeview(ref object p_ObjUserConrtol)
		{
			string fPath;
			TreeNode mainNode = null;
			Control[] findControl = null;
			Dictionary<string, string> p_CollectionDic = null;
			TreeView trNodes;
			string lNodePath; 
			char[] lPathSeperator;
			string TOIST;
			TreeNode[] findResult;

			try
			{
				findControl = null;
				// The tree lives on a different control in each mode: AddImpersonatedUsers when
				// backing up a mailbox and RestorationOption otherwise. p_ObjUserConrtol must be
				// the matching type, or the cast throws and is logged.
				if (MessageClass.IsBackupMailBox)
					findControl = ((AddImpersonatedUsers)p_ObjUserConrtol).Controls.Find("trView_Folders", true);
				else
					findControl = ((RestorationOption)p_ObjUserConrtol).Controls.Find("trView_Folders", true);

				trNodes = null;
				trNodes = (TreeView)findControl[0];
				if (trNodes.Nodes.Count > 0)
				{
					// Only the first top-level node is removed before the tree is rebuilt.
					trNodes.Nodes.Remove(trNodes.Nodes[0]);
					Application.DoEvents();
				}
				// Backup mode uses the mailbox paths gathered by GetSubfolders; otherwise, or when
				// that collection is empty, the PST paths from the reader scan are used.
				if (MessageClass.IsBackupMailBox && CommonCollection.folderPathCollection != null
					&& CommonCollection.folderPathCollection.Count > 0)
				{
					p_CollectionDic = CommonCollection.folderPathCollection;
				}
				else
				{
					p_CollectionDic = this.m_PstFolderDict;
				}

				// Any earlier folder selection is discarded because the tree is rebuilt.
				if (CommonCollection.SelectedFolders.Count > 0)
					CommonCollection.SelectedFolders = new Dictionary<string, string>();

				if (p_CollectionDic != null && p_CollectionDic.Keys.Count > 0)
				{
					// Keys are copied to a list first. A failure on one key is logged and the
					// remaining keys still load.
					foreach (string CollectString in p_CollectionDic.Keys.ToList())
					{
						try
						{
							lNodePath = CollectString;
							lNodePath = lNodePath.Trim(new char[] { '\\' });
							if (lNodePath.StartsWith("\\"))
							{
								while (lNodePath.StartsWith("\\"))
								{
									lNodePath = lNodePath.Trim();
								}
							}
							lPathSeperator = new Char[] { '\\' };
							fPath = string.Empty;
							TOIST = "Top of Information Store\\";
							if (MessageClass.IsBackupMailBox)
								lNodePath = lNodePath.Substring(lNodePath.IndexOf(TOIST) + TOIST.Length, lNodePath.Length - lNodePath.IndexOf(TOIST) - TOIST.Length);
							if (MessageClass.IsBackupMailBox)
								lNodePath = m_UserName + "\\" + lNodePath;

							foreach (string token in lNodePath.Split(new char[] { '\\' }))
							{
								#region Empty Check
								// Empty tokens from doubled separators add nothing.
								if (string.IsNullOrEmpty(token))
								{ }
								#endregion
								else
								{
									#region UICode
									fPath += token + lPathSeperator[0];
									findResult = trNodes.Nodes.Find(fPath, true);
									if (findResult.Length == 0)
									{
										// mainNode starts null and, once set, carries over between
										// tokens and keys; a new node becomes top-level, and is
										// always checked, only while it is still null.
										if (mainNode == null)
										{
											mainNode = trNodes.Nodes.Add(fPath, token);
											mainNode.Checked = true;
											// FullPath joins node texts with the tree's separator,
											// so it equals lNodePath only at the last token; that
											// leaf keeps the original dictionary key as its Tag
											// and tooltip.
											if (lNodePath == mainNode.FullPath)
											{
												mainNode.Tag = CollectString;
												mainNode.Checked = true;
												mainNode.ToolTipText = CollectString;

											}
											else
											{
												// An intermediate top-level node, the mailbox owner
												// or the PST, gets its token as Tag and an owner or
												// PST icon depending on the mode.
												mainNode.Tag = token + @"\";
												if (MessageClass.IsBackupMailBox)
												{
													mainNode.ImageIndex = (int)TreeviewImageEnum.BigMailOwnerImage;
													mainNode.SelectedImageIndex = (int)TreeviewImageEnum.BigMailOwnerImage;
												}
												else
												{
													mainNode.ImageIndex = (int)TreeviewImageEnum.PstFileImage;
													mainNode.SelectedImageIndex = (int)TreeviewImageEnum.PstFileImage;
												}
											}
											mainNode.BackColor = Color.White;
											mainNode.ForeColor = Color.FromArgb(92, 92, 92);

										}
										else
										{
											// A new node hangs under the node reached by the
											// previous token.
											mainNode = mainNode.Nodes.Add(fPath, token);

											if (lNodePath == mainNode.FullPath)
											{
												mainNode.Tag = CollectString;
												mainNode.Checked = true;
												mainNode.ToolTipText = CollectString;
											}
											mainNode.BackColor = Color.White;
											mainNode.ForeColor = Color.FromArgb(92, 92, 92);
										}
									}
									else
									{
										// The existing node becomes the parent for the next token;
										// if it is this path's leaf, it is marked with the key.
										mainNode = findResult[0]; //returns the first matching nodes
										if (lNodePath == mainNode.FullPath)
										{
											mainNode.Tag = CollectString;
											mainNode.Checked = true;
											mainNode.ToolTipText = CollectString;
										}
									}
									#endregion
								}
							} //foreach Split Loop Ends

						}
						catch (Exception ex)
						{
							MessageConst.m_ExceptionLogger.LogError(ClassName, "addusertotreview():: Foreach::  ", ex);
							MessageConst.m_ExceptionLogger.LogError(ClassName, "addusertotreview", "Stack Trace :: " + ex.StackTrace);
						}
					}// For each Ends.
				}
				trNodes.ExpandAll();
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError(ClassName, "addusertotreview()::", ex);
				MessageConst.m_ExceptionLogger.LogError(ClassName, "addusertotreview", "Stack Trace :: " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Get the Office365 Users
		/// </summary>
		/// <param name="p_Username">Username</param>
		/// <param name="p_Password">password</param>
		internal void GetUserCollection(string p_Username, string p_Password, ref AddImpersonatedUsers p_AddImpersonatedUser)
		{
			try
			{
				// SysManager fetches the user list with the supplied credentials; a null or empty
				// result leaves m_UserDtTable as it was.
				this.m_ObjSysManager = new SysManager();
				Collection<PSObject> o365UsersCollection = this.m_ObjSysManager.getOffice365users(p_Username, p_Password);
				Image bmpUserIcon = Resources.User_icon;
				MemoryStream streamImage = new MemoryStream();
				// The icon is encoded to GIF bytes once, and the same array is shared by the image
				// column of every row.
				bmpUserIcon.Save(streamImage, System.Drawing.Imaging.ImageFormat.Gif);
				byte[] myBytes = streamImage.ToArray();
				if (o365UsersCollection != null && o365UsersCollection.Count > 0)
				{
					// The columns are an unnamed image column, a Select flag that starts
					// unchecked, the user principal name and the display name.
					this.m_UserDtTable = new DataTable();
					this.m_UserDtTable.Columns.Add(" ", typeof(byte[]));
					this.m_UserDtTable.Columns.Add("Select", typeof(bool));
					this.m_UserDtTable.Columns.Add("User ID", typeof(string));
					this.m_UserDtTable.Columns.Add("Display Name", typeof(string));
					foreach (PSObject owa in o365UsersCollection)
					{
						try
						{
							DataRow r = this.m_UserDtTable.NewRow();
							r[" "] = myBytes;
							r["Select"] = false;
							if (owa.Properties["UserPrincipalName"] != null && owa.Properties["UserPrincipalName"].Value != null)
								r["User ID"] = owa.Properties["UserPrincipalName"].Value.ToString();
							else
							{
								// Objects without a UserPrincipalName are skipped; a missing
								// display name still adds the row, with that cell left empty.
								continue;
							}
							if (owa.Properties["DisplayName"] != null && owa.Properties["DisplayName"].Value != null)
								r["Display Name"] = owa.Properties["DisplayName"].Value.ToString();

							this.m_UserDtTable.Rows.Add(r);
						}
						catch (Exception ex)
						{
							MessageConst.m_ExceptionLogger.LogError(ClassName, "getUserCollection():: Foreach::  ", ex);
							MessageConst.m_ExceptionLogger.LogError(ClassName, "getUserCollection", "Stack Trace :: " + ex.StackTrace);
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError(ClassName, "getUserCollection()::   ", ex);
				MessageConst.m_ExceptionLogger.LogError(ClassName, "getUserCollection", "Stack Trace :: " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Add a single user to the Grid.
		/// </summary>
		/// <param name="f_UserName">User name</param>
		/// <param name="f_Password">password</param>
		internal void AddSingleUsertogrid(string f_UserName, string f_Password)
		{
			try
			{
				Image bmpUserIcon = Resources.User_icon;
				MemoryStream streamImage = new MemoryStream();
				bmpUserIcon.Save(streamImage, System.Drawing.Imaging.ImageFormat.Gif);
				byte[] myBytes = streamImage.ToArray();

				// Builds a fresh two-column table (icon and the given user name) and binds it to
				// the main form's dgView_Users grid, replacing any earlier data source.
				DataTable myUserTable = new DataTable();
				myUserTable.Columns.Add(" ", typeof(byte[]));
				myUserTable.Columns.Add("User ID", typeof(string));

				var myRow = myUserTable.NewRow();
				myRow[" "] = myBytes;
				myRow["User ID"] = f_UserName;
				myUserTable.Rows.Add(myRow);
				Control[] myReturn = this.m_SysMainForm.Controls.Find("dgView_Users", true);
				DataGridView myDgrid = (DataGridView)myReturn[0];
				myDgrid.DataSource = myUserTable;
				// The widths assume the icon column is index 0 and the user column is index 1,
				// which matches the table's column order.
				myDgrid.Columns[0].Width = 50;
				myDgrid.Columns[1].Width = 600;
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError(ClassName, "addSingleUsertogrid():: ", ex);
				MessageConst.m_ExceptionLogger.LogError(ClassName, "addSingleUsertogrid", "Stack Trace :: " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Get the PST folders Collection to populate on treeview.
		/// </summary>
		/// <param name="m_StrPstFilePath">Pst file path location</param>
		internal bool GetPSTFolderscollection(string m_StrPstFilePath)
		{
			bool retValue = false;
			TORTEZA.Reader.IReader objReader = null;

			try
			{
				O365ReadingManager readingManager = new O365ReadingManager();
				// A null reader means the file could not be opened for reading, and false is
				// returned.
				objReader = readingManager.intializeReader(m_StrPstFilePath);
				if (objReader != null)
				{
					// The result is set to true before scanning, so a scan that throws still
					// returns true after its error is logged.
					retValue = true;
					// Normal scan in file-selection mode with system folders kept; each folder the
					// reader reports raises eGetFolder.
					TORTEZA.MailExaminerCommon.ScanParams objP = new TORTEZA.MailExaminerCommon.ScanParams(TORTEZA.MailExaminerCommon.ScanType.NormalScanning, 1, TORTEZA.MailExaminerCommon.Mode.FileSelection, null);
					objP.m_bSkipSystemFolders = false;
					// Unsubscribing first ensures the handler is attached to this reader only
					// once, so each folder is recorded once per scan.
					objReader.eGetFolder -= f_ReaderObj_eGetFolder;
					objReader.eGetFolder += f_ReaderObj_eGetFolder;
					objReader.Scan(objP);
				}
				else
				{
					retValue = false;
				}
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError(ClassName, "getPSTFolderscollection():: ", ex);
				MessageConst.m_ExceptionLogger.LogError(ClassName, "getPSTFolderscollection", "Stack Trace :: " + ex.StackTrace);
			}
			finally
			{
				objReader = null;
			}
			return retValue;
		}

		/// <summary>
		/// Fil l an Dictionary Collection with FolderPath and FoldeName.
		/// </summary>
		/// <param name="p_obj">object return by Reader as an parma</param>
		private void f_ReaderObj_eGetFolder(object p_obj)
		{
			try
			{
				// m_PstFolderDict is created on first use and never cleared here, so folders from
				// earlier scans stay in it.
				if (this.m_PstFolderDict == null)
					this.m_PstFolderDict = new Dictionary<string, string>();
				// Maps the folder's path to its name; a path that is already present throws and is
				// logged, and the first entry is kept.
				this.m_PstFolderDict.Add(((TORTEZA.SysMessagingItems.Folder)p_obj).m_folderPath, ((TORTEZA.SysMessagingItems.Folder)p_obj).m_strFolderName);
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError(ClassName, "f_ReaderObj_eGetFolder():: ", ex);
				MessageConst.m_ExceptionLogger.LogError(ClassName, "f_ReaderObj_eGetFolder", "Stack Trace :: " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Read the CSV file of Office365 user IDs and PST file paths into the grid.
		/// </summary>
		/// <param name="p_Object">Restoration option control</param>
		internal bool Readcsv(ref object p_Object)
		{
			bool retValue = true;
			Control[] myReturn = null;
			string myFilepath = null;
			DataGridView myDgrid = null;
			try
			{
				myReturn = null;
				// The CSV path and the target dgView_PST grid both come from the RestorationOption
				// control.
				myFilepath = ((RestorationOption)p_Object).m_StrFilePath;
				myReturn = ((RestorationOption)p_Object).Controls.Find("dgView_PST", true);
				myDgrid = (DataGridView)myReturn[0];

				var fs = new FileStream(myFilepath, System.IO.FileMode.Open, FileAccess.Read);

				// The whole file is read at once, and existing grid rows are then cleared so the
				// grid shows only this file.
				string[] mylines = File.ReadAllLines(myFilepath);
				fs.Close();
				if (myDgrid.Rows.Count > 0)
				{
					myDgrid.Rows.Clear();
				}
				foreach (string myreadData in mylines)
				{
					try
					{
						string myUserName;
						// Each line is expected as user,pstPath; extra fields are ignored, and a
						// line without a comma throws on mysplit[1], which is logged and skipped.
						string[] mysplit = myreadData.Split(',');
						string myPstPath;
						myUserName = mysplit[0];
						myPstPath = mysplit[1];

						#region Validation Check.
						if (string.IsNullOrEmpty(myUserName)) continue;

						// The user must look like an e-mail address; the match ignores case.
						if (!Regex.IsMatch(myUserName, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase)) continue;

						if (string.IsNullOrEmpty(myPstPath)) continue;


						if (myDgrid.Rows.Count > 0)
						{
							// A user already in the grid (column 1, compared case-insensitively)
							// is skipped, so only the first line for each user counts.
							var myresult = myDgrid.Rows.Cast<DataGridViewRow>().Where(dgvRow => dgvRow.Cells[1].Value.ToString().ToLower().Equals(myUserName.ToLower()));
							if (myresult.Count() > 0) continue;

						}
						if (retValue)
							retValue = System.IO.File.Exists(myPstPath);

						if (!System.IO.File.Exists(myPstPath)) continue;
						#endregion

						DataGridViewRow myDGVRow = new DataGridViewRow();
						myDGVRow.SetValues(new object[] { true, myUserName, myPstPath });
						// The row values follow the grid columns: the selection checkbox set on,
						// then the user, then the PST path.
						myDgrid.Rows.Add(true, myUserName, myPstPath);
					}
					catch (Exception ex)
					{
						MessageConst.m_ExceptionLogger.LogError(ClassName, "Readcsv()::foreach:: ", ex);
						MessageConst.m_ExceptionLogger.LogError(ClassName, "Readcsv", "Stack Trace :: " + ex.StackTrace);
					}
				}
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError(ClassName, "Readcsv():: ", ex);
				MessageConst.m_ExceptionLogger.LogError(ClassName, "Readcsv", "Stack Trace :: " + ex.StackTrace);
			}
			// Errors outside the per-line loop are logged and leave the result as it stood.
			return retValue;
		}
		#endregion
	}
	#endregion
}
