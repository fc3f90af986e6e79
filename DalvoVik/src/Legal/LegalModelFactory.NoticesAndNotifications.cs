/*
 * Data-access methods for legal notices, their section and tag mappings, tags and notifications,
 * all run through the shared EF Core context `_context`. Write methods stage a change on the
 * context and then call SaveChangesAsync, turning the affected-row count into a bool where any
 * non-zero count means success. RemoveExistingMappingTags only stages its changes, so a later save
 * by the caller is needed to persist them. The notice list and count methods apply the same role,
 * status, creator and filter rules, so a page and its total agree, and a filter value of 0 means
 * "no filter".
 */
using JalveZo;
using TalvoNor.DatabaseModels;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using APUtility.Enum;

namespace DalvoVik.Legal
{
    public partial class LegalModelFactory : ILegalModelFactory
    {
        #region User define methods

        /// <summary>
        /// Method to update LegalSectionMapping async
        /// </summary>
        /// <param name="sectionId"></param>
        /// <param name="noticeId"></param>
        /// <returns></returns>
        public async Task<bool> UpdateLegalSectionMappingAsync(long sectionId, long noticeId)
        {
            // Stages one new mapping row linking the notice to the section; nothing is written
            // until the save below.
            _context.LegalSectionMapping.Add(new LegalSectionMapping
            {
                LegalNoticeId = noticeId,
                LegalSectionId = sectionId
            });
            // SaveChangesAsync returns the number of rows written, so 1 becomes true and 0 becomes
            // false.
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }

        /// <summary>
        /// Method to remove LegalSectionMapping async
        /// </summary>
        /// <param name="legalSectionMapping"></param>
        /// <returns></returns>
        public async Task<bool> RemoveLegalSectionMappingAsync(LegalSectionMapping legalSectionMapping)
        {
            // Marks the given mapping for deletion; the result is true only when the save deletes
            // at least one row.
            _context.Remove(legalSectionMapping);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }

