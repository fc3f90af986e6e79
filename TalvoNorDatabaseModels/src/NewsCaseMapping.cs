/*
 * Join entity linking a case, through the CaseID foreign key and its CasesManagement navigation,
 * to a news entry.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalvoNor.DatabaseModels
{
    public class NewsCaseMapping
    {
        [Key]
        public long MappingID { get; set; }
        public long CaseID { get; set; }

        /// <summary>
        /// MultiNewsId has no foreign-key attribute or navigation, so it stays a plain id.
        /// </summary>
        public long MultiNewsId { get; set; }

        [ForeignKey("CaseID")]
        public CasesManagement casesManagement { get; set; }
    }
}
