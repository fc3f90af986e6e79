/*
 * Entity holding only its [Key] primary key, RequestForBankAccountId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class RequestForBankAccount
    {
        [Key]
        public long RequestForBankAccountId { get; set; }
    }
}
