/*
 * AddBanner entity holding a key and a banner title.
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class AddBanner
    {
        [Key]
        public long AddBannerId { get; set; }
        public string BannerTitle { get; set; }
    }
}
