/*
 * Entity holding only its [Key] primary key, StatuId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Statu
    {
        [Key]
        public long StatuId { get; set; }
    }
}
