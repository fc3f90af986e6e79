namespace APUtility.Enum
{
    public static class Constants
    {
        /// <summary>
        /// The value text fields of new entities start at instead of null.
        /// </summary>
        public const string defaultStringValue = "";

        /// <summary>
        /// The roles a registration can have; the code compares their names with role strings.
        /// </summary>
        public enum RegistrationType
        {
            Admin = 1,
            User = 2,
            Registrant = 3,
            Creator = 4,
            Associate = 5,
            Citizen = 6,
            Agency = 7
        }
    }
}
