namespace LorvaDor.CommonFunctions
{
    public class Constants
    {
        /// <summary>
        /// Stored as an int in Guides.Status.
        /// </summary>
        public enum GuideStatus
        {
            Created = 1,
            Submitted = 2,
            Published = 3,
            Rejected = 4,
            Rework = 5,
            Trashed = 6
        }

        /// <summary>
        /// Compared with Registration.RegistrationType; Admin has the number of the Admin role.
        /// </summary>
        public enum GuideUserType
        {
            Admin = 1,
            Business = 2,
            PracticeAdmin = 3,
            Professional = 4
        }
    }
}
