/*
 * Fills a Redemption RDOTaskItem, passed by reference, from a TORTEZA TaskItem. Attachments are
 * handled first: embedded messages go to MapToRDOEmbeddedAttachmentObject, and other attachments
 * are saved through SaveAttachToFile and added by value. Each attachment's COM references are
 * released before the next one. Scalar properties follow, each copied only when the source holds a
 * set value: true, non-empty, in range, or not the 1/1/4500 sentinel date. Named MAPI properties
 * are written last, each in its own try block; errors are logged through m_objLogFile and the
 * method returns true.
 */
namespace PSTWriter
{
	#region using
	using System;
	using System.Runtime.CompilerServices;
	using Logger;
	using System.Diagnostics;

	#endregion

	#region SyncTaskItem
	/// <summary>
	/// SyncTaskItem Creation
	/// </summary>
	public partial class RedemptionWriter:PSTWriter
	{
		/// <summary>
		/// TaskItemToRDOTask
		/// This method will take TORTEZA.SysMessagingItems.TaskItem object  and fill
		/// the given RDOTaskItem object.
		/// Input TORTEZA.SysMessagingItems.TaskItem taskItem Input TaskItem object
		/// Ref Redemption.RDOTaskItem rdoTaskObj  Output RDOTaskItem  object
		/// </summary>
		/// <param name="taskItem"></param>
		/// <param name="rdoTaskObj"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TaskItemToRDOTask(TORTEZA.SysMessagingItems.TaskItem taskItem, ref Redemption.RDOTaskItem rdoTaskObj)
		{
			// An exception that escapes the inner blocks stops every later property from being
			// copied. It is only logged, so a partly filled target looks the same to the caller as
			// a full one.
			try
			{
				// Throughout the method, a default source value (false, zero, empty) leaves the
				// target's own value untouched instead of overwriting it.
				if (taskItem.ActualWork > 0)
					rdoTaskObj.ActualWork = taskItem.ActualWork;

				if (taskItem.AlternateRecipientAllowed)
					rdoTaskObj.AlternateRecipientAllowed = taskItem.AlternateRecipientAllowed;

				#region attachment
				// A null or empty collection skips the whole block, so the all-hidden flag below
				// is never written.
				if (taskItem.Attachments != null && taskItem.Attachments.Count > 0)
				{
					Redemption.RDOAttachment objAtt = null;
					Redemption.RDOAttachments objAtts = null;
					// Counts the attachments marked hidden; it is compared with the total
					// attachment count after the loop.
					int vs = 0;
					// The path returned by SaveAttachToFile is fed back into the next call, so
					// each iteration sees the previous attachment's path.
					string filepaths = string.Empty;

					foreach (TORTEZA.SysMessagingItems.Attachment attach in taskItem.Attachments)
					{
						try
						{
							// A non-embedded attachment with no byte array is skipped, but it
							// still counts in Attachments.Count. With 3 attachments, one skipped
							// and two hidden, vs ends at 2 and the all-hidden flag is not set.
							if (!attach.IsEmbeded && attach.AsArray == null)
							{
								continue;
							}
							//To handle embedded attachment seperatly
							if (attach.IsEmbeded && null != attach.EmbeddedMessage)
							{
								// Only an embedded attachment that carries a message takes this
								// path. An embedded one whose EmbeddedMessage is null falls
								// through to the file path.
								string szAssembly = "torteza.sysmessagingitems.taskitem";
								// The target is passed as a ref object local, so a reassignment
								// inside the called method changes objDest but not rdoTaskObj.
								object objDest = rdoTaskObj;
								// objAtt goes by reference so that the finally block releases
								// whatever attachment the helper leaves in it.
								MapToRDOEmbeddedAttachmentObject(szAssembly, ref objDest, ref objAtt, attach);
								continue;
							}

							filepaths = SaveAttachToFile(filepaths, attach);

							// The collection is fetched on each pass because the finally block
							// releases it at the end of every iteration.
							objAtts = rdoTaskObj.Attachments;
							// Adds the saved file by value at the source Position, shown under the
							// source FileName.
							objAtt = objAtts.Add(filepaths, Redemption.rdoAttachmentType.olByValue, attach.Position, attach.FileName);

							if (!string.IsNullOrEmpty(attach.ContentID))
							{
								// Stores the content ID in the attachment property so that an HTML
								// body can refer to it inline.
								objAtt.Fields[0x3712001E] = attach.ContentID;

								// The attachment is hidden when there is no HTML body or the body
								// mentions the content ID. For example, ID "img1" in a body
								// containing "cid:img1" is hidden and vs rises by one; with an
								// HTML body lacking it, the attachment stays visible.
								if (null == taskItem.HTMLBody || (null != taskItem.HTMLBody && taskItem.HTMLBody.IndexOf(attach.ContentID) != -1))
								{
									objAtt.Hidden = true;
									vs++;
								}
							}
							// Commits the attachment; an exception in any earlier step skips this
							// save.
							objAtt.Save();
						}
						catch (Exception exDisp)
						{
							// A failing attachment is logged and the loop continues with the next
							// one.
							m_objLogFile.LogInformation("In Attachment loop");
							m_objLogFile.LogInformation(exDisp.Message);
							m_objLogFile.LogInformation(exDisp.StackTrace);
							continue;
						}
						finally
						{
							// Runs on continue and on error alike; nulling both locals afterwards
							// keeps the next iteration from releasing the same objects again.
							if (null != objAtt)
								Marshal.ReleaseComObject(objAtt);

							if (null != objAtts)
								Marshal.ReleaseComObject(objAtts);

							objAtts = null;
							objAtt = null;
						}
					}
					try
					{
						// Written only when every attachment was counted as hidden; any failure
						// here is swallowed.
						if (vs == taskItem.Attachments.Count)
							rdoTaskObj.Fields["http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8514000B"] = true;
					}
					catch (Exception exdispattach)
					{
					}
				}
				#endregion

				if (taskItem.AutoForwarded)
					rdoTaskObj.AutoForwarded = taskItem.AutoForwarded;

				if (!string.IsNullOrEmpty(taskItem.BCC))
					rdoTaskObj.BCC = taskItem.BCC;

				if (!string.IsNullOrEmpty(taskItem.BillingInformation))
					rdoTaskObj.BillingInformation = taskItem.BillingInformation;

				if (!string.IsNullOrEmpty(taskItem.Body))
					rdoTaskObj.Body = taskItem.Body;

				// Only BodyFormat values 1 to 3 are copied.
				if (taskItem.BodyFormat > 0 && taskItem.BodyFormat < 4)
					rdoTaskObj.BodyFormat = taskItem.BodyFormat;

				if (!string.IsNullOrEmpty(taskItem.CardData))
					rdoTaskObj.CardData = taskItem.CardData;

				if (!string.IsNullOrEmpty(taskItem.Categories))
					rdoTaskObj.Categories = taskItem.Categories;

				if (!string.IsNullOrEmpty(taskItem.CC))
					rdoTaskObj.CC = taskItem.CC;

				if (!string.IsNullOrEmpty(taskItem.Companies))
					rdoTaskObj.Companies = taskItem.Companies;

				if (taskItem.Complete)
					rdoTaskObj.Complete = taskItem.Complete;

				if (!string.IsNullOrEmpty(taskItem.ConversationTopic))
					rdoTaskObj.ConversationTopic = taskItem.ConversationTopic;


				// The date 1/1/4500 marks an unset date in the source; it is parsed anew for every
				// date compared below.
				if (taskItem.DateCompleted != System.DateTime.Parse("1/1/4500 12:00:00 AM"))
					rdoTaskObj.DateCompleted = taskItem.DateCompleted;

				if (taskItem.DeferredDeliveryTime != System.DateTime.Parse("1/1/4500 12:00:00 AM"))
					rdoTaskObj.DeferredDeliveryTime = taskItem.DeferredDeliveryTime;

				if (taskItem.DeleteAfterSubmit)
					rdoTaskObj.DeleteAfterSubmit = taskItem.DeleteAfterSubmit;

				if (taskItem.DownloadPictures)
					rdoTaskObj.DownloadPictures = taskItem.DownloadPictures;

				if (taskItem.ExpiryTime != System.DateTime.Parse("1/1/4500 12:00:00 AM"))
					rdoTaskObj.ExpiryTime = taskItem.ExpiryTime;

				if (taskItem.FlagDueBy != System.DateTime.Parse("1/1/4500 12:00:00 AM"))
					rdoTaskObj.FlagDueBy = taskItem.FlagDueBy;

				// Only icon values 1 to 6 are copied; 0 and anything above 6 leave the target
				// unchanged.
				if (taskItem.FlagIcon > 0 && taskItem.FlagIcon <= 6)//olFlagIconBlue
					rdoTaskObj.FlagIcon = taskItem.FlagIcon;

				if (!string.IsNullOrEmpty(taskItem.FlagRequest))
					rdoTaskObj.FlagRequest = taskItem.FlagRequest;

				if (taskItem.FlagStatus > 0)
					rdoTaskObj.FlagStatus = taskItem.FlagStatus;

				if (taskItem.HidePaperClip)
					rdoTaskObj.HidePaperClip = taskItem.HidePaperClip;

				if (!string.IsNullOrEmpty(taskItem.HTMLBody))
					rdoTaskObj.HTMLBody = taskItem.HTMLBody;

				// Importance 0 to 2 is copied, so 0 counts as set here, unlike most numeric
				// fields.
				if (taskItem.Importance >= 0 && taskItem.Importance <= 2)
					rdoTaskObj.Importance = taskItem.Importance;

				if (taskItem.InternetCodepage > 0)
					rdoTaskObj.InternetCodepage = taskItem.InternetCodepage;

				// The result is always "IPM.Task": any other source class, such as
				// "IPM.Task.Custom", is replaced rather than kept.
				if (!string.IsNullOrEmpty(taskItem.MessageClass) && "IPM.Task" == taskItem.MessageClass)
					rdoTaskObj.MessageClass = taskItem.MessageClass;
				else
					rdoTaskObj.MessageClass = "IPM.Task";

				if (!string.IsNullOrEmpty(taskItem.Mileage))
					rdoTaskObj.Mileage = taskItem.Mileage;

				if (taskItem.NoAging)
					rdoTaskObj.NoAging = taskItem.NoAging;

				if (taskItem.Ordinal > 0)
					rdoTaskObj.Ordinal = taskItem.Ordinal;

				if (taskItem.OriginatorDeliveryReportRequested)
					rdoTaskObj.OriginatorDeliveryReportRequested = taskItem.OriginatorDeliveryReportRequested;

				if (!string.IsNullOrEmpty(taskItem.Owner))
					rdoTaskObj.Owner = taskItem.Owner;

				// Only 1 to 100 is copied; 0 leaves the target's value as it is.
				if (taskItem.PercentComplete > 0 && taskItem.PercentComplete <= 100)
					rdoTaskObj.PercentComplete = taskItem.PercentComplete;

				if (taskItem.ReadReceiptRequested)
					rdoTaskObj.ReadReceiptRequested = taskItem.ReadReceiptRequested;

				if (!string.IsNullOrEmpty(taskItem.ReceivedByName))
					rdoTaskObj.ReceivedByName = taskItem.ReceivedByName;

				if (!string.IsNullOrEmpty(taskItem.ReceivedOnBehalfOfEntryID))
					rdoTaskObj.ReceivedOnBehalfOfEntryID = taskItem.ReceivedOnBehalfOfEntryID;

				if (!string.IsNullOrEmpty(taskItem.ReceivedOnBehalfOfName))
					rdoTaskObj.ReceivedOnBehalfOfName = taskItem.ReceivedOnBehalfOfName;

				if (taskItem.ReceivedTime != System.DateTime.Parse("1/1/4500 12:00:00 AM"))
					rdoTaskObj.ReceivedTime = taskItem.ReceivedTime;

				if (taskItem.RecipientReassignmentProhibited)
					rdoTaskObj.RecipientReassignmentProhibited = taskItem.RecipientReassignmentProhibited;

				if (taskItem.ReminderOverrideDefault)
					rdoTaskObj.ReminderOverrideDefault = taskItem.ReminderOverrideDefault;

				if (taskItem.ReminderPlaySound)
					rdoTaskObj.ReminderPlaySound = taskItem.ReminderPlaySound;

				// Unlike the other flags, ReminderSet is always written, so a false source clears
				// a reminder already set on the target.
				if (taskItem.ReminderSet)
					rdoTaskObj.ReminderSet = true;
				else
					rdoTaskObj.ReminderSet = false;

				if (!string.IsNullOrEmpty(taskItem.ReminderSoundFile))
					rdoTaskObj.ReminderSoundFile = taskItem.ReminderSoundFile;

				if (taskItem.ReminderTime != System.DateTime.Parse("1/1/4500 12:00:00 AM"))
					rdoTaskObj.ReminderTime = taskItem.ReminderTime;

				if (!string.IsNullOrEmpty(taskItem.Role))
					rdoTaskObj.Role = taskItem.Role;

				if (!string.IsNullOrEmpty(taskItem.RTFBody))
					rdoTaskObj.RTFBody = taskItem.RTFBody;

				if (!string.IsNullOrEmpty(taskItem.SchedulePlusPriority))
					rdoTaskObj.SchedulePlusPriority = taskItem.SchedulePlusPriority;

				if (!string.IsNullOrEmpty(taskItem.SenderEmailAddress))
					rdoTaskObj.SenderEmailAddress = taskItem.SenderEmailAddress;

				if (!string.IsNullOrEmpty(taskItem.SenderEmailType))
					rdoTaskObj.SenderEmailType = taskItem.SenderEmailType;

				if (!string.IsNullOrEmpty(taskItem.SenderEntryID))
					rdoTaskObj.SenderEntryID = taskItem.SenderEntryID;

				if (!string.IsNullOrEmpty(taskItem.SenderName))
					rdoTaskObj.SenderName = taskItem.SenderName;

				// Sensitivity 0 to 3 is copied; other values are ignored.
				if (taskItem.Sensitivity >= 0 && taskItem.Sensitivity < 4)
					rdoTaskObj.Sensitivity = taskItem.Sensitivity;

				if (taskItem.SentOn != System.DateTime.Parse("1/1/4500 12:00:00 AM"))
					rdoTaskObj.SentOn = taskItem.SentOn;

				if (!string.IsNullOrEmpty(taskItem.SentOnBehalfOfEmailAddress))
					rdoTaskObj.SentOnBehalfOfEmailAddress = taskItem.SentOnBehalfOfEmailAddress;

				if (!string.IsNullOrEmpty(taskItem.SentOnBehalfOfEmailType))
					rdoTaskObj.SentOnBehalfOfEmailType = taskItem.SentOnBehalfOfEmailType;

				if (!string.IsNullOrEmpty(taskItem.SentOnBehalfOfEntryID))
					rdoTaskObj.SentOnBehalfOfEntryID = taskItem.SentOnBehalfOfEntryID;

				if (!string.IsNullOrEmpty(taskItem.SentOnBehalfOfName))
					rdoTaskObj.SentOnBehalfOfName = taskItem.SentOnBehalfOfName;

				if (taskItem.StartDate != System.DateTime.Parse("1/1/4500 12:00:00 AM"))
					rdoTaskObj.StartDate = taskItem.StartDate;

				if (taskItem.DueDate != System.DateTime.Parse("1/1/4500 12:00:00 AM"))
					rdoTaskObj.DueDate = taskItem.DueDate;

				// Status is compared as an int, so only positive values are copied.
				if ((int)taskItem.Status > 0) 
					rdoTaskObj.Status = taskItem.Status;

				if (!string.IsNullOrEmpty(taskItem.StatusOnCompletionRecipients))
					rdoTaskObj.StatusOnCompletionRecipients = taskItem.StatusOnCompletionRecipients;

				if (!string.IsNullOrEmpty(taskItem.StatusUpdateRecipients))
					rdoTaskObj.StatusUpdateRecipients = taskItem.StatusUpdateRecipients;

				if (!string.IsNullOrEmpty(taskItem.Subject))
					rdoTaskObj.Subject = taskItem.Subject;

				if (taskItem.TeamTask)
					rdoTaskObj.TeamTask = taskItem.TeamTask;

				if (!string.IsNullOrEmpty(taskItem.To))
					rdoTaskObj.To = taskItem.To;

				if (taskItem.TotalWork > 0)
					rdoTaskObj.TotalWork = taskItem.TotalWork;

				if (taskItem.UnRead)
					rdoTaskObj.UnRead = taskItem.UnRead;

				if (!string.IsNullOrEmpty(taskItem.VotingOptions))
					rdoTaskObj.VotingOptions = taskItem.VotingOptions;

				if (!string.IsNullOrEmpty(taskItem.VotingResponse))
					rdoTaskObj.VotingResponse = taskItem.VotingResponse;

				// Written without a check, so a zero Flags value also overwrites the target
				// property.
				rdoTaskObj.Fields[0x0E070003] = (long)taskItem.Flags;

				#region OUTLOOK 2010 - properties
				// Each named property has its own try block, so one failed write does not stop the
				// ones after it. Failures are swallowed without logging.
				try
				{
					//TaskAccepted - PidLidTaskAccepted
					if (taskItem.TaskAccepted)
						rdoTaskObj.Fields["http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/8108000B"] = taskItem.TaskAccepted;
				}
				catch (Exception exTaskAccepted)
				{
				}
				try
				{
					//PR_RESET_REMINDER 
					if (taskItem.TaskResetReminder)
						rdoTaskObj.Fields["http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/8107000B"] = taskItem.TaskResetReminder;
				}
				catch (Exception exTaskResetRemainder)
				{
				}
				try
				{
					//PR_ DEAD_OCCUR 
					if (taskItem.TaskDeadOccur)
						rdoTaskObj.Fields["http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/8109000B"] = taskItem.TaskDeadOccur;
				}
				catch (Exception exTaskDeadOccur)
				{
				}
				// Only a positive history value is written.
				try
				{
					//TaskHistory -PR_TASK_HISTORY
					if (taskItem.TaskHistory > 0)
						rdoTaskObj.Fields["http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/811A0003"] = taskItem.TaskHistory;
				}
				catch (Exception exTaskHistory)
				{
				}
				// Recurrence is written as a string into this property whenever it is non-empty.
				try
				{
					//Recurrence - PR_TASK_RECUR
					if (!string.IsNullOrEmpty(taskItem.Recurrence))
						rdoTaskObj.Fields["http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/81160102"] = taskItem.Recurrence;
				}
				catch (Exception exRecurrence)
				{
				}
				try
				{
					// TaskFCreator -PR_TASK_FCREATOR
					if (taskItem.TaskFCreator)
						rdoTaskObj.Fields["http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/811E000B"] = taskItem.TaskFCreator;
				}
				catch (Exception exTaskFCreator)
				{
				}
				// Contacts is written into this property only when it is non-empty.
				try
				{
					// Contact - PidLidContacts
					if (!string.IsNullOrEmpty(taskItem.Contacts))
						rdoTaskObj.Fields["http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/853A101F"] = taskItem.Contacts;
				}
				catch (Exception exPidLidContacts)
				{
				}
				#endregion

			}
			catch (Exception ex)
			{
				// The message and stack trace are logged, and the method then falls through to
				// return true.
				m_objLogFile.LogInformation(ex.Message);
				m_objLogFile.LogInformation(ex.StackTrace);
			}
			// Returns true on every path, so the result cannot signal failure.
			return true;
		}

		#endregion
	}
}
