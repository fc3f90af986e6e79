/*
 * Provides the data-access layer for legal reference data (categories, types, courts, tags,
 * sections and their mappings) over one shared Entity Framework `DatabaseContext`. Read methods
 * run a LINQ query and materialise it. Write methods stage a single Add, Update or Remove and then
 * save. Because every method uses the same injected context, entities tracked by one call stay
 * tracked for later calls on the same instance. Only `CreateLegalTypesAsync` spans two saves, and
 * it wraps them in one explicit transaction.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JalveZo;
using TalvoNor.ResponseModel;
using TalvoNor.DatabaseModels;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using APUtility.EncryptDecrypt;

namespace DalvoVik.Legal
{
    public partial class LegalModelFactory : ILegalModelFactory
    {
        /// <summary>
        /// Shared unit of work: every query and save in this class goes through this context, so
        /// change tracking is shared across calls.
        /// </summary>
        private readonly DatabaseContext _context;
        private readonly IEncrypDecrypt _Encrypt;
        private readonly ResponseModel ResponseMessage = new ResponseModel();
        /// <summary>
        /// Both dependencies are supplied by the caller; the class does not own or dispose the
        /// context.
        /// </summary>
        public LegalModelFactory(DatabaseContext context, IEncrypDecrypt Encrypt)
        {
            _context = context;
            this._Encrypt = Encrypt;
        }

        /// <summary>
        /// Eager-loads each binding's `LegalCategory` so callers can read the category without a
        /// second query.
        /// </summary>
        public async Task<List<LegalMenuBindings>> GetLegalMenuBindingsAsync() => await _context.LegalMenuBindings.Include(p => p.LegalCategory).ToListAsync();
        /// <summary>
        /// Returns only types where all three flags (active, valid, shown on header) are true; a
        /// false flag on any one excludes the row.
        /// </summary>
        public async Task<List<LegalType>> GetLegalTypesListAsync() => await _context.LegalType.Where(p => p.IsActive == true && p.IsValid == true && p.VisibleOnHeader == true).ToListAsync();
        /// <summary>
        /// Same three-flag filter as the header types, but uses the tag's top-visibility flag
        /// instead.
        /// </summary>
        public async Task<List<LegalTag>> GetLegalTagsListAsync() => await _context.LegalTags.Where(p => p.IsActive == true && p.IsValid == true && p.VisibileOnTop == true).ToListAsync();
        /// <summary>
        /// Returns the first binding for the category, with its category loaded, or null when none
        /// matches; a null id matches no row.
        /// </summary>
        public async Task<LegalMenuBindings> GetLegalMenuBindingsByIDAsync(long? id) => await _context.LegalMenuBindings.Include(p => p.LegalCategory).FirstOrDefaultAsync(m => m.CategoryID == id);
        public async Task<List<LegalMenuBindings>> GetListOfLegalMenuBindingsByIDAsync(long id) => await _context.LegalMenuBindings.Where(p => p.CategoryID == id).ToListAsync();
        /// <summary>
        /// The three notification lookups below run the same parent-id query at different depths,
        /// so the caller passes the id from the level above. Only `CategoryId` and `CategoryName`
        /// are filled; the other properties keep their defaults.
        /// </summary>
        public async Task<List<LegalCategory>> GetAllSubSubSubCategoryForNotificationAsync(long subsubCategoryId) => await _context.LegalCategory.Where(x => x.ParentCategoryId == subsubCategoryId).Select(x => new LegalCategory { CategoryId = x.CategoryId, CategoryName = x.CategoryName }).ToListAsync();
        public async Task<List<LegalCategory>> GetAllSubSubCategoryForNotificationAsync(long SubcategoryId) => await _context.LegalCategory.Where(x => x.ParentCategoryId == SubcategoryId).Select(x => new LegalCategory { CategoryId = x.CategoryId, CategoryName = x.CategoryName }).ToListAsync();
        public async Task<List<LegalCategory>> GetAllSubCategoryForNotificationAsync(long CategoryId) => await _context.LegalCategory.Where(x => x.ParentCategoryId == CategoryId).Select(x => new LegalCategory { CategoryId = x.CategoryId, CategoryName = x.CategoryName }).ToListAsync();
        /// <summary>
        /// A `ParentCategoryId` of 0 marks a top-level category, so this returns the roots of the
        /// hierarchy that the deeper lookups walk down from.
        /// </summary>
        public async Task<List<LegalCategory>> GetAllLegalCategoryForNotificationAsync() => await _context.LegalCategory.Where(a => a.ParentCategoryId == 0).Select(a => new LegalCategory { CategoryId = a.CategoryId, CategoryName = a.CategoryName }).ToListAsync();
        public async Task<List<LegalCategory>> GetAllLegalCategoryAsync() => await _context.LegalCategory.ToListAsync();
        /// <summary>
        /// Always queries the database, unlike `FindCategoryByIDAsync`, which first checks entities
        /// already tracked by the context.
        /// </summary>
        public async Task<LegalCategory> GetLegalCategoryByIDAsync(long? id) => await _context.LegalCategory.FirstOrDefaultAsync(m => m.CategoryId == id);
        public async Task<LegalCategory> FindCategoryByIDAsync(long? id) => await _context.LegalCategory.FindAsync(id);
        /// <summary>
        /// Returns true when at least one row was affected: `SaveChangesAsync` returns 1 here, and
        /// `Convert.ToBoolean(1)` is true, while 0 gives false. The same conversion is used by
        /// every single-save method in this class.
        /// </summary>
        public async Task<bool> DeleteLegalCategoryAsync(LegalCategory legalCategory)
        {
            _context.LegalCategory.Remove(legalCategory);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        public async Task<bool> IsLegalCategoryExists(long id) => await _context.LegalCategory.AnyAsync(e => e.CategoryId == id);
        public async Task<bool> UpdateLegalCategory(LegalCategory legalCategory)
        {
            // `Update` marks the entity and its reachable graph as modified, so all columns are
            // written, not just the changed ones.
            _context.Update(legalCategory);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        public async Task<bool> Create(LegalCategory legalCategory)
        {
            _context.Add(legalCategory);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }

        #region LegalType
        public async Task<List<LegalType>> GetAllLegalTypeAsync() => await _context.LegalType.ToListAsync();
        public async Task<LegalType> GetLegalTypeByID(long? id) => await _context.LegalType.FirstOrDefaultAsync(m => m.TypeId == id);
        public async Task<LegalType> FindTypeByID(long? id) => await _context.LegalType.FindAsync(id);
        public async Task<bool> DeleteTypeAsync(LegalType legalType)
        {
            _context.LegalType.Remove(legalType);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        public async Task<bool> UpdateLegalTypeAsync(LegalType legalType)
        {
            _context.Update(legalType);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        /// <summary>
        /// Lists every type except the one with the given id, for example to offer choices other
        /// than the current type.
        /// </summary>
        public async Task<List<LegalType>> GetTypeNameOrIDAsync(long? id) => await _context.LegalType.Where(a => a.TypeId != id).ToListAsync();
        /// <summary>
        /// Saves the type and its field mappings atomically; `SelectedFields` values become
        /// `FieldID`s mapped to the new type.
        /// </summary>
        public async Task<bool> CreateLegalTypesAsync(LegalType legalType, int[] SelectedFields)
        {
            using (var transaction = _context.Database.BeginTransaction())
            {
                var fieldTypeMapping = new List<FieldTypeMapping>();
                // The type must be saved first, because the mappings need the `TypeId` that the
                // save assigns to `legalType`.
                _context.Add(legalType);
                // Zero affected rows means the type was not inserted, so the transaction is rolled
                // back and false is returned.
                if (Convert.ToBoolean(_context.SaveChanges()))
                {
                    if (SelectedFields.Length > 0)
                    {
                        foreach (var InterestID in SelectedFields)
                        {
                            fieldTypeMapping.Add(new FieldTypeMapping() { TypeId = legalType.TypeId, FieldID = InterestID });
                        }
                    }
                    // With an empty `SelectedFields`, the list stays empty and the second save
                    // writes nothing, yet the type is still committed and true is returned.
                    _context.AddRange(fieldTypeMapping);
                    await _context.SaveChangesAsync();
                    // If the second save throws, `Commit` is not reached, and disposing the
                    // transaction at the end of the `using` rolls back the inserted type as well.
                    transaction.Commit();
                    return true;
                }
                else
                {
                    transaction.Rollback();
                    return false;
                }
            }
        }
        /// <summary>
        /// Returns the one mapping row for the type and field pair, or null; pass the result to
        /// `RemoveFieldTypeMappingsAsync` to delete it.
        /// </summary>
        public async Task<FieldTypeMapping> GetMappedFieldsAsync(long typeId, int fieldId) => await _context.FieldTypeMappings.Where(p => p.TypeId == typeId && p.FieldID == fieldId).FirstOrDefaultAsync();
        /// <summary>
        /// Adds one mapping without checking for an existing pair; use `GetFieldTypeMappingsAsync`
        /// first if duplicates matter.
        /// </summary>
        public async Task<bool> SaveFieldTypeMappingsAsync(int fieldId, long typeId)
        {
            _context.FieldTypeMappings.Add(new FieldTypeMapping { TypeId = typeId, FieldID = fieldId });
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        public async Task<bool> RemoveFieldTypeMappingsAsync(FieldTypeMapping mappedFields)
        {
            _context.Remove(mappedFields);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        /// <summary>
        /// Existence check for the same type and field pair as `GetMappedFieldsAsync`, but it takes
        /// the type id as an int.
        /// </summary>
        public async Task<bool> GetFieldTypeMappingsAsync(int Id, int FieldID) => await _context.FieldTypeMappings.Where(p => p.TypeId == Id && p.FieldID == FieldID).AnyAsync();
        public async Task<bool> IsLegalTypeExistsAsync(long id) => await _context.LegalType.AnyAsync(e => e.TypeId == id);
        #endregion

        #region LegalCourt
        public async Task<List<LegalCourt>> GetListOfAllLegalCourtAsync() => await _context.LegalCourt.ToListAsync();
        public async Task<LegalCourt> FindLegalCourtByIDAsync(long? Id) => await _context.LegalCourt.FindAsync(Id);
        public async Task<bool> UpdateLegalCourtsAsync(LegalCourt legalcourt)
        {
            _context.Update(legalcourt);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        public async Task<LegalCourt> GetLegalCourtByIDAsync(long? id) => await _context.LegalCourt.FirstOrDefaultAsync(m => m.CourtId == id);
        /// <summary>
        /// Looks up the court by key and removes it, so the id is expected to exist; `Remove` is
        /// given whatever `FindAsync` returns.
        /// </summary>
        public async Task<bool> DeleteLegalCourt(long? id)
        {
            var courtObj = await _context.LegalCourt.FindAsync(id);
            _context.LegalCourt.Remove(courtObj);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        public async Task<bool> IsLegalCourtExistsAsync(long? id) => await _context.LegalCourt.AnyAsync(e => e.CourtId == id);
        public async Task<bool> CreateLegalCourtAsync(LegalCourt legalcourt)
        {
            _context.Add(legalcourt);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        #endregion

        #region LegalTags
        public async Task<List<LegalTag>> GetListOfAllLegalTagsAsync() => await _context.LegalTags.ToListAsync();
        public async Task<LegalTag> FindLegalTagByIDAsync(long? Id) => await _context.LegalTags.FindAsync(Id);
        public async Task<bool> UpdateLegalTagAsync(LegalTag tag)
        {
            _context.Update(tag);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        public async Task<LegalTag> GetLegalTagByIDAsync(long? Id) => await _context.LegalTags.FirstOrDefaultAsync(m => m.LegalTagId == Id);
        /// <summary>
        /// Same find-then-remove pattern as courts; the tag with this id is expected to exist.
        /// </summary>
        public async Task<bool> DeleteLegalTagAsync(long id)
        {
            var tagObj = await _context.LegalTags.FindAsync(id);
            _context.LegalTags.Remove(tagObj);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        public async Task<bool> CreateLegalTagsAsync(LegalTag tag)
        {
            _context.Add(tag);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        public async Task<bool> IsLegalTagExists(long id) => await _context.LegalTags.AnyAsync(e => e.LegalTagId == id);
        /// <summary>
        /// Returns only active, valid tags of the given category, so inactive or invalid tags are
        /// hidden from category views.
        /// </summary>
        public async Task<List<LegalTag>> GetLegalTagsByCategoryIDAsync(long CategoryID) => await _context.LegalTags.Where(p => p.IsActive == true && p.CategoryId == CategoryID && p.IsValid == true).ToListAsync();
        #endregion

        #region LegalSection
        public async Task<List<LegalSection>> GetListOfAllLegalSectionAsync() => await _context.LegalSection.ToListAsync();
        public async Task<LegalSection> FindLegalSectionByIDAsync(long? id) => await _context.LegalSection.FindAsync(id);
        public async Task<bool> UpdateLegalSectionAsync(LegalSection legalSection)
        {
            _context.Update(legalSection);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        public async Task<LegalSection> GetLegalSectionByIDAsync(long? Id) => await _context.LegalSection.FirstOrDefaultAsync(m => m.LegalSectionId == Id);
        /// <summary>
        /// Unlike the court and tag deletes, this takes an already loaded entity, typically from
        /// `FindLegalSectionByIDAsync`.
        /// </summary>
        public async Task<bool> DeleteLegalSectionAsync(LegalSection legalSection)
        {
            _context.LegalSection.Remove(legalSection);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        public async Task<bool> CreateLegalSectionAsync(LegalSection legalSection)
        {
            _context.Add(legalSection);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        public async Task<bool> IsLegalSectionExists(long id) => await _context.LegalSection.AnyAsync(e => e.LegalSectionId == id);
        /// <summary>
        /// Same active-and-valid filter as the category tags, applied to all sections.
        /// </summary>
        public async Task<List<LegalSection>> GetValidLegalSectionListAsync() => await _context.LegalSection.Where(p => p.IsActive == true && p.IsValid == true).ToListAsync();
        /// <summary>
        /// Returns every section mapped to the notice; an empty list means the notice has no
        /// sections.
        /// </summary>
        public async Task<List<LegalSectionMapping>> GetLegalSectionMappingByNoticeID(long noticeID) => await _context.LegalSectionMapping.Where(p => p.LegalNoticeId == noticeID).ToListAsync();
        /// <summary>
        /// The section id comes first in the parameters; the query returns the single mapping for
        /// the pair, or null.
        /// </summary>
        public async Task<LegalSectionMapping> GetLegalSectionMappingByNoticeIDANDSectionID(long sectionId, long noticeId) => await _context.LegalSectionMapping.Where(p => p.LegalNoticeId == noticeId && p.LegalSectionId == sectionId).FirstOrDefaultAsync();
        #endregion
    }
}
