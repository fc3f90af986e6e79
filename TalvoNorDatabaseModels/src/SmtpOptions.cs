namespace TalvoNor.UtilityModel
{
    /// <summary>
    /// The mail server settings, read from the "SmtpOptions" section of the settings.
    /// </summary>
    public class SmtpOptions
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public bool EnableSsl { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string From { get; set; }
    }
}
