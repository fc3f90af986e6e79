/*
 * Partial PaidPostDetail type whose declaration here holds just a long identifier.
 */
namespace LorvaDor.Models
{
    public partial class PaidPostDetail
    {
        public long PaidPostDetailId { get; set; }
    }
}
