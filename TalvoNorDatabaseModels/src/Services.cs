/*
 * Service entity with a name and a card image, tied to the Registration that created it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalvoNor.DatabaseModels
{
    public class Services
    {
        [Key]
        public long ServiceId { get; set; }
        public string ServiceName { get; set; }
        public string ServiceCardImage { get; set; }
        public long CreatedBy { get; set; }
        /// <summary>
        /// EF uses CreatedBy as the foreign key for this navigation, so it adds no separate key
        /// column for it.
        /// </summary>
        [ForeignKey("CreatedBy")]
        public Registration Registration { get; set; }
    }
}
