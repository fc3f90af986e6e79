/*
 * Entity holding only its [Key] primary key, UserdetailId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Userdetail
    {
        [Key]
        public long UserdetailId { get; set; }
    }
}
