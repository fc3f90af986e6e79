/*
 * Plain holder for a difference expressed as whole years, months and days.
 */
namespace LorvaDor.Models
{
    public class DateDiffDto
    {
        public int Years { get; set; }
        public int Months { get; set; }
        public int Days { get; set; }
    }
}
