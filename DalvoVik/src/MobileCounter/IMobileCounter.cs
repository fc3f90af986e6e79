/*
 * Declares asynchronous update, single read and list for named int counters keyed by a long id,
 * each returning a string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using static TalvoNor.DatabaseModels.DbEnums;

namespace DalvoVik.MobileCounter
{
    public interface IMobileCounter
    {
        Task<string> Update(long Id,string Name, int Value);
        Task<string> GetDataById(long ID);
        Task<string> List();
    }
}
