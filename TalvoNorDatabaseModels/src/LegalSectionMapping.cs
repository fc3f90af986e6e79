/*
 * Join row pairing a legal section with a legal notice by their ids, with no navigations or
 * defaults.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class LegalSectionMapping
    {
        [Key]
        public long LegalSectionMappingId { get; set; }
        public long LegalSectionId { get; set; }
        public long LegalNoticeId { get; set; }
    }
}
