/*
 * Party to a case: a name tied to the case through CaseID and keyed by PartyId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Party
    {
        [Key]
        public long PartyId { get; set; }
        public long CaseID { get; set; }
        public string PartyName { get; set; }
    }
}
