/*
 * Registered person: a type code, first, last and full name, email and a unique number, keyed by
 * RegistrationId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Registration
    {
        [Key]
        public long RegistrationId { get; set; }
        public int RegistrationType { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Stored in its own column; nothing here builds it from FirstName and LastName.
        /// </summary>
        public string FullName { get; set; }
        public string Email { get; set; }
        public string UniqueNumber { get; set; }
    }
}
