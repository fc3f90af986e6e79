/*
 * CreditPointTransactions entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class CreditPointTransactions
    {
        [Key]
        public long CreditPointTransactionsId { get; set; }
    }
}
