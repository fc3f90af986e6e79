/*
 * Testimonial row with a name, an image URL, an IsValid flag that defaults to true, and who last
 * changed it and when.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class Testimonials
    {
        [Key]
        public long TestimonialId { get; set; }
        public string Name { get; set; }
        public string ImageUrl { get; set; }
        public bool IsValid { get; set; } = true;
        public long ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
