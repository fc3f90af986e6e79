/*
 * Keeps referral bonus settings rows in the ReferralBonuse set of an injected DatabaseContext,
 * each holding a referral type, a bonus type and sender and receiver fixed amounts stored as
 * strings. Each method fills one shared ResponseModel with a success flag plus data or a message
 * and returns it as JSON. Save allows only one valid row per referral type, and deletion only
 * clears IsValid, so reads that filter on IsValid stop seeing the row.
 */
using System;
using System.Threading.Tasks;
using TalvoNor.DatabaseModels;
using TalvoNor.ResponseModel;
using APUtility.Extensions;
using APUtility.StaticMessages;
using JalveZo;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Linq;

namespace DalvoVik.ReferralBonuse
{
	public class ReferralBonuseService : IReferralBonuse
	{
		private readonly DatabaseContext _context;
		/// <summary>
		/// Shared across the methods of this instance, so values set by one call stay unless a
		/// later call overwrites them.
		/// </summary>
		readonly ResponseModel ResponseMessage = new ResponseModel();

		public ReferralBonuseService(DatabaseContext DatabaseContext)
		{
			_context = DatabaseContext;
		}
		public async Task<string> Save(int ReferralType, int BonusType, string SenderFixed, string ReciverFixed)
		{
			// Uniqueness is checked against valid rows only, so a referral type freed by
			// DeleteFixedRefer can be saved again.
			if (_context.ReferralBonuse.Any(p => p.ReferralType == ReferralType && p.IsValid == true))
			{
				ResponseMessage.IsSuccess = false;
				ResponseMessage.ErrorMessage = Messages.CustomMessage.Replace("@Type", "Referral Type Already Exists please select another");
				return JsonConvert.SerializeObject(ResponseMessage);
			}

			// Fully qualified because inside the DalvoVik.ReferralBonuse namespace the bare name
			// ReferralBonuse resolves to that namespace.
			TalvoNor.DatabaseModels.ReferralBonuse _refer = new TalvoNor.DatabaseModels.ReferralBonuse();

			_refer.ReferralType = ReferralType;
			_refer.BonusType = BonusType;
			_refer.SenderFixedAmount = SenderFixed;
			_refer.ReciverFixedAmount = ReciverFixed;

			_context.Add(_refer);

			// SaveChangesAsync returns the count of rows written, so any non-zero count is
			// success.
			if (Convert.ToBoolean(await _context.SaveChangesAsync()))
			{
				ResponseMessage.IsSuccess = true;
				ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "Refer");
			}
			else
			{
				ResponseMessage.IsSuccess = false;
				ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "Refer");
			}

			return JsonConvert.SerializeObject(ResponseMessage);
		}
		public async Task<string> Update(int Id, int ReferralType, int BonusType, string SenderFixed, string ReciverFixed)
		{
			// FindAsync looks up by key with no IsValid check, so a soft-deleted row can still be
			// edited, and Save's referral type uniqueness rule is not checked here.
			var settings = await _context.ReferralBonuse.FindAsync(Id);

			if (settings == null)
			{
				ResponseMessage.IsSuccess = false;
				ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Refer");
				return JsonConvert.SerializeObject(ResponseMessage);
			}

			settings.ReferralType = ReferralType;
			settings.BonusType = BonusType;
			settings.SenderFixedAmount = SenderFixed;
			settings.ReciverFixedAmount = ReciverFixed;

			_context.Update(settings);

			if (Convert.ToBoolean(await _context.SaveChangesAsync()))
			{
				ResponseMessage.IsSuccess = true;
				ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "Refer");
			}
			else
			{
				ResponseMessage.IsSuccess = false;
				ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "Refer");
			}
			return JsonConvert.SerializeObject(ResponseMessage);
		}

		public async Task<string> GetDataById(int ID)
		{
			// Unlike Update, this read ignores rows whose IsValid is false.
			var settings = await _context.ReferralBonuse.Where(p => p.Id == ID && p.IsValid == true).FirstOrDefaultAsync();

			if (settings != null)
			{
				ResponseMessage.IsSuccess = true;
				ResponseMessage.Data = JsonConvert.SerializeObject(settings);
			}
			else
			{
				ResponseMessage.IsSuccess = false;
				ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Refer");

			}

			return JsonConvert.SerializeObject(ResponseMessage);
		}

		public async Task<string> ReferData()
		{
			// Takes the first valid row with no ordering applied, so when several are valid, which
			// one comes back is left to the database.
			var settings = await _context.ReferralBonuse.Where(p => p.IsValid == true).FirstOrDefaultAsync();

			if (settings != null)
			{
				ResponseMessage.IsSuccess = true;
				ResponseMessage.Data = JsonConvert.SerializeObject(settings);
			}
			else
			{
				ResponseMessage.IsSuccess = false;
				ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Refer");

			}

			return JsonConvert.SerializeObject(ResponseMessage);
		}

		public async Task<string> List()
		{
			try
			{
				// When no valid row exists, the response reports no data rather than an empty
				// list.
				if (_context.ReferralBonuse.Count(p => p.IsValid == true) > 0)
				{
					ResponseMessage.IsSuccess = true;
					ResponseMessage.Data = (await _context.ReferralBonuse.Where(p => p.IsValid == true).AsNoTracking().ToListAsync()).SerializeObjectWithLoopHandling();
				}
				else
				{
					ResponseMessage.IsSuccess = false;
					ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "Refer");
				}
			}
			catch (Exception)
			{
				throw;
			}
			return ResponseMessage.SerializeObjectWithLoopHandling();
		}

		public async Task<string> DeleteFixedRefer(int Id)
		{
			try
			{
				// Existence is checked first and the row is then loaded by key; both paths that
				// find nothing give the same not-found message.
				if (!_context.ReferralBonuse.Any(p => p.Id == Id))
				{
					ResponseMessage.IsSuccess = false;
					ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Notice");
				}
				else
				{
					var referralBonuse = await _context.ReferralBonuse.FindAsync(Id);
					if (referralBonuse != null)
					{
						// Soft delete: the row stays, and Save, GetDataById, ReferData and List
						// stop seeing it.
						referralBonuse.IsValid = false;
						_context.Update(referralBonuse);
						if (Convert.ToBoolean(_context.SaveChanges()))
						{
							ResponseMessage.IsSuccess = true;
							ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "Notice");
						}
						else
						{
							ResponseMessage.IsSuccess = false;
							ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "Notice");
						}
					}
					else
					{
						ResponseMessage.IsSuccess = false;
						ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Notice");
					}
				}
				return JsonConvert.SerializeObject(ResponseMessage);
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
