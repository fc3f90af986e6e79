/*
 * Gallery entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Gallery
    {
        [Key]
        public long GalleryId { get; set; }
    }
}
