/*
 * View model holding the full name, email and unique number used for a registration email.
 */
namespace TalvoNor.ViewModels
{
    public class RegistrationEmailSendModel
    {
        public string FullName { get; set; }
        public string Email { get; set; }
        public string UniqueNumber { get; set; }
    }
}
