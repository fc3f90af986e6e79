namespace TalvoNor.DatabaseModels
{
    public static class DbEnums
    {
        /// <summary>
        /// Stored as an int in CasesManagement.CaseStatus.
        /// </summary>
        public enum CaseStatus
        {
            Pending = 0,
            Accepted = 1,
            Rejected = 2
        }
    }
}
