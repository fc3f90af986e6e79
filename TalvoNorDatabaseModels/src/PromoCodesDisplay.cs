/*
 * Entity holding only its [Key] primary key, PromoCodesDisplayId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class PromoCodesDisplay
    {
        [Key]
        public long PromoCodesDisplayId { get; set; }
    }
}
