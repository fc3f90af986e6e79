namespace TalvoNor.ViewModels
{
    public class RegistrationEmailSendModel
    {
    }
}
