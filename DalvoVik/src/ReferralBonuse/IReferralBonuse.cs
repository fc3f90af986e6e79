/*
 * Declares asynchronous save, update, read, list and delete for referral bonus settings. The
 * sender and receiver fixed values are passed as strings, and record ids as int.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using static TalvoNor.DatabaseModels.DbEnums;

namespace DalvoVik.ReferralBonuse
{
    public interface IReferralBonuse
    {
        Task<string> Save(int ReferralType, int BonusType, string SenderFixed, string ReciverFixed);
        Task<string> Update(int Id, int ReferralType, int BonusType, string SenderFixed, string ReciverFixed);
        Task<string> GetDataById(int ID);
        Task<string> List();
        Task<string> ReferData();
        /// <summary>
        /// Deletes by the same int id that Update and GetDataById take.
        /// </summary>
        Task<string> DeleteFixedRefer(int Id);
    }
}
