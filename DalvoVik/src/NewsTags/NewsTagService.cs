/*
 * Manages news-feed tags and the tags each registration follows, reading and writing the
 * NewsFeedsTag and UserInterests sets through one injected DatabaseContext. Every method except
 * the paged search fills a shared ResponseModel with a success flag plus data or a message, and
 * returns it serialized to JSON with Data itself holding a nested JSON string. Deleting a tag only
 * clears IsValid, and the listing, search and duplicate checks look only at valid rows. Interests
 * are toggled per registration and tag, and the per-user listing marks which valid tags are
 * already chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JalveZo;
using TalvoNor.DatabaseModels;
using TalvoNor.ResponseModel;
using TalvoNor.UtilityModel;
using APUtility.Extensions;
using APUtility.StaticMessages;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace DalvoVik.NewsTags
{
	public class NewsTagService : INewsTags
	{
		private readonly DatabaseContext _context;
		/// <summary>
		/// Every method of this instance reuses this one ResponseModel, so a field set by an
		/// earlier call, such as ErrorMessage, stays in the returned JSON unless a later call
		/// overwrites it.
		/// </summary>
		readonly ResponseModel ResponseMessage = new ResponseModel();
		public NewsTagService(DatabaseContext DatabaseContext)
		{
			_context = DatabaseContext;
		}

		public string ListOfTags()
		{
			// The gate and the returned list both keep only valid and active tags.
			if (_context.NewsFeedsTag.Count(p => p.IsValid == true && p.IsActive == true) > 0)
			{
				ResponseMessage.IsSuccess = true;
				// Data holds the list already serialized, so the returned JSON carries a string
				// inside a string that callers parse twice.
				ResponseMessage.Data = JsonConvert.SerializeObject(_context.NewsFeedsTag.Where(p => p.IsValid == true && p.IsActive == true).ToList());
			}
			else
			{
				ResponseMessage.IsSuccess = false;
				ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "Tags");
			}
			return JsonConvert.SerializeObject(ResponseMessage);
		}

		/// <summary>
		/// Builds one option per valid tag, active or not, marked selected when this registration
		/// has a UserInterests row for it; for tags 1, 2 and 3 and one interest row for tag 2, only
		/// option 2 has IsSelected true.
		/// </summary>
		public string ListOfTags(long RegistrationId)
		{
			// The gate counts every tag row, invalid ones included, so when all tags are deleted
			// the call still succeeds with an empty list.
			if (_context.NewsFeedsTag.Any())
			{
				List<NewsFeedsTag> tags = _context.NewsFeedsTag.Where(p => p.IsValid == true).ToList();
				List<UserInterests> Interest = _context.UserInterests.Where(p => p.RegistrationId == RegistrationId).ToList();
				List<TextValueWithSelectedBindingValue> tagOptions = new List<TextValueWithSelectedBindingValue>();

				foreach (NewsFeedsTag item in tags)
				{
					tagOptions.Add(
					new TextValueWithSelectedBindingValue()
					{
						IsSelected = Interest.Any(p => p.NewsFeedTagId == item.NewsFeedTagId),
						Text = item.NewsFeedTagName,
						Value = item.NewsFeedTagId
					});
				}

				ResponseMessage.IsSuccess = true;
				ResponseMessage.Data = JsonConvert.SerializeObject(tagOptions);
			}
			else
			{
				ResponseMessage.IsSuccess = false;
				ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "Tags");
			}
			return JsonConvert.SerializeObject(ResponseMessage);
		}

		public string GetTagById(long TagId)
		{
			// No IsValid filter here, so a soft-deleted tag is still returned by id; AsNoTracking
			// keeps the loaded entity out of the context.
			var tags = _context.NewsFeedsTag.Where(p => p.NewsFeedTagId == TagId).AsNoTracking().FirstOrDefault();
			if (tags != null)
			{
				ResponseMessage.IsSuccess = true;
				ResponseMessage.Data = JsonConvert.SerializeObject(tags);
			}
			else
			{
				ResponseMessage.IsSuccess = false;
				ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Tag");
			}
			return JsonConvert.SerializeObject(ResponseMessage);
		}

		public string AddTag(NewsFeedsTag tags, long LoginUserID)
		{
			try
			{
				// Name and URL need to be unique only among valid tags, so a deleted tag's name or
				// URL can be reused; each check returns early and nothing is saved.
				if (_context.NewsFeedsTag.Any(p => p.NewsFeedTagName == tags.NewsFeedTagName && p.IsValid == true))
				{
					ResponseMessage.IsSuccess = false;
					ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Tag Name");
					return JsonConvert.SerializeObject(ResponseMessage);
				}
				if (_context.NewsFeedsTag.Any(p => p.NewsFeedTagUrl == tags.NewsFeedTagUrl && p.IsValid == true))
				{
					ResponseMessage.IsSuccess = false;
					ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Tag Url");
					return JsonConvert.SerializeObject(ResponseMessage);
				}

				tags.CreatedBy = LoginUserID;
				tags.CreatedDate = DateTime.UtcNow;
				_context.Add(tags);
				// SaveChanges returns the number of rows written, so any non-zero count reads as
				// success.
				if (Convert.ToBoolean(_context.SaveChanges()))
				{
					ResponseMessage.IsSuccess = true;
					ResponseMessage.Data = JsonConvert.SerializeObject(tags);
					ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "Tag");
				}
				else
				{
					ResponseMessage.IsSuccess = false;
					ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "Tag");
				}
			}
			catch (Exception)
			{
				throw;
			}
			return JsonConvert.SerializeObject(ResponseMessage);
		}

		public string UpdateTag(NewsFeedsTag tags, long LoginUserID)
		{
			// Only existence by id is checked here; AddTag's name and URL uniqueness rules are not
			// applied, and soft-deleted tags can be updated.
			if (_context.NewsFeedsTag.Any(p => p.NewsFeedTagId == tags.NewsFeedTagId))
			{
				tags.ModifiedBy = LoginUserID;
				// Stamped in UTC, as AddTag and DeleteTag do.
				tags.ModifiedDate = DateTime.UtcNow;
				// Detaching and then calling Update attaches the passed object as Modified, so
				// every column of the row is written from it, including CreatedBy and CreatedDate
				// as the caller supplied them.
				_context.Entry(tags).State = EntityState.Detached;
				_context.Update(tags);

				if (Convert.ToBoolean(_context.SaveChanges()))
				{
					ResponseMessage.IsSuccess = true;
					ResponseMessage.Data = JsonConvert.SerializeObject(tags);
					ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "Tag");
				}
				else
				{
					ResponseMessage.IsSuccess = false;
					ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "Tag");
				}
			}
			else
			{
				ResponseMessage.IsSuccess = false;
				ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Tag");
			}
			return JsonConvert.SerializeObject(ResponseMessage);
		}

		/// <summary>
		/// Returns one page of valid tags whose names contain the search text, ignoring case,
		/// paired with the count of all matching rows so a caller can work out the number of pages.
		/// </summary>
		public async Task<Tuple<string, int>> GetTagsData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(OrderBy))
				{
					OrderBy = "ModifiedDate";
				}
				if (string.IsNullOrWhiteSpace(SearchText))
				{
					SearchText = string.Empty;
				}
				// hasSearchText is false only for the literal text "null"; then each name is
				// compared with itself, so every valid tag matches. An empty search also matches
				// every name, since any string contains the empty string.
				int TotalCount = 0; var TagData = new List<NewsFeedsTag>(); bool hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
				TotalCount = await _context.NewsFeedsTag
								.Where(p => p.NewsFeedTagName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.NewsFeedTagName.ToLower())
										&& p.IsValid == true).CountAsync();

				TagData = await _context.NewsFeedsTag
							.Where(p => p.IsValid == true && p.NewsFeedTagName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.NewsFeedTagName.ToLower())).AsQueryable()
							.OrderBy(OrderBy, OrderDir)
							.Skip((PageNumber - 1) * PageSize)
							.Take(PageSize)
							.ToListAsync();
				return new Tuple<string, int>(TagData.SerializeObjectWithLoopHandling(), TotalCount);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public string DeleteTag(long LoginUserId, long TagId)
		{
			if (!_context.NewsFeedsTag.Any(p => p.NewsFeedTagId == TagId))
			{
				ResponseMessage.IsSuccess = false;
				ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Tag");
				return JsonConvert.SerializeObject(ResponseMessage);
			}
			var tag = _context.NewsFeedsTag.Find(TagId);
			if (tag != null)
			{
				// Soft delete: the row stays and only IsValid and the modified fields change,
				// which hides it from the listing, search and duplicate checks.
				tag.IsValid = false;
				tag.ModifiedBy = LoginUserId;
				tag.ModifiedDate = DateTime.UtcNow;
				_context.Update(tag);
				if (Convert.ToBoolean(_context.SaveChanges()))
				{
					ResponseMessage.IsSuccess = true;
					ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "Tag");
				}
				else
				{
					ResponseMessage.IsSuccess = false;
					ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "Tag");
				}
			}
			else
			{
				ResponseMessage.IsSuccess = false;
				ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Tag");
			}
			return JsonConvert.SerializeObject(ResponseMessage);
		}

		/// <summary>
		/// Toggles one interest: an existing row for this registration and tag is removed,
		/// otherwise one is added, so two calls with the same pair leave the data as it started.
		/// </summary>
		public string ManageInterest(long RegistrationId, long TagId)
		{
			if (_context.UserInterests.Any(p => p.NewsFeedTagId == TagId && p.RegistrationId == RegistrationId))
			{
				var interest = _context.UserInterests.Where(p => p.NewsFeedTagId == TagId && p.RegistrationId == RegistrationId).FirstOrDefault();
				_context.Remove(interest);
				if (Convert.ToBoolean(_context.SaveChanges()))
				{
					ResponseMessage.IsSuccess = true;
					ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "Interest");
				}
				else
				{
					ResponseMessage.IsSuccess = false;
					ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Interest");
				}
			}
			else
			{
				UserInterests interest = new UserInterests()
				{
					NewsFeedTagId = TagId,
					RegistrationId = RegistrationId
				};
				_context.Add(interest);
				if (Convert.ToBoolean(_context.SaveChanges()))
				{
					ResponseMessage.IsSuccess = true;
					ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "Interest");
				}
				else
				{
					ResponseMessage.IsSuccess = false;
					ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "Interest");
				}
			}

			return JsonConvert.SerializeObject(ResponseMessage);
		}

	}
}
