/*
 * Sub-subcategory entity under one SubCategory, with an optional Type set by the create and
 * mapping actions.
 */
using System;

namespace LorvaDor.Models
{
	public partial class SubSubCategory
	{
		public long SubSubCategoryId { get; set; }
		public long UserId { get; set; }
		public long SubCategoryId { get; set; }
		public string SubSubCategoryName { get; set; }
		public string SubSubCategoryIconUrl { get; set; }
		public string SubSubCategoryURL { get; set; }
		/// <summary>
		/// Nullable, which matches the null _Type that the update actions send to
		/// Usp_AddUpdateSubSubCategory.
		/// </summary>
		public long? Type { get; set; }
		public DateTime InsertedOn { get; set; }
		public DateTime UpdatedOn { get; set; }
		public bool IsActive { get; set; }
		public bool IsDeleted { get; set; }

		public User User { get; set; }
		public SubCategory SubCategory { get; set; }
	}
}
