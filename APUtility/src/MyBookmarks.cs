/*
 * Bundles a settable list of CasesManagement rows into one object.
 */
using System.Collections.Generic;
using TalvoNor.DatabaseModels;

namespace APUtility.DbQueryModels
{
    public class MyBookmarks
    {
        public List<CasesManagement> CasesManagement { get; set; }
    }
}
