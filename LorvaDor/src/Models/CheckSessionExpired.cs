namespace LorvaDor.Models
{
    public class CheckSessionExpired
    {
        /// <summary>
        /// Gives "SessionExpired" when the session holds no admin, else the session value.
        /// </summary>
        public string CheckAccess(string session)
        {
            return string.IsNullOrEmpty(session) ? "SessionExpired" : session;
        }
    }
}
