/*
 * A text and long value pair, with a flag that marks whether the entry is selected.
 */
namespace TalvoNor.UtilityModel
{
    public class TextValueWithSelectedBindingValue
    {
        public string Text { get; set; }
        public long Value { get; set; }
        public bool IsSelected { get; set; }
    }
}
