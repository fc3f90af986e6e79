/*
 * Manages state and city records in an Entity Framework Core context and reports each outcome as
 * JSON. Every method except the two paged queries fills the one shared ResponseModel field and
 * returns it serialized, with any record payload placed in Data as its own JSON string. Rows are
 * never removed: delete sets IsValid to false. The list, duplicate-name and paged queries look
 * only at rows where IsValid is true, while the by-id lookups return any row. The paged queries
 * instead return a tuple of the serialized page and the total match count.
 */
using JalveZo;
using TalvoNor.DatabaseModels;
using TalvoNor.ResponseModel;
using StaticMessages = APUtility.StaticMessages;
using APUtility.Extensions;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DalvoVik.State
{
    /// <summary>
    /// Holds one context per instance, so every call on an instance shares that context's change
    /// tracker and the response object below.
    /// </summary>
    public class StateService : IState
    {
        private readonly DatabaseContext _context;
        /// <summary>
        /// Created once per instance and never cleared, and each call overwrites only the fields
        /// its own path sets. An ErrorMessage from a failed call therefore stays in the JSON of a
        /// later successful call on the same instance, and Data from an earlier success stays after
        /// a later failure.
        /// </summary>
        private readonly ResponseModel ResponseMessage = new ResponseModel();

        public StateService(DatabaseContext DatabaseContext)
        {
            _context = DatabaseContext;
        }

        /// <summary>
        /// Rejects the insert when a valid state already has the same name; a name held only by
        /// soft-deleted rows does not block it.
        /// </summary>
        public async Task<string> AddState(States State, long LoginUserId)
        {
            if (await _context.States.AnyAsync(p => p.StateName == State.StateName && p.IsValid == true))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = StaticMessages.Messages.AlreadyExists.Replace("@Type", " Name");
            }
            else
            {
                try
                {
                    _context.Add(State);
                    // SaveChangesAsync returns the number of affected rows, so Convert.ToBoolean
                    // turns any nonzero count into success and zero into the DataNotAdded branch.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        // Serialized after the save, so any key the database generated on insert
                        // is already set on the entity.
                        ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(State);
                        ResponseMessage.SuccessMessage = StaticMessages.Messages.DataAdded.Replace("@Type", "State");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotAdded.Replace("@Type", "State");
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Soft delete: the row stays and only IsValid turns false. The existence check ignores
        /// IsValid, so an already-deleted state is found again. Update marks every property
        /// modified, so the save still affects one row and the call reports success.
        /// </summary>
        public string DeleteState(long LoginUserID, int StateId)
        {
            if (!_context.States.Any(p => p.StateId == StateId))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "State");
            }
            else
            {
                // Find checks the entities the context already tracks before querying by key.
                var data = _context.States.Find(StateId);
                if (data != null)
                {
                    data.IsValid = false;
                    _context.Update(data);
                    if (Convert.ToBoolean(_context.SaveChanges()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = StaticMessages.Messages.DataDeleted.Replace("@Type", "State");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotDeleted.Replace("@Type", "State");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "State");
                }
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Reads without tracking and does not filter on IsValid, so soft-deleted states are
        /// returned too.
        /// </summary>
        public async Task<string> GetStateById(int StateId)
        {
            var data = await _context.States.Where(p => p.StateId == StateId).AsNoTracking().FirstOrDefaultAsync();
            if (data != null)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(data);
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "State");
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Two round trips: Any chooses between success and DataNotFound, then the same filter
        /// loads the rows. With no valid state the result is IsSuccess false, not an empty list.
        /// </summary>
        public string ListOfState()
        {
            try
            {
                if (_context.States.Any(p => p.IsValid == true))
                {
                    var resultdata = _context.States.Where(p => p.IsValid == true).ToList();
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(resultdata);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "State");
                }
                return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The name must be unique among valid states other than the one being edited. For example,
        /// saving id 5 with the name it already has passes, because its own row is excluded. The
        /// existence check ignores IsValid, so a soft-deleted state can still be updated.
        /// </summary>
        public async Task<string> UpdateState(States State, long LoginUserId)
        {
            if (_context.States.Any(p => p.StateName == State.StateName && p.StateId != State.StateId && p.IsValid == true))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = StaticMessages.Messages.AlreadyExists.Replace("@Type", "State Name");
            }
            else if (await _context.States.AnyAsync(p => p.StateId == State.StateId))
            {
                // Setting this instance's entry to Detached lets Update attach it fresh as
                // Modified. Every column is then written from the incoming object, IsValid
                // included.
                _context.Entry(State).State = EntityState.Detached;
                _context.Update(State);
                if (Convert.ToBoolean(_context.SaveChanges()))
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.SuccessMessage = StaticMessages.Messages.DataUpdated.Replace("@Type", "State");
                    // Re-queried by id after the save; the context now tracks the updated
                    // instance, so the payload reflects the values just written.
                    ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(_context.States.Where(p => p.StateId == State.StateId).FirstOrDefault());
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotUpdated.Replace("@Type", "State");
                }
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "State");
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Returns the serialized page and TotalCount, the number of all matching valid states
        /// before paging. A caller can derive the page count from it: 23 matches with PageSize 10
        /// give 3 pages.
        /// </summary>
        public async Task<Tuple<string, int>> GetStateData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "asc")
        {
            try
            {
                // Blank OrderBy falls back to sorting by StateName; OrderDir defaults to "asc".
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = "StateName";
                }

                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }

                int TotalCount = 0;
                var data = new List<States>();
                // True unless SearchText is the literal text "null". When true, the lowercased
                // name must contain the lowercased text, and the empty string set above matches
                // every name. When false, each name is compared with itself, which also matches
                // every row. So "ab" keeps "Alabama", while blank text or "null" keeps all valid
                // states.
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // Uses the same filter as the page query below but without Skip and Take, so the
                // count covers every page.
                TotalCount = await _context.States.Where(p => p.StateName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.StateName.ToLower()) && p.IsValid == true).CountAsync();
                // Sorted by OrderBy and OrderDir. Skip is (PageNumber - 1) * PageSize, so page 3
                // of size 10 skips 20 rows and takes rows 21 to 30; PageNumber must be 1 or more.
                data = await _context.States.Where(p => p.IsValid == true && p.StateName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.StateName.ToLower())).AsQueryable().OrderBy(OrderBy, OrderDir).Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync();
                return new Tuple<string, int>((data.SerializeObjectWithLoopHandling()), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same lookup as GetStateById but with tracking on, so the entity stays in the context's
        /// change tracker; like that method it does not filter on IsValid, and its not-found
        /// message names the type as Client State.
        /// </summary>
        public async Task<string> GetDataById(int StateId)
        {
            try
            {
                var data = await _context.States.Where(p => p.StateId == StateId).FirstOrDefaultAsync();
                if (data != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(data);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "Client State");
                }
                return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region "City"
        /// <summary>
        /// City names must be unique among all valid cities whatever their StateId, so the same
        /// name under two different states is rejected.
        /// </summary>
        public async Task<string> AddCity(City City, long LoginUserId)
        {
            if (await _context.City.AnyAsync(p => p.CityName == City.CityName && p.IsValid == true))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = StaticMessages.Messages.AlreadyExists.Replace("@Type", " City");
            }
            else
            {
                try
                {
                    _context.Add(City);
                    // As in AddState, any nonzero affected-row count counts as success.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(City);
                        ResponseMessage.SuccessMessage = StaticMessages.Messages.DataAdded.Replace("@Type", "City");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotAdded.Replace("@Type", "City");
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Soft delete mirroring DeleteState: IsValid becomes false, the row stays, and an
        /// already-deleted city still reports success.
        /// </summary>
        public string DeleteCity(long LoginUserID, int CityId)
        {
            if (!_context.City.Any(p => p.CityId == CityId))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "City");
            }
            else
            {
                // Find checks tracked entities before querying by key.
                var data = _context.City.Find(CityId);
                if (data != null)
                {
                    data.IsValid = false;
                    _context.Update(data);
                    if (Convert.ToBoolean(_context.SaveChanges()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = StaticMessages.Messages.DataDeleted.Replace("@Type", "City");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotDeleted.Replace("@Type", "City");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "City");
                }
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Untracked lookup by id that also returns soft-deleted cities.
        /// </summary>
        public async Task<string> GetCityById(int CityId)
        {
            var data = await _context.City.Where(p => p.CityId == CityId).AsNoTracking().FirstOrDefaultAsync();
            if (data != null)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(data);
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "city");
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Returns every valid city; with none at all the result is IsSuccess false with
        /// DataNotFound.
        /// </summary>
        public string ListOfCity()
        {
            try
            {
                if (_context.City.Any(p => p.IsValid == true))
                {
                    var resultdata = _context.City.Where(p => p.IsValid == true).ToList();
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(resultdata);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "City");
                }
                return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// The Any guard checks for any valid city at all, not one in this state. A state with no
        /// matching cities therefore still returns IsSuccess true with an empty list. Besides
        /// matching the state, each city must have IsHighCourtAvailable set to true.
        /// </summary>
        public string ListOfCityByStateId(int StateId)
        {
            try
            {
                if (_context.City.Any(p => p.IsValid == true))
                {
                    var resultdata = _context.City.Where(p => p.IsValid == true && p.StateId == StateId && p.IsHighCourtAvailable==true).ToList();
                    // StateId 0 means all valid cities, and then the high-court filter does not
                    // apply. The filtered query above has already run, and its result is replaced.
                    if (StateId == 0)
                    {
                        resultdata = _context.City.Where(p => p.IsValid == true).ToList();

                    }
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(resultdata);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "City");
                }
                return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same as ListOfCityByStateId without the high-court filter; StateId 0 again returns every
        /// valid city, and an unknown StateId gives success with an empty list.
        /// </summary>
        public string ListOfCityByState(int StateId)
        {
            try
            {
                if (_context.City.Any(p => p.IsValid == true))
                {
                    var resultdata = _context.City.Where(p => p.IsValid == true &&  p.StateId == StateId).ToList();
                    if (StateId == 0)
                    {
                        resultdata = _context.City.Where(p => p.IsValid == true).ToList();

                    }
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(resultdata);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "City");
                }
                return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Follows UpdateState: the name must be unique among other valid cities in any state, and
        /// a soft-deleted city can still be updated. The incoming object is detached, then attached
        /// as Modified, so it overwrites all columns.
        /// </summary>
        public async Task<string> UpdateCity(City city, long LoginUserId)
        {
            if (_context.City.Any(p => p.CityName == city.CityName && p.CityId != city.CityId && p.IsValid == true))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = StaticMessages.Messages.AlreadyExists.Replace("@Type", "City Name");
            }
            else if (await _context.City.AnyAsync(p => p.CityId == city.CityId))
            {
                // Detaching first lets Update attach this instance as Modified.
                _context.Entry(city).State = EntityState.Detached;
                _context.Update(city);
                if (Convert.ToBoolean(_context.SaveChanges()))
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.SuccessMessage = StaticMessages.Messages.DataUpdated.Replace("@Type", "City");
                    // Payload is the city re-read by id after the save.
                    ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(_context.City.Where(p => p.CityId == city.CityId).FirstOrDefault());
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotUpdated.Replace("@Type", "City");
                }
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = StaticMessages.Messages.DataNotFound.Replace("@Type", "City");
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Paged city search with the same rules as GetStateData. Only blank text or the literal
        /// "null" disables the name filter. Matching is case-insensitive because both sides are
        /// lowercased. TotalCount counts all matches before paging.
        /// </summary>
        public async Task<Tuple<string, int>> GetCityData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "asc")
        {
            try
            {
                // Blank OrderBy falls back to sorting by CityName.
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = "CityName";
                }

                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }

                int TotalCount = 0;
                var data = new List<City>();
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                TotalCount = await _context.City.Where(p => p.CityName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.CityName.ToLower()) && p.IsValid == true).CountAsync();
                // Sorted by OrderBy and OrderDir; Skip works as in GetStateData, so PageNumber
                // starts at 1.
                data = await _context.City.Where(p => p.IsValid == true && p.CityName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.CityName.ToLower())).AsQueryable().OrderBy(OrderBy, OrderDir).Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync();
                return new Tuple<string, int>((data.SerializeObjectWithLoopHandling()), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

    }
}
