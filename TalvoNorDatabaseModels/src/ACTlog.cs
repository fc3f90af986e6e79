/*
 * Log entry for an ACT, joined only by the ACTID value; no navigation or foreign key ties them in
 * EF.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class ACTlog
    {
        [Key]
        public long ACTlogId { get; set; }
        public long ACTID { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public string Remarks { get; set; }
    }
}
