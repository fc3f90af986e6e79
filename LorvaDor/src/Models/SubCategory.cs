/*
 * Subcategory entity under one Category and one User; the raw-SQL list fills only the id, name,
 * icon, active flag and the parent's name.
 */
using System;

namespace LorvaDor.Models
{
	public partial class SubCategory
	{
		public SubCategory()
		{
		}

		public long SubCategoryId { get; set; }
		public long UserId { get; set; }
		public long CategoryId { get; set; }
		public string SubCategoryName { get; set; }
		public string SubCategoryIconUrl { get; set; }
		public string SubCategoryUrl { get; set; }
		public DateTime InsertedOn { get; set; }
		public DateTime UpdatedOn { get; set; }
		public bool IsActive { get; set; }
		public bool IsDeleted { get; set; }

		public User User { get; set; }
		public Category Category { get; set; }
	}
}
