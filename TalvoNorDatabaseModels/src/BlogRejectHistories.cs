/*
 * BlogRejectHistories entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class BlogRejectHistories
    {
        [Key]
        public long BlogRejectHistoriesId { get; set; }
    }
}
