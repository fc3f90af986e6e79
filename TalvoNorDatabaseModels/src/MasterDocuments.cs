/*
 * Entity for a master document holding a type, name, description, explanation text, a form URL and
 * a sample URL, each URL paired with its own Aws file-name field.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class MasterDocuments
    {
        [Key]
        public long DocId { get; set; }
        /// <summary>
        /// DisplayName attributes provide the labels shown for these fields in generated forms and
        /// validation messages. They have no effect on storage.
        /// </summary>
        [DisplayName("Document Type")]
        public int DocType { get; set; }
        [DisplayName("Document Name")]
        public string DocName { get; set; }
        [DisplayName("Upload Document Form")]
        public string DocFileUrl { get; set; }
        public string AwsDocFileName { get; set; }
        [DisplayName("Document Description")]
        public string DocDescription { get; set; }
        [DisplayName("Why we need this document?")]
        public string WhyWeNeedThisDoc { get; set; }
        [DisplayName("Sample Document")]
        public string SampleFileUrl { get; set; }
        public string AwsSampleFileName { get; set; }
    }
}
