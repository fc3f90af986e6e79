/*
 * Entity row that ties a legal category to a menu entry by MenuType and MenuTypeID, with a
 * foreign-key navigation to LegalCategory.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalvoNor.DatabaseModels
{
    public class LegalMenuBindings
    {
        [Key]
        public long LegalMenuID { get; set; }
        public long CategoryID { get; set; }
        public int MenuType { get; set; }
        public long MenuTypeID { get; set; }
        [ForeignKey("CategoryID")]
        public LegalCategory LegalCategory { get; set; }
        /// <summary>
        /// NotMapped keeps LegalType and LegalTag out of the table, so Entity Framework never loads
        /// or saves them and callers must fill them in themselves.
        /// </summary>
        [NotMapped]
        public LegalType LegalType { get; set; }
        [NotMapped]
        public LegalTag LegalTag { get; set; }
    }
}
