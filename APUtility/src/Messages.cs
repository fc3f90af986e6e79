namespace APUtility.StaticMessages
{
    /// <summary>
    /// Result texts of the services. "@Type" is replaced by the caller with the kind of data.
    /// </summary>
    public static class Messages
    {
        public const string AlreadyExists = "@Type already exists.";
        public const string CustomMessage = "@Type";
        public const string DataAdded = "@Type added successfully.";
        public const string DataNotAdded = "@Type could not be added.";
        public const string DataUpdated = "@Type updated successfully.";
        public const string DataNotUpdated = "@Type could not be updated.";
        public const string DataDeleted = "@Type deleted successfully.";
        public const string DataNotDeleted = "@Type could not be deleted.";
        public const string DataNotFound = "@Type not found.";
        public const string NoDataFound = "No @Type found.";
    }
}
