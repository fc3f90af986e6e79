/*
 * View row with no key attribute that pairs a type with a form field and flags whether the field
 * is already selected.
 */
namespace TalvoNor.DatabaseModels
{
    public class MappedLegalTypeFormFields
    {
        public long TypeId { get; set; }
        public long FieldID { get; set; }
        public string FieldName { get; set; }
        public bool IsAlreadySelected { get; set; }
    }
}
