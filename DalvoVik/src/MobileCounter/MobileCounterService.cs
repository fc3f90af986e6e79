/*
 * Wraps reads and writes of mobile counter rows in JSON status envelopes: each method loads
 * through the injected DatabaseContext, fills the shared ResponseModel with a success flag and
 * either data or a message built from the Messages templates, and returns that model serialized as
 * a string. Update and GetDataById look a row up by its key, while List returns only rows flagged
 * valid.
 */
using JalveZo;
using TalvoNor.DatabaseModels;
using TalvoNor.ResponseModel;
using APUtility.Extensions;
using APUtility.StaticMessages;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace DalvoVik.MobileCounter
{
    public class MobileCounterService : IMobileCounter
    {
        private readonly DatabaseContext _context;
        /// <summary>
        /// One ResponseModel instance serves every call on this service, so a field set by an
        /// earlier call, such as Data or ErrorMessage, stays in the returned JSON unless the
        /// current call overwrites it.
        /// </summary>
        private readonly ResponseModel ResponseMessage = new ResponseModel();
        public MobileCounterService(DatabaseContext DatabaseContext)
        {
            _context = DatabaseContext;
        }

        public async Task<string> Update(long Id, string Name, int Value)
        {
            TalvoNor.DatabaseModels.MobileCounter mobileCounter = await _context.MobileCounters.FindAsync(Id);
            if (mobileCounter == null)
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Mobile Counter");
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            mobileCounter.Name = Name;
            mobileCounter.Value = Value;

            _context.Update(mobileCounter);
            // SaveChangesAsync returns the count of written entries, and Convert.ToBoolean turns
            // any nonzero count into true, so one changed row reports success and zero reports not
            // updated.
            if (Convert.ToBoolean(await _context.SaveChangesAsync()))
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "Mobile Counter");
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "Mobile Counter");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        public async Task<string> GetDataById(long ID)
        {
            // The lookup ignores IsValid, so a row that List hides can still be fetched here by
            // its key.
            TalvoNor.DatabaseModels.MobileCounter mobileCounter = await _context.MobileCounters.FindAsync(ID);
            if (mobileCounter != null)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(mobileCounter);
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Mobile Counter");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        public async Task<string> List()
        {
            try
            {
                // The count runs as its own query before the list is loaded; when it finds nothing
                // the envelope carries the no-data message instead of an empty array.
                if (_context.MobileCounters.Count(p => p.IsValid == true) > 0)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = (await _context.MobileCounters.Where(p => p.IsValid == true).AsNoTracking().ToListAsync()).SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "Mobile Counter");
                }
            }
            catch (Exception)
            {
                throw;
            }

            return ResponseMessage.SerializeObjectWithLoopHandling();
        }
    }
}
