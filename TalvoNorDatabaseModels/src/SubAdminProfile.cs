/*
 * Sub-admin profile that ties a registration, through RegistrationId, to a designation id.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalvoNor.DatabaseModels
{
    public class SubAdminProfile
    {
        [Key]
        public long SubAdminProfileId { get; set; }
        public long RegistrationId { get; set; }
        public long DesignationId { get; set; }
        /// <summary>
        /// Loaded through the RegistrationId above, which this attribute names as the foreign key.
        /// </summary>
        [ForeignKey("RegistrationId")]
        public Registration Registration { get; set; }
    }
}
