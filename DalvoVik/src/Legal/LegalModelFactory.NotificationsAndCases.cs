/*
 * Stores and reads notifications and court case records through the shared _context, turning the
 * row count returned by SaveChangesAsync into a true or false result. The single-notification
 * save, the notification update and the two case updates save first, then read the row back by its
 * id. They then add an AutoMapper copy of that row, with fresh timestamps, to the matching log
 * table in a second save. The list saves write all items in one save and add no log rows. The full
 * case update runs in a database transaction and replaces the case's child rows and optional link
 * rows from JSON and comma-separated id strings.
 */
using TalvoNor.DatabaseModels;
using APUtility.Enum;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DalvoVik.Legal
{
    public partial class LegalModelFactory : ILegalModelFactory
    {
        #region --NOTIFICATION--
        /// <summary>
        /// Refuses a notification whose Title or Url already exists on a stored notification,
        /// returning false with nothing written; otherwise it saves the notification and writes one
        /// log row. The result comes from the first save only, so an exception in the log save
        /// propagates instead of turning the result false.
        /// </summary>
        public async Task<bool> SaveNotificationAsync(Notification _Notification)
        {
            bool isSuccess = false;
            try
            {
                // These are two separate queries, so a match on either field alone rejects the
                // notification, for example a new Title paired with an already used Url.
                if (_context.Notification.Any(p => p.Title == _Notification.Title) || _context.Notification.Any(p => p.Url == _Notification.Url))
                {
                    return isSuccess;
                }
                else
                {
                    _context.Notification.Add(_Notification);
                    // SaveChangesAsync returns the number of rows written, and Convert.ToBoolean
                    // maps any nonzero count to true, so one added notification gives 1 and true.
                    isSuccess = Convert.ToBoolean(await _context.SaveChangesAsync());

                    var _mapper = new MapperConfiguration(cfg => { cfg.CreateMap<Notification, NotificationLog>(); }).CreateMapper();
                    // This runs after the save, when the row exists in the store. The mapped copy
                    // takes every property AutoMapper can match by name, then gets both timestamps
                    // set to the current local time.
                    var _LogData = _context.Notification.Where(p => p.NotificationID == _Notification.NotificationID).FirstOrDefault();
                    if (_LogData != null)
                    {
                        var _notification = _mapper.Map<NotificationLog>(_LogData);
                        _notification.NotificationID = _Notification.NotificationID;
                        _notification.ModifiedAt = DateTime.Now;
                        _notification.CreatedAt = DateTime.Now;
                        _context.NotificationLog.Add(_notification);
                        await _context.SaveChangesAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return isSuccess;
        }
        /// <summary>
        /// Adds every item and writes them all in one save, without the duplicate check or the log
        /// rows of SaveNotificationAsync. An empty list writes nothing and returns false.
        /// </summary>
        public async Task<bool> SaveNotificationListAsync(List<Notification> _Notification)
        {
            bool isSuccess = false;
            try
            {
                foreach (var item in _Notification)
                {
                    _context.Notification.Add(item);
                }

                isSuccess = Convert.ToBoolean(await _context.SaveChangesAsync());
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return isSuccess;
        }
        /// <summary>
        /// Update marks the passed entity as modified, so its columns are written from the object
        /// as given. A log copy is then taken from the context's view of the row and saved
        /// separately, and the returned flag reflects only the first save.
        /// </summary>
        public async Task<bool> UpdateNotificationAsync(Notification _Notification)
        {
            _context.Notification.Update(_Notification);
            bool isSuccess = Convert.ToBoolean(await _context.SaveChangesAsync());
            var _mapper = new MapperConfiguration(cfg => { cfg.CreateMap<Notification, NotificationLog>(); }).CreateMapper();
            var _LogData = _context.Notification.Where(p => p.NotificationID == _Notification.NotificationID).FirstOrDefault();
            if (_LogData != null)
            {
                var _notification = _mapper.Map<NotificationLog>(_LogData);
                _notification.NotificationID = _Notification.NotificationID;
                _notification.ModifiedAt = DateTime.Now;
                _notification.CreatedAt = DateTime.Now;
                _context.NotificationLog.Add(_notification);
                await _context.SaveChangesAsync();
            }
            return isSuccess;
        }
        /// <summary>
        /// The role is compared case-insensitively with the Registrant type name, and _Roles must
        /// not be null. A registrant counts only valid notifications they created with the given
        /// Status, while any other role counts every notification with that Status, valid or not.
        /// </summary>
        public async Task<int> CountNotificationAsync(int Status, string _Roles, long registrationID)
        {
            int Cnt = 0;
            if (_Roles.ToLower() == Constants.RegistrationType.Registrant.ToString().ToLower())
            {
                Cnt = await _context.Notification.Where(p => p.IsValid == true && p.Status == Status && p.CreatedBy == registrationID).CountAsync();
            }
            else
            {
                Cnt = await _context.Notification.Where(x => x.Status == Status).CountAsync();
            }
            return Cnt;
        }
        #endregion
        #region --CasesManagement--
        /// <summary>
        /// Follows the same pattern as SaveNotificationListAsync: all cases go into one
        /// SaveChangesAsync with no log rows, and an empty list returns false.
        /// </summary>
        public async Task<bool> SaveCasesManagementListAsync(List<CasesManagement> _CasesManagement)
        {
            bool isSuccess = false;
            try
            {
                foreach (var item in _CasesManagement)
                {
                    _context.CasesManagement.Add(item);
                }

                isSuccess = Convert.ToBoolean(await _context.SaveChangesAsync());
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return isSuccess;
        }
        /// <summary>
        /// Unlike UpdateCasesManagement, this runs without a transaction, and the log row keeps
        /// CreatedBy and ModifiedBy as mapped from the case, with Remark fixed to "Update Case".
        /// </summary>
        public async Task<bool> UpdateCasesManagementAsync(CasesManagement _CasesManagement)
        {
            _context.CasesManagement.Update(_CasesManagement);
            bool isSuccess = Convert.ToBoolean(await _context.SaveChangesAsync());
            var _mapper = new MapperConfiguration(cfg => { cfg.CreateMap<CasesManagement, CasesManagementLog>(); }).CreateMapper();
            var _LogData = _context.CasesManagement.Where(p => p.CaseID == _CasesManagement.CaseID).FirstOrDefault();
            if (_LogData != null)
            {
                var _notification = _mapper.Map<CasesManagementLog>(_LogData);
                _notification.CaseID = _CasesManagement.CaseID;
                _notification.ModifiedAt = DateTime.Now;
                _notification.CreatedAt = DateTime.Now;
                _notification.Remark = "Update Case";
                _context.CasesManagementLog.Add(_notification);
                await _context.SaveChangesAsync();
            }
            return isSuccess;
        }
        /// <summary>
        /// Replaces a case and its related rows inside one transaction. Each of the four JSON
        /// strings must deserialize to a list, such as "[]" for none, because its Count is read
        /// later. The three Linked strings are comma-separated ids: null or empty leaves that link
        /// table untouched, while any other value replaces all of the case's links in that table,
        /// so "12,34" leaves exactly two rows.
        /// </summary>
        public async Task<bool> UpdateCasesManagement(CasesManagement _CasesManagement, string PartyData, string JudgeData, string CounselData, string RespondentData, string LinkedCases, string LinkedNotification, string LinkedNews, long registrationID)
        {
            IDbContextTransaction Transaction = _context.Database.BeginTransaction();
            try
            {
                bool isSuccess = false;
                var party = new List<Party>();
                // All parsing happens before any write, so malformed JSON throws before the case
                // row is touched.
                party = JsonConvert.DeserializeObject<List<Party>>(PartyData);
                var Judge = new List<Judge>();
                Judge = JsonConvert.DeserializeObject<List<Judge>>(JudgeData);
                var Counsel = new List<Counsel>();
                Counsel = JsonConvert.DeserializeObject<List<Counsel>>(CounselData);
                var respondentcounsel = new List<RespondentCounsel>();
                respondentcounsel = JsonConvert.DeserializeObject<List<RespondentCounsel>>(RespondentData);
                _context.CasesManagement.Update(_CasesManagement);
                int result = await _context.SaveChangesAsync();
                // If the first save writes no rows, the method rolls back and returns false
                // without touching child or link rows.
                if (result > 0)
                {
                    var _mapper = new MapperConfiguration(cfg => { cfg.CreateMap<CasesManagement, CasesManagementLog>(); }).CreateMapper();
                    // The log copy is built from the case as stored after the update and is
                    // stamped with registrationID as both creator and modifier.
                    var _LogData = _context.CasesManagement.Where(p => p.CaseID == _CasesManagement.CaseID).FirstOrDefault();
                    if (_LogData != null)
                    {
                        var _notification = _mapper.Map<CasesManagementLog>(_LogData);
                        _notification.CaseID = _CasesManagement.CaseID;
                        _notification.ModifiedAt = DateTime.Now;
                        _notification.CreatedAt = DateTime.Now;
                        _notification.CreatedBy = registrationID;
                        _notification.ModifiedBy = registrationID;
                        _notification.Remark = "Update Case";
                        _context.CasesManagementLog.Add(_notification);
                        await _context.SaveChangesAsync();
                    }
                    if (!String.IsNullOrEmpty(LinkedCases))
                    {
                        List<CaseMapping> caseMappingList = new List<CaseMapping>();
                        // Each piece goes through Convert.ToInt64, so "12,34" gives mappings to 12
                        // and 34. A blank piece, as in "12,,34", or a non-number throws, and the
                        // transaction is then disposed uncommitted.
                        foreach (var item in LinkedCases.Split(","))
                        {
                            CaseMapping _caseMapping = new CaseMapping()
                            {
                                CaseID = _CasesManagement.CaseID,
                                MultiCaseId = Convert.ToInt64(item)
                            };
                            caseMappingList.Add(_caseMapping);
                        }
                        var existingCaseMappings = await _context.CaseMapping.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
                        // Old case links are deleted and saved before the new ones are added,
                        // while the news and notification removals below wait for the save that
                        // follows the party removals.
                        _context.RemoveRange(existingCaseMappings);
                        await _context.SaveChangesAsync();
                        // AddRangeAsync only starts tracking the new rows, and the final save
                        // writes them.
                        await _context.AddRangeAsync(caseMappingList);
                    }
                    if (!String.IsNullOrEmpty(LinkedNews))
                    {
                        List<NewsCaseMapping> newsMappingList = new List<NewsCaseMapping>();
                        foreach (var item in LinkedNews.Split(","))
                        {
                            NewsCaseMapping _newsMapping = new NewsCaseMapping()
                            {
                                CaseID = _CasesManagement.CaseID,
                                MultiNewsId = Convert.ToInt64(item)
                            };
                            newsMappingList.Add(_newsMapping);
                        }
                        var existingNewsMappings = await _context.NewsCaseMapping.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
                        _context.RemoveRange(existingNewsMappings);
                        await _context.AddRangeAsync(newsMappingList);
                    }
                    if (!String.IsNullOrEmpty(LinkedNotification))
                    {
                        List<NotificationCaseMapping> notificationMappingList = new List<NotificationCaseMapping>();
                        foreach (var item in LinkedNotification.Split(","))
                        {
                            NotificationCaseMapping _notificationMapping = new NotificationCaseMapping()
                            {
                                CaseID = _CasesManagement.CaseID,
                                MultiNotificationId = Convert.ToInt64(item)
                            };
                            notificationMappingList.Add(_notificationMapping);
                        }
                        var existingNotificationMappings = await _context.NotificationCaseMapping.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
                        _context.RemoveRange(existingNotificationMappings);
                        await _context.AddRangeAsync(notificationMappingList);
                    }
                    // These four child sets are removed whether or not the incoming lists hold
                    // rows, so an empty JSON list clears that kind of row from the case.
                    var existingParties = _context.Party.Where(p => p.CaseID == _CasesManagement.CaseID).ToList();
                    _context.RemoveRange(existingParties);
                    var existingJudges = _context.Judge.Where(p => p.CaseID == _CasesManagement.CaseID).ToList();
                    _context.RemoveRange(existingJudges);
                    var existingCounsels = _context.Counsel.Where(p => p.CaseID == _CasesManagement.CaseID).ToList();
                    _context.RemoveRange(existingCounsels);
                    var existingRespondentCounsels = _context.RespondentCounsel.Where(p => p.CaseID == _CasesManagement.CaseID).ToList();
                    _context.RemoveRange(existingRespondentCounsels);
                    // Writes all pending removals, including old news and notification links,
                    // before the replacements are added, all within the same transaction.
                    _context.SaveChanges();
                    if (party.Count > 0)
                    {
                        // Each incoming row is stamped with this case's id, whatever CaseID the
                        // JSON carried.
                        party.ForEach(p => p.CaseID = _CasesManagement.CaseID);
                        await _context.AddRangeAsync(party);
                    }
                    if (Judge.Count > 0)
                    {
                        Judge.ForEach(p => p.CaseID = _CasesManagement.CaseID);
                        await _context.AddRangeAsync(Judge);
                    }
                    if (Counsel.Count > 0)
                    {
                        Counsel.ForEach(p => p.CaseID = _CasesManagement.CaseID);
                        await _context.AddRangeAsync(Counsel);
                    }
                    if (respondentcounsel.Count > 0)
                    {
                        respondentcounsel.ForEach(p => p.CaseID = _CasesManagement.CaseID);
                        await _context.AddRangeAsync(respondentcounsel);
                    }
                    // The case row is already written, so the update commits whether or not this
                    // final save has child or link rows to write.
                    result += await _context.SaveChangesAsync();
                    if (Convert.ToBoolean(result))
                    {
                        Transaction.Commit();
                        isSuccess = true;
                    }
                    else
                    {
                        Transaction.Rollback();
                    }
                }
                else
                {
                    Transaction.Rollback();
                }
                return isSuccess;
            }
            finally
            {
                // Disposing a committed transaction changes nothing, while disposing one that was
                // rolled back or left open by an exception keeps none of its saves in the
                // database.
                if (Transaction != null)
                    Transaction.Dispose();
            }
        }
        /// <summary>
        /// Gives null for an unknown id. Child collections are loaded with separate queries
        /// rather than Include.
        /// </summary>
        public async Task<CasesManagement> FindCasesManagementByIDAsync(long id)
        {
            // FindAsync returns the entity if _context already tracks it, and otherwise queries by
            // primary key.
            var _CasesManagement = await _context.CasesManagement.FindAsync(id);
            if (_CasesManagement == null)
                return null;
            // Each list property is overwritten from its own table by CaseID, so the returned case
            // carries exactly the stored child rows.
            _CasesManagement.party = await _context.Party.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
            _CasesManagement.Judge = await _context.Judge.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
            _CasesManagement.Counsel = await _context.Counsel.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
            _CasesManagement.RespondentCounsel = await _context.RespondentCounsel.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
            return _CasesManagement;
        }
        /// <summary>
        /// Here skip is a row offset rather than a page number, so skip 20 with pagesize 10 returns
        /// the 21st to 30th rows in the order the database yields them. There is no IsActive
        /// filter.
        /// </summary>
        public async Task<List<CasesManagement>> GetAllCasesManagementListAsync(int skip, int pagesize)
        {
            return await _context.CasesManagement
                .Skip(skip)
                .Take(pagesize)
                .ToListAsync();
        }
        /// <summary>
        /// Only active cases are returned, each with its Category loaded, but Data.party holds
        /// parties of every case, active or not, and they are not attached to the cases.
        /// </summary>
        public caselawfrontendbind GetAllCaseManagementList()
        {
            caselawfrontendbind Data = new caselawfrontendbind();
            Data.CasesManagement = _context.CasesManagement.Include(p => p.Category).Where(p => p.IsActive == true).ToList();
            Data.party = _context.Party.ToList();
            return Data;
        }
        #endregion
    }
}
