/*
 * Plain data for a sub-admin: names, email and a designation referenced by id.
 */
namespace LorvaDor.Models
{
    public class SubAdmin
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public long DesignationId { get; set; }
    }
}
