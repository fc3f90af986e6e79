/*
 * Partial PostType type; this declaration adds only the long identifier.
 */
namespace LorvaDor.Models
{
    public partial class PostType
    {
        public long PostTypeId { get; set; }
    }
}
