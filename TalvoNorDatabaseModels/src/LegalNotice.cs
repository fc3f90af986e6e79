/*
 * Entity for a legal notice or judgement record, holding text, URLs, court and case details,
 * display flags, SEO text and audit columns, with navigations to its creator's Registration, its
 * LegalType and its LegalCategory. Most strings default to a shared constant and most dates to
 * around the construction time, so a new instance is already filled in before any field is set.
 * The Extrafield columns and folionumber have no initializer and start out null.
 */
using APUtility.Enum;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace TalvoNor.DatabaseModels
{
    public class LegalNotice
    {
        [Key]
        public long Id { get; set; }
        /// <summary>
        /// The text columns take a shared constant from APUtility rather than null, so code reading
        /// them does not need a null check unless the value is overwritten.
        /// </summary>
        public string Title { get; set; } = APUtility.Enum.Constants.defaultStringValue;
        public string ShortName { get; set; } = APUtility.Enum.Constants.defaultStringValue;
        public long CategoryId { get; set; }
        public long TypeId { get; set; }
        public string Url { get; set; } = APUtility.Enum.Constants.defaultStringValue;
        public string ImageUrl { get; set; } = APUtility.Enum.Constants.defaultStringValue;
        public string ShortDescription { get; set; } = APUtility.Enum.Constants.defaultStringValue;
        public string LongDescription { get; set; } = APUtility.Enum.Constants.defaultStringValue;
        public string SourceName { get; set; } = APUtility.Enum.Constants.defaultStringValue;
        public string SourceLink { get; set; } = APUtility.Enum.Constants.defaultStringValue;
        /// <summary>
        /// Each of these three dates defaults to exactly one day before the object was constructed,
        /// in local time from DateTime.Now, so a notice saved unchanged reads as published and
        /// judged 24 hours earlier.
        /// </summary>
        public DateTime PublishedDate { get; set; } = DateTime.Now.AddDays(-1);
        public DateTime AnnouncedDate { get; set; } = DateTime.Now.AddDays(-1);
        public string NoticeNumber { get; set; } = APUtility.Enum.Constants.defaultStringValue;
        public string AssessmentYear { get; set; } = APUtility.Enum.Constants.defaultStringValue;
        public long CourtId { get; set; }
        public string CaseName { get; set; } = APUtility.Enum.Constants.defaultStringValue;
        public string AppealNumber { get; set; } = APUtility.Enum.Constants.defaultStringValue;
        public DateTime DateOfJudgement { get; set; } = DateTime.Now.AddDays(-1);
        public bool IsPopular { get; set; } = false;
        public bool IsFeatured { get; set; } = false;
        public bool IsPreview { get; set; } = false;
        public bool IsActive { get; set; } = true; //whether notice is Active or not
        public bool IsValid { get; set; } = true;  //whether notice is valid not
        /// <summary>
        /// A new notice starts at a view count of 1200, not zero, so anything reading ViewCount
        /// sees that starting value until it is overwritten.
        /// </summary>
        public int ViewCount { get; set; } = 1200;
        public int OrgId { get; set; } = 1;
        /// <summary>
        /// CreatedAt and ModifiedAt both take the construction time, and nothing in this class
        /// changes ModifiedAt on later edits, so code that updates a notice has to set it.
        /// </summary>
        public DateTime CreatedAt { get; set; } = DateTime.Now;
        public long CreatedBy { get; set; }
        public DateTime ModifiedAt { get; set; } = DateTime.Now;
        public long ModifiedBy { get; set; }
        public int DisplayOrder { get; set; } = 1;
        public string SeoTitle { get; set; } = APUtility.Enum.Constants.defaultStringValue;
        public string SeoDescription { get; set; } = APUtility.Enum.Constants.defaultStringValue;
        public string SeoKeywords { get; set; } = APUtility.Enum.Constants.defaultStringValue;
        public string SeoMetatags { get; set; } = APUtility.Enum.Constants.defaultStringValue;
        public int Status { get; set; }
        public bool IsLatest { get; set; } = false;
        public bool IsEffective { get; set; } = false;
        public bool IsNotificationUpdated { get; set; } = false;
        public int AvailabletoUser { get; set; } = 3;
        // ExtraFields
        public string Extrafield1 { get; set; }
        public string Extrafield2 { get; set; }
        public string Extrafield3 { get; set; }
        public string Extrafield4 { get; set; }
        public string Extrafield5 { get; set; }
        public string folionumber { get; set; }

        /// <summary>
        /// CreatedBy serves both as the creator's id and as the foreign key for this Registration
        /// navigation.
        /// </summary>
        [ForeignKey("CreatedBy")]
        public Registration Registration { get; set; }
        /// <summary>
        /// TypeId and CategoryId each back a navigation, so setting those ids is what links the
        /// notice to its LegalType and LegalCategory rows.
        /// </summary>
        [ForeignKey("TypeId")]
        public LegalType LegalType { get; set; }
        [ForeignKey("CategoryId")]
        public LegalCategory LegalCategory { get; set; }
    }
}
