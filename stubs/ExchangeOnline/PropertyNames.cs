// Stands in for the Office 365 / Exchange Online server (the server side of EWS): the one list of property names
// under which the server folder keeps item properties, named as the EWS Managed API names them.
namespace ExchangeOnlineStandIn
{
    /// <summary>
    /// Names of the item properties kept in the server folder. Dates are ISO 8601 round-trip text
    /// (<see cref="DateFormat"/>), flags "true"/"false", enums their EWS names, categories joined by ';'.
    /// </summary>
    public static class PropertyNames
    {
        #region Common item properties
        public const string Subject = "Subject", Body = "Body", BodyType = "BodyType", DateTimeSent = "DateTimeSent",
            DateTimeReceived = "DateTimeReceived", DateTimeCreated = "DateTimeCreated", LastModifiedTime = "LastModifiedTime",
            Importance = "Importance", Sensitivity = "Sensitivity", Categories = "Categories",
            InternetMessageId = "InternetMessageId", IsRead = "IsRead", Size = "Size", BodyRtf = "BodyRtf",
            ReminderDueBy = "ReminderDueBy", ReminderOverrideDefault = "ReminderOverrideDefault", ReminderPlaySound = "ReminderPlaySound",
            ReminderSoundFile = "ReminderSoundFile", FlagStatus = "FlagStatus", FlagDueDate = "FlagDueDate",
            FlagCompleteDate = "FlagCompleteDate", FlagIcon = "FlagIcon", FlagRequest = "FlagRequest",
            InternetMessageHeaders = "InternetMessageHeaders", DeferredDeliveryTime = "DeferredDeliveryTime",
            DeferredSendTime = "DeferredSendTime", Companies = "Companies";
        #endregion

        #region Appointment properties
        public const string Start = "Start", End = "End", Location = "Location", IsAllDayEvent = "IsAllDayEvent",
            LegacyFreeBusyStatus = "LegacyFreeBusyStatus", ReminderMinutesBeforeStart = "ReminderMinutesBeforeStart",
            IsReminderSet = "IsReminderSet", Recurrence = "Recurrence", StartTimeZone = "StartTimeZone", EndTimeZone = "EndTimeZone",
            IsResponseRequested = "IsResponseRequested";
        #endregion

        #region Contact properties
        public const string GivenName = "GivenName", Surname = "Surname", MiddleName = "MiddleName", DisplayName = "DisplayName",
            NickName = "NickName", FileAs = "FileAs", CompanyName = "CompanyName", JobTitle = "JobTitle", Department = "Department",
            EmailAddress1 = "EmailAddress1", EmailAddress2 = "EmailAddress2", EmailAddress3 = "EmailAddress3",
            BusinessPhone = "BusinessPhone", HomePhone = "HomePhone", MobilePhone = "MobilePhone", BusinessFax = "BusinessFax",
            BusinessAddress = "BusinessAddress", HomeAddress = "HomeAddress", OtherAddress = "OtherAddress",
            BusinessHomePage = "BusinessHomePage", Birthday = "Birthday", WeddingAnniversary = "WeddingAnniversary",
            EmailAddress1Name = "EmailAddress1Name", EmailAddress2Name = "EmailAddress2Name", EmailAddress3Name = "EmailAddress3Name",
            EmailAddress1RoutingType = "EmailAddress1RoutingType", EmailAddress2RoutingType = "EmailAddress2RoutingType",
            EmailAddress3RoutingType = "EmailAddress3RoutingType", ImAddress1 = "ImAddress1", Title = "Title", Manager = "Manager",
            AssistantName = "AssistantName", OfficeLocation = "OfficeLocation", Profession = "Profession", SpouseName = "SpouseName",
            Children = "Children", Gender = "Gender", BusinessPhone2 = "BusinessPhone2", CarPhone = "CarPhone", Callback = "Callback",
            HomePhone2 = "HomePhone2", OtherTelephone = "OtherTelephone", Pager = "Pager", RadioPhone = "RadioPhone",
            AssistantPhone = "AssistantPhone", PrimaryPhone = "PrimaryPhone", HomeFax = "HomeFax", OtherFax = "OtherFax",
            BusinessAddressStreet = "BusinessAddressStreet", BusinessAddressCity = "BusinessAddressCity",
            BusinessAddressState = "BusinessAddressState", BusinessAddressPostalCode = "BusinessAddressPostalCode",
            BusinessAddressCountryOrRegion = "BusinessAddressCountryOrRegion", HomeAddressStreet = "HomeAddressStreet",
            HomeAddressCity = "HomeAddressCity", HomeAddressState = "HomeAddressState", HomeAddressPostalCode = "HomeAddressPostalCode",
            HomeAddressCountryOrRegion = "HomeAddressCountryOrRegion", OtherAddressStreet = "OtherAddressStreet",
            OtherAddressCity = "OtherAddressCity", OtherAddressState = "OtherAddressState", OtherAddressPostalCode = "OtherAddressPostalCode",
            OtherAddressCountryOrRegion = "OtherAddressCountryOrRegion";
        #endregion

        #region Task properties
        public const string DueDate = "DueDate", StartDate = "StartDate", CompleteDate = "CompleteDate", Status = "Status",
            PercentComplete = "PercentComplete", Owner = "Owner", IsTeamTask = "IsTeamTask", Priority = "Priority",
            CommonStartDate = "CommonStartDate", CommonEndDate = "CommonEndDate";
        #endregion

        #region Journal and note properties
        public const string JournalType = "JournalType", JournalTypeDescription = "JournalTypeDescription", Contacts = "Contacts",
            Duration = "Duration", IsPrivate = "IsPrivate", NoteColor = "NoteColor";
        #endregion

        /// <summary>Format of dates: ISO 8601 round trip.</summary>
        public const string DateFormat = "o";
    }
}
