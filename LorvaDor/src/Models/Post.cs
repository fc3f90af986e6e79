/*
 * Post row shape, used as an entity with navigation properties and as the row type ViewPostDetails
 * fills from Usp_GetAllUserPostDetails.
 */
using System;

namespace LorvaDor.Models
{
	public partial class Post
	{
		public Post()
		{
		}

		/// <summary>
		/// Declared as long, though ViewPostDetails fills PostId and UserId through
		/// Convert.ToInt32, so values beyond the int range throw there.
		/// </summary>
		public long PostId { get; set; }
		public long UserId { get; set; }
		public long CategoryId { get; set; }
		public long SubCategoryId { get; set; }
		public long SubSubCategoryId { get; set; }
		public long PostTypeId { get; set; }
		public long DiscountCodeId { get; set; }
		public long PaidPostDetailId { get; set; }
		public string PostTitle { get; set; }
		public string PostIntroductionText { get; set; }
		public string PostContent { get; set; }
		public string PostBannerImageUrl { get; set; }
		public string PostThumbnailImageUrl { get; set; }
		public string PostStatus { get; set; }
		public bool IsPostHasImages { get; set; }
		public int PostCountryId { get; set; }
		public int PostStateId { get; set; }
		public string PostIpaddress { get; set; }
		public DateTime InsertedOn { get; set; }
		public DateTime UpdatedOn { get; set; }
		public bool IsActive { get; set; }
		public bool IsDeleted { get; set; }

		/// <summary>
		/// Navigation properties stay null when a Post is built by hand from a DataSet row, as
		/// ViewPostDetails does.
		/// </summary>
		public Category Category { get; set; }
		public DiscountCode DiscountCode { get; set; }
		public PaidPostDetail PaidPostDetail { get; set; }
		public PostType PostType { get; set; }
		public SubCategory SubCategory { get; set; }
		public SubSubCategory SubSubCategory { get; set; }
		public User User { get; set; }
	}
}
