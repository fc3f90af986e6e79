/*
 * Partial User entity mapped to the user table by welvonexContext; holds the id.
 */
namespace LorvaDor.Models
{
    public partial class User
    {
        public long UserId { get; set; }
    }
}
