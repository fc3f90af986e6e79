/*
 * GuideTags entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class GuideTags
    {
        [Key]
        public long GuideTagsId { get; set; }
    }
}