        /// <summary>
        /// Method to Save LegalNotice async
        /// </summary>
        /// <param name="legalNotice"></param>
        /// <returns></returns>
        public async Task<bool> SaveLegalNoticeStatusAsync(LegalNotice legalNotice)
        {
            // Stays false only when the save writes no rows; exceptions are rethrown rather than
            // turned into false.
            bool result = false;
            try
            {
                _context.LegalNotice.Add(legalNotice);
                result = Convert.ToBoolean(await _context.SaveChangesAsync());
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        /// <summary>
        /// Method to return takes id and returns legalNotice async
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<LegalNotice> GetLegalNoticeByIDAsync(long? id)
        {
            // Returns null when no notice has the given id.
            return await _context.LegalNotice.FirstOrDefaultAsync(p => p.Id == id);
        }

        /// <summary>
        /// Method to get FieldTypeMapping list async
        /// </summary>
        /// <param name="typeID"></param>
        /// <returns></returns>
        public async Task<List<FieldTypeMapping>> GetFieldTypeMappingListAsync(long typeID)
        {
            // Returns every field mapping for the type, or an empty list when there are none.
            return await _context.FieldTypeMappings.Where(p => p.TypeId == typeID).ToListAsync();
        }

        public async Task<List<long>> GetLegalNoticeTagsMappingsByNoticeIDAsync(long? id)
        {
            // Projects to TagId, so only tag ids of mappings that are both active and valid for
            // this notice are returned.
            return await _context.LegalNoticeTagsMappings.Where(p => p.IsActive == true && p.IsValid == true && p.NoticeId == id).Select(i => i.TagId).ToListAsync();
        }

        public async Task<List<LegalNoticeTagsMapping>> GetLegalNoticeTagsMappingsListAsync()
        {
           // Loads every tag mapping row with no filtering.
           return await _context.LegalNoticeTagsMappings.ToListAsync();
        }

        /// <summary>
        /// Method to Find LegalNotice Async
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<LegalNotice> FindLegalNoticeByIDAsync(long id)
        {
            // FindAsync looks up the primary key, checking entities the context already tracks
            // before querying, and returns null when none is found.
            return await _context.LegalNotice.FindAsync(id);
        }

        /// <summary>
        /// Method to Update Notice Async
        /// </summary>
        /// <param name="legalnotice"></param>
        /// <returns></returns>
        public async Task<bool> UpdateNoticeAsync(LegalNotice legalnotice)
        {
            bool Result = false;
            // The transaction makes the update all-or-nothing: it is committed only when the save
            // changes at least one row.
            using (var Transaction = _context.Database.BeginTransaction())
            {
                try
                {
                    // Update marks the notice and the entities reachable from it as modified, so
                    // all their columns are written.
                    _context.Update(legalnotice);
                    Result = Convert.ToBoolean(await _context.SaveChangesAsync());
                    if (Result)
                        Transaction.Commit();
                    else
                        Transaction.Rollback();
                }
                catch (Exception)
                {
                    // Any exception rolls back and is reported as false instead of being thrown to
                    // the caller.
                    Transaction.Rollback();
                    Result = false;
                }
                // Returning inside the using block disposes the transaction after the commit or
                // rollback above.
                return Result;
            }
        }

        public async Task RemoveExistingMappingTags(List<LegalNoticeTagsMapping> existingMappingTags, List<LegalNoticeTagsMapping> legalTags)
        {
            // Removals and additions are only tracked here; they reach the database when the
            // caller next saves the context.
            _context.RemoveRange(existingMappingTags);
           await _context.AddRangeAsync(legalTags);
        }

        public async Task<bool> AddTags(Tags tag)
        {
            // Stages and saves a single tag; true when at least one row was inserted.
            _context.Add(tag);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }

        /// <summary>
        /// Method to return list of LegalNotice
        /// </summary>
        /// <returns></returns>
        public async Task<List<LegalNotice>> GetValidLegalNoticeListByCreatedBy(long registrationID, int status, string _Roles, int RegistrationType, int LegalCategory, int LegalTypes, int PageNumber, int PageSize)
        {
            // Stays empty if no branch matches any rows; sorting and paging are applied after the
            // branch chosen by role and status.
            List<LegalNotice> LegalNotice = new List<LegalNotice>();
            // Both sides are lower-cased, so the role match ignores case; a null `_Roles` throws
            // here.
            if (_Roles.ToLower() == Constants.RegistrationType.Citizen.ToString().ToLower())
            {
                // Citizens see only notices they created. `(LegalCategory == 0) ? p.CategoryId :
                // LegalCategory` makes 0 match every category: with 0 the test becomes
                // `p.CategoryId == p.CategoryId`, and with 5 it becomes `p.CategoryId == 5`.
                // LegalTypes works the same way.
                LegalNotice = await _context.LegalNotice.Include(p => p.Registration).Include(p => p.LegalType).Where(p => p.IsValid == true && p.Status == status && p.CreatedBy == registrationID && p.CategoryId == ((LegalCategory == 0) ? p.CategoryId : LegalCategory) && p.TypeId == ((LegalTypes == 0) ? p.TypeId : LegalTypes)).ToListAsync();
            }
            else if (_Roles.ToLower() == Constants.RegistrationType.Admin.ToString().ToLower())
            {
                // For admins, a non-zero RegistrationType restricts results to notices whose
                // creator has that registration type; 0 means all creators.
                if (RegistrationType != 0)
                {
                    LegalNotice = await _context.LegalNotice.Include(p => p.Registration).Include(p => p.LegalType).Where(p => p.IsValid == true && p.Status == status && p.Registration.RegistrationType == RegistrationType && p.CategoryId == ((LegalCategory == 0) ? p.CategoryId : LegalCategory) && p.TypeId == ((LegalTypes == 0) ? p.TypeId : LegalTypes)).ToListAsync();

                }
                else
                {
                    // Admin with no registration-type filter: every valid notice with the
                    // requested status and matching category and type.
                    LegalNotice = _context.LegalNotice.Include(p => p.Registration).Include(p => p.LegalType).Where(p => p.IsValid == true && p.Status == status && p.CategoryId == ((LegalCategory == 0) ? p.CategoryId : LegalCategory) && p.TypeId == ((LegalTypes == 0) ? p.TypeId : LegalTypes)).ToList();
                }


            }
            else if (status == 2)
            {
                // Roles that are neither citizen nor admin asking for status 2 are limited to
                // their own notices, like citizens.
                LegalNotice = await _context.LegalNotice.Include(p => p.Registration).Include(p => p.LegalType).Where(p => p.IsValid == true && p.Status == status && p.CreatedBy == registrationID && p.CategoryId == ((LegalCategory == 0) ? p.CategoryId : LegalCategory) && p.TypeId == ((LegalTypes == 0) ? p.TypeId : LegalTypes)).ToListAsync();
            }
            else
            {
                // Any other role and status sees notices from all creators, narrowed by
                // registration type only when it is non-zero.
                if (RegistrationType != 0)
                {
                    LegalNotice = _context.LegalNotice.Include(p => p.Registration).Include(p => p.LegalType).Where(p => p.IsValid == true && p.Status == status && p.Registration.RegistrationType == RegistrationType && p.CategoryId == ((LegalCategory == 0) ? p.CategoryId : LegalCategory) && p.TypeId == ((LegalTypes == 0) ? p.TypeId : LegalTypes)).ToList();
                }
                else
                {
                    LegalNotice = _context.LegalNotice.Include(p => p.Registration).Include(p => p.LegalType).Where(p => p.IsValid == true && p.Status == status && p.CategoryId == ((LegalCategory == 0) ? p.CategoryId : LegalCategory) && p.TypeId == ((LegalTypes == 0) ? p.TypeId : LegalTypes)).ToList();

                }

            }

            // The whole match set is loaded before sorting newest first and paging in memory. For
            // example, PageNumber 3 and PageSize 10 skip 20 and take 10, giving items 21 to 30. A
            // PageNumber of 0 or less gives a skip count of 0 or less, which skips nothing.
            return LegalNotice.OrderByDescending(x => x.CreatedAt).Skip((PageNumber - 1) * PageSize).Take(PageSize).ToList();
        }

        /// <summary>
        /// Mirrors the branches and predicates of GetValidLegalNoticeListByCreatedBy, so the count
        /// matches the total of the list before paging.
        /// </summary>
        public async Task<int> GetValidLegalNoticeCount(long registrationID, int status, string _Roles, int RegistrationType, int LegalCategory, int LegalTypes)
        {
            int legalNotice = 0;
            if (_Roles.ToLower() == Constants.RegistrationType.Citizen.ToString().ToLower())
            {
                // CountAsync with the predicate counts in the database; the Include calls do not
                // change the count.
                legalNotice = Convert.ToInt32(await _context.LegalNotice.Include(p => p.Registration).Include(p => p.LegalType).CountAsync(p => p.IsValid == true && p.Status == status && p.CreatedBy == registrationID && p.CategoryId == ((LegalCategory == 0) ? p.CategoryId : LegalCategory) && p.TypeId == ((LegalTypes == 0) ? p.TypeId : LegalTypes)));

            }
            else if (_Roles.ToLower() == Constants.RegistrationType.Admin.ToString().ToLower())
            {
                if (RegistrationType != 0)
                {
                    // Same admin registration-type rule as the list method, so totals stay in step
                    // with the paged results.
                    legalNotice = Convert.ToInt32(await _context.LegalNotice.Include(p => p.Registration).Include(p => p.LegalType).CountAsync(p => p.IsValid == true && p.Status == status && p.Registration.RegistrationType == RegistrationType && p.CategoryId == ((LegalCategory == 0) ? p.CategoryId : LegalCategory) && p.TypeId == ((LegalTypes == 0) ? p.TypeId : LegalTypes)));

                }
                else
                {
                    legalNotice = Convert.ToInt32(await _context.LegalNotice.Include(p => p.Registration).Include(p => p.LegalType).CountAsync(p => p.IsValid == true && p.Status == status && p.CategoryId == ((LegalCategory == 0) ? p.CategoryId : LegalCategory) && p.TypeId == ((LegalTypes == 0) ? p.TypeId : LegalTypes)));

                }


            }
            else if (status == 2)
            {
                // Same status-2 rule as the list method: the caller's own notices only.
                legalNotice = Convert.ToInt32(await _context.LegalNotice.Include(p => p.Registration).Include(p => p.LegalType).CountAsync(p => p.IsValid == true && p.Status == status && p.CreatedBy == registrationID && p.CategoryId == ((LegalCategory == 0) ? p.CategoryId : LegalCategory) && p.TypeId == ((LegalTypes == 0) ? p.TypeId : LegalTypes)));
            }
            else
            {
                if (RegistrationType != 0)
                {
                    legalNotice = Convert.ToInt32(await _context.LegalNotice.Include(p => p.Registration).Include(p => p.LegalType).CountAsync(p => p.IsValid == true && p.Status == status && p.Registration.RegistrationType == RegistrationType && p.CategoryId == ((LegalCategory == 0) ? p.CategoryId : LegalCategory) && p.TypeId == ((LegalTypes == 0) ? p.TypeId : LegalTypes)));
                }
                else
                {
                    legalNotice = Convert.ToInt32(await _context.LegalNotice.Include(p => p.Registration).Include(p => p.LegalType).CountAsync(p => p.IsValid == true && p.Status == status && p.CategoryId == ((LegalCategory == 0) ? p.CategoryId : LegalCategory) && p.TypeId == ((LegalTypes == 0) ? p.TypeId : LegalTypes)));

                }

            }

            // Returns 0 when nothing matches.
            return legalNotice;
        }
        /// <summary>
        /// Method to Find Notification Async
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<Notification> FindNotificationByIDAsync(long id)
        {
            // Primary-key lookup that returns null when no notification has this id.
            return await _context.Notification.FindAsync(id);
        }

        /// <summary>
        /// Method to Find Notification Async with registration
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public async Task<Notification> GetNotificationWithRegistartion(long Id)
        {
            // Loads the notification's Registration along with it and matches on NotificationID;
            // returns null when none matches.
            return await _context.Notification.Include(p => p.Registration).FirstOrDefaultAsync(p => p.NotificationID == Id);
        }

        /// <summary>
        /// Method to delete Notification async
        /// </summary>
        /// <param name="_Notification"></param>
        /// <returns></returns>
        public async Task<bool> DeleteNotificationAsync(Notification _Notification)
        {
            // Deletes the given notification; true when at least one row is removed.
            _context.Notification.Remove(_Notification);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }

        /// <summary>
        /// Method to get Notification list
        /// </summary>
        /// <returns></returns>
        public async Task<NotificationDetailsFactory> GetAllNotificationAsync(int blogStatus, string _Roles, long registrationID)
        {
            List<Notification> blogList = new List<Notification>();
            if (_Roles.ToLower() == Constants.RegistrationType.Citizen.ToString().ToLower())
            {
                // Citizens get only valid notifications they created with the requested status.
                blogList = await _context.Notification.Where(p => p.IsValid == true && p.Status == blogStatus && p.CreatedBy == registrationID).ToListAsync();
            }
            else
            {
                // Every other role gets all notifications with the requested status; IsValid is
                // not checked here, so invalid rows are included.
                blogList = await _context.Notification.Where(x => x.Status == blogStatus).ToListAsync();
            }

            // Wraps the list in NotificationDetailsFactory; the list is empty, not null, when
            // nothing matches.
            return new NotificationDetailsFactory {  NotificationList = blogList };
        }
        #endregion
    }
}
