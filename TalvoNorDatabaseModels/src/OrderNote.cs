/*
 * Entity holding only its [Key] primary key, OrderNoteId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class OrderNote
    {
        [Key]
        public long OrderNoteId { get; set; }
    }
}
