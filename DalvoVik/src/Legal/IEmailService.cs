/*
 * Declares a single asynchronous send taking recipient, subject and message text.
 */
using System.Threading.Tasks;

namespace DalvoVik.Legal
{
    public interface IEmailService
    {
        public Task SendEmailAsync(string email, string subject, string message);
    }
}
