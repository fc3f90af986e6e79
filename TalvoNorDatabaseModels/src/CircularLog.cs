/*
 * Log entry for a Circular with dates and remarks, linked only through the CircularID value, with
 * no EF relationship.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class CircularLog
    {
        [Key]
        public long CircularLogId { get; set; }
        public long CircularID { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public string Remarks { get; set; }
    }
}
