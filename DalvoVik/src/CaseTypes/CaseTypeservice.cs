/*
 * Provides create, read, update, soft-delete, listing and paged search over the CaseTypes table
 * through an injected Entity Framework Core context, and reports outcomes as JSON strings. Most
 * methods fill the ResponseMessage object with a success flag, a message made by replacing "@Type"
 * in a Messages template, and sometimes the entity as JSON, then serialize that object.
 * GetCaseTypesData instead returns a serialized page together with a total count. Rows are never
 * removed: deletion clears IsValid. The listing, paged search and duplicate-name checks only
 * consider rows with IsValid true, while the by-id lookups and existence checks ignore it.
 */
using JalveZo;
using TalvoNor.DatabaseModels;
using TalvoNor.ResponseModel;
using APUtility.StaticMessages;
using APUtility.Extensions;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DalvoVik.CaseTypes
{
    using CaseTypes = TalvoNor.DatabaseModels.CaseTypes;

    public class CaseTypeservice : ICaseTypes
    {
        private readonly DatabaseContext _context;
        /// <summary>
        /// Every method of this service writes to this one instance, so a call only overwrites the
        /// properties it sets. For example, a failed lookup that follows a successful one still
        /// carries the earlier Data and SuccessMessage in its JSON.
        /// </summary>
        private readonly ResponseModel ResponseMessage = new ResponseModel();
        public CaseTypeservice(DatabaseContext DatabaseContext)
        {
            _context = DatabaseContext;
        }
        public async Task<string> AddCaseTypes(CaseTypes CaseTypes, long LoginUserId)
        {
            // Only valid rows count as duplicates, so a name held by a soft-deleted row can be
            // added again; the comparison is exact equality on CaseTypeName as evaluated by the
            // database.
            if (await _context.CaseTypes.AnyAsync(p => p.CaseTypeName == CaseTypes.CaseTypeName && p.IsValid == true))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace
                    ("@Type", " Name");
            }
            else
            {
                try
                {
                    _context.Add(CaseTypes);
                    // SaveChangesAsync returns the number of entries written; Convert.ToBoolean
                    // turns 0 into false and any other count into true, which selects the success
                    // or failure message.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        // Serializes the entity object as it stands after the save.
                        ResponseMessage.Data = JsonConvert.SerializeObject(CaseTypes);
                        ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "CaseType");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "CaseType");
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the add or the save reach the caller, and no response JSON
                    // is produced for that call.
                    throw (ex);
                }
            }
            // Returning result
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        public string DeleteCaseTypes(long LoginUserID, int CaseTypesId)
        {

            // The existence check does not filter on IsValid, so an already deleted type passes
            // it, is updated again and is reported as deleted if the save writes a row.
            if (_context.CaseTypes.Any(p => p.CaseTypeId == CaseTypesId) == false)
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "CaseType");
            }
            else
            {
                CaseTypes CaseTypes = _context.CaseTypes.Find(CaseTypesId);
                // This branch is reached only when Find returns nothing after Any has reported
                // that the id exists.
                if (CaseTypes != null)
                {
                    // Soft delete: the row stays in the table, and the list and paged search stop
                    // returning it because they filter on IsValid.
                    CaseTypes.IsValid = false;
                    _context.Update(CaseTypes);
                    if (Convert.ToBoolean(_context.SaveChanges()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace
                            ("@Type", "CaseType");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace
                            ("@Type", "CaseType");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace
                        ("@Type", "CaseType");
                }
            }
            // Returning result
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Reads one row by id without change tracking and regardless of IsValid, so soft-deleted
        /// types are still returned; an unknown id gives IsSuccess false with the not-found
        /// message.
        /// </summary>
        public async Task<string> GetCaseTypesById(int CaseTypesId)
        {
            var CaseTypes = await _context.CaseTypes.AsNoTracking()
                .Where(p => p.CaseTypeId == CaseTypesId)
                       .FirstOrDefaultAsync();
            if (CaseTypes != null)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(CaseTypes);
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "CaseType");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        public string ListOfCaseTypes()
        {
            try
            {
                // Runs two queries, an existence check and then the fetch of every valid row; when
                // none are valid the response is a failure with the not-found message rather than
                // an empty list.
                if (_context.CaseTypes.Any(p => p.IsValid == true))
                {
                    var lstCaseTypes = _context.CaseTypes.Where(p => p.IsValid == true).ToList();
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(lstCaseTypes);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace
                        ("@Type", "CaseType");
                }
                // Returning result
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task<string> UpdateCaseTypes(CaseTypes CaseTypes, long LoginUserId)
        {
            // The check excludes the row's own id, so saving a type under its current name passes;
            // only valid rows count as a conflict.
            if (_context.CaseTypes.Any(p => p.CaseTypeName == CaseTypes.CaseTypeName &&
            p.CaseTypeId != CaseTypes.CaseTypeId && p.IsValid == true))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace
                    ("@Type", "CaseTypes Name");
            }
            else
            {
                // Existence is checked by id alone, so a soft-deleted type can still be updated,
                // and its IsValid takes whatever value the passed object holds.
                if (await _context.CaseTypes.AnyAsync(p => p.CaseTypeId == CaseTypes.CaseTypeId))
                {
                    // Setting the state to Detached and then calling Update attaches the passed
                    // object as modified, so every property is written from the caller's values,
                    // not only the ones that changed.
                    _context.Entry(CaseTypes).State = EntityState.Detached;
                    _context.Update(CaseTypes);
                    if (Convert.ToBoolean(_context.SaveChanges()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace
                            ("@Type", "CaseType");
                        // Reads the row back by id so that Data holds the record after the update.
                        ResponseMessage.Data = JsonConvert.SerializeObject(_context.CaseTypes
                            .Where(p => p.CaseTypeId == CaseTypes.CaseTypeId).FirstOrDefault());
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace(
                            "@Type", "CaseType");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace(
                        "@Type", "CaseTypes");
                }
            }
            // Returning result
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// GetCaseTypesData using Pagination and Sorting
        /// </summary>
        /// <param name="SearchText">Text which is entered by user for Searching</param>
        /// <param name="PageNumber">The Page number from which data will be retrive</param>
        /// <param name="PageSize">Number of record size per page</param>
        /// <param name="OrderBy">Column on which data will be sorted</param>
        /// <param name="OrderDir">asc or desc for Sort by order</param>
        /// <returns>returns Json string of CaseTypes,TotalCount</returns>
        public async Task<Tuple<string, int>> GetCaseTypesData(string SearchText,
            int PageNumber, int PageSize, string OrderBy, string OrderDir)
        {
            try
            {
                // An empty or whitespace OrderBy falls back to sorting by CaseTypeName.
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = "CaseTypeName";
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    // Whitespace-only search text becomes empty, and Contains with an empty string
                    // matches every name.
                    SearchText = string.Empty;
                }
                int TotalCount = 0;
                List<CaseTypes> lstCaseTypes = new List<CaseTypes>();

                // After the normalisation above SearchText is never whitespace-only, so this is
                // true unless the caller sent the literal text "null". In that case the filter
                // compares each name with itself and every valid row matches.
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) ||
                SearchText != "null";
                // The count uses the same filter as the page query but no paging, so it gives the
                // total number of matching valid rows for the pager.
                TotalCount = await _context.CaseTypes.Where(p => p.CaseTypeName.ToLower().
            Contains(hasSearchText ? SearchText.ToLower() : p.CaseTypeName.ToLower())
            && p.IsValid == true).CountAsync();
                // PageNumber is 1-based: PageNumber 3 with PageSize 10 skips (3 - 1) * 10 = 20
                // rows and takes the next 10. The string-based OrderBy receives the column name
                // and direction and is applied before paging.
                lstCaseTypes = await _context.CaseTypes
                    .Where(p => p.IsValid == true && p.CaseTypeName.ToLower().Contains
                    (hasSearchText ? SearchText.ToLower() : p.CaseTypeName.ToLower()))
                    .AsQueryable<CaseTypes>()
                    .OrderBy(OrderBy, OrderDir)
                    .Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync();
                // Item1 holds the page serialized with SerializeObjectWithLoopHandling, and Item2
                // holds the filtered count before paging.
                return new Tuple<string, int>(lstCaseTypes.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Performs the same lookup as GetCaseTypesById but leaves change tracking on, and its
        /// not-found message names "Client CaseTypes".
        /// </summary>
        public async Task<string> GetDataById(int CaseTypesId)
        {
            try
            {
                var CaseTypes = await _context.CaseTypes.Where(
                    p => p.CaseTypeId == CaseTypesId)
                    .FirstOrDefaultAsync();
                if (CaseTypes != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(CaseTypes);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace(
                        "@Type", "Client CaseTypes");
                }
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }


    }
}
