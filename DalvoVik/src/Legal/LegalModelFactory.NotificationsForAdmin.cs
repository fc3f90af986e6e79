/*
 * Fetches one page of notifications for an admin grid together with the total number of matching
 * rows. Blank sort and search inputs get defaults first; the caller's role then picks between a
 * filter limited to records the caller created and one across all creators. Each branch runs the
 * same filter twice, once to count and once to sort, skip and take, and the page is serialized
 * with the count into a tuple.
 */
using TalvoNor.DatabaseModels;
using APUtility.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using JalveZo;
using Microsoft.EntityFrameworkCore;
using APUtility.Enum;

namespace DalvoVik.Legal
{
    public partial class LegalModelFactory
    {
		/// <summary>
		/// PageNumber is one-based: page 3 with PageSize 10 skips 20 rows and takes the next 10.
		/// </summary>
		public async Task<Tuple<string, int>> GetNotificationForAdmin(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, string Role, long RegistrationId, int Status)
		{
			try
			{
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = "ModifiedAt";
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                int TotalCount = 0;
                List<Notification> notification = new List<Notification>();
                // When SearchText is the literal string "null" this is false and each title is
                // compared with itself, so the title filter admits every row; other text keeps
                // rows whose lowercased title contains it, so "tax" matches "Income TAX notice".
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // The role check is an exact string comparison; Admin sees only notifications it
                // created, while every other role sees all notifications with the given status.
                if (Role == Constants.RegistrationType.Admin.ToString())
                {
                    TotalCount = await _context.Notification
                      .Include(p => p.Registration)
                      .Include(p => p.Category)
                      .Include(p => p.SubCategory)
                      .Where(p =>
                      p.Status == Status
                       && p.CreatedBy == RegistrationId
                       && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                      .CountAsync();

                    notification = await _context.Notification
                      .Include(p => p.Registration)
                      .Include(p => p.Category)
                      .Include(p => p.SubCategory)
                      .Where(p =>
                      p.Status == Status
                      && p.CreatedBy == RegistrationId
                       && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower())).AsQueryable()
                      .OrderBy(OrderBy, OrderDir)
                      .Skip((PageNumber - 1) * PageSize)
                      .Take(PageSize)
                      .ToListAsync();
                }
                else
                {
                    TotalCount = await _context.Notification
                     .Include(p => p.Registration)
                     .Include(p => p.Category)
                     .Include(p => p.SubCategory)
                     .Where(p => p.Status == Status
                      && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                     .CountAsync();

                    notification = await _context.Notification
                      .Include(p => p.Registration)
                      .Include(p => p.Category)
                      .Include(p => p.SubCategory)
                      .Where(p => p.Status == Status
                      && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower())).AsQueryable()
                      .OrderBy(OrderBy, OrderDir)
                      .Skip((PageNumber - 1) * PageSize)
                      .Take(PageSize)
                      .ToListAsync();
                }

                var notificationList = notification;
                // TotalCount covers all rows matching the filter before paging, not just those on
                // this page.
                return new Tuple<string, int>(notificationList.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
			{
                throw;
			}
		}
    }
}
