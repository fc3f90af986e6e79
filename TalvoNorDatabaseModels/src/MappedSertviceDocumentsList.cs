/*
 * View row with no key attribute that pairs a service with a document's id, type and name and
 * flags whether it is already selected.
 */
namespace TalvoNor.DatabaseModels
{
    public class MappedSertviceDocumentsList
    {
        public long ServiceID { get; set; }
        public int DocType { get; set; }
        public long DocId { get; set; }
        public string DocName { get; set; }
        public bool IsAlreadySelected { get; set; }
    }
}
