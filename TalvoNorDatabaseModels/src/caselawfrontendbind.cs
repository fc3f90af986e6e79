/*
 * Carries a list of CasesManagement records and a list of Party records together in one object for
 * binding.
 */
using System.Collections.Generic;

namespace TalvoNor.DatabaseModels
{
    public class caselawfrontendbind
    {
        public List<CasesManagement> CasesManagement { get; set; }
        public List<Party> party { get; set; }
    }
}
