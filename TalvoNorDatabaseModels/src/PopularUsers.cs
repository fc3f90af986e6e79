/*
 * Entity holding only its [Key] primary key, PopularUsersId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class PopularUsers
    {
        [Key]
        public long PopularUsersId { get; set; }
    }
}
