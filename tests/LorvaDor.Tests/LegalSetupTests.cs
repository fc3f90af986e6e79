/*
 * Integration tests exercise the setup side of ILegalModelFactory, covering categories, the
 * category tree, menu bindings, types with their field mappings, courts, tags and sections,
 * against the real service container and database. Each test resolves the factory in its own
 * scope, creates rows through it, reads them back through its Get, Find and list methods, updates
 * a field and, where covered, deletes the row and confirms it is gone. Names carry a Guid so rows
 * never collide with those of other tests in the shared database. Extra rows with validity or
 * visibility flags cleared show which lists include them.
 */
using DalvoVik.Legal;
using JalveZo;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

public class LegalSetupTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public LegalSetupTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// Appends a Guid in the "N" format, 32 hex digits without hyphens, so every call yields a
    /// distinct name.
    /// </summary>
    private static string Name(string what) => what + " " + Guid.NewGuid().ToString("N");

    [Fact]
    public async Task CategoryCreateGetFindUpdateExistsDelete()
    {
        using var scope = _factory.Services.CreateScope();
        var legal = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        var category = new LegalCategory { CategoryName = Name("category") };
        // Create fills CategoryId on the passed entity, which every later lookup here relies on.
        Assert.True(await legal.Create(category));

        Assert.Equal(category.CategoryName, (await legal.GetLegalCategoryByIDAsync(category.CategoryId)).CategoryName);
        Assert.Contains(await legal.GetAllLegalCategoryAsync(), c => c.CategoryId == category.CategoryId);
        var found = await legal.FindCategoryByIDAsync(category.CategoryId);
        found.CategoryName = Name("renamed");
        Assert.True(await legal.UpdateLegalCategory(found));
        Assert.True(await legal.IsLegalCategoryExists(category.CategoryId));

        // After deletion both the existence check and the Get lookup treat the id as absent.
        Assert.True(await legal.DeleteLegalCategoryAsync(found));
        Assert.False(await legal.IsLegalCategoryExists(category.CategoryId));
        Assert.Null(await legal.GetLegalCategoryByIDAsync(category.CategoryId));
        // A null id gives null rather than an error.
        Assert.Null(await legal.FindCategoryByIDAsync(null));
    }

    [Fact]
    public async Task CategoryTreeGivesOneLevelPerCall()
    {
        using var scope = _factory.Services.CreateScope();
        var legal = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        // Builds a four-level chain, each level created after its parent so ParentCategoryId can
        // take the parent's generated key.
        var top = new LegalCategory { CategoryName = Name("top") };
        await legal.Create(top);
        var sub = new LegalCategory { CategoryName = Name("sub"), ParentCategoryId = top.CategoryId };
        await legal.Create(sub);
        var subSub = new LegalCategory { CategoryName = Name("subsub"), ParentCategoryId = sub.CategoryId };
        await legal.Create(subSub);
        var subSubSub = new LegalCategory { CategoryName = Name("subsubsub"), ParentCategoryId = subSub.CategoryId };
        await legal.Create(subSubSub);

        // The notification list holds top-level categories only; each following call returns the
        // direct children of one id, one level per call, so sub appears only under top and
        // subSubSub only under subSub.
        var tops = await legal.GetAllLegalCategoryForNotificationAsync();
        Assert.Contains(tops, c => c.CategoryId == top.CategoryId && c.CategoryName == top.CategoryName);
        Assert.DoesNotContain(tops, c => c.CategoryId == sub.CategoryId);
        Assert.Equal(sub.CategoryId, Assert.Single(await legal.GetAllSubCategoryForNotificationAsync(top.CategoryId)).CategoryId);
        Assert.Equal(subSub.CategoryId, Assert.Single(await legal.GetAllSubSubCategoryForNotificationAsync(sub.CategoryId)).CategoryId);
        Assert.Equal(subSubSub.CategoryName, Assert.Single(await legal.GetAllSubSubSubCategoryForNotificationAsync(subSub.CategoryId)).CategoryName);
    }

    [Fact]
    public async Task MenuBindingsHeaderTypesAndTopTags()
    {
        using var scope = _factory.Services.CreateScope();
        var legal = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var category = new LegalCategory { CategoryName = Name("menu") };
        await legal.Create(category);
        var binding = new LegalMenuBindings { CategoryID = category.CategoryId, MenuType = 2, MenuTypeID = 7 };
        // The binding is written through the context and the change tracker is then cleared, so
        // the LegalCategory asserted below cannot come from an instance already tracked here.
        context.LegalMenuBindings.Add(binding);
        await context.SaveChangesAsync();
        context.ChangeTracker.Clear();

        var all = await legal.GetLegalMenuBindingsAsync();
        Assert.Equal(category.CategoryName, all.Single(b => b.LegalMenuID == binding.LegalMenuID).LegalCategory.CategoryName);
        // GetLegalMenuBindingsByIDAsync and its list variant are keyed by category id, not by
        // LegalMenuID, and a null id gives null.
        Assert.Equal(binding.LegalMenuID, (await legal.GetLegalMenuBindingsByIDAsync(category.CategoryId)).LegalMenuID);
        Assert.Equal(binding.LegalMenuID, Assert.Single(await legal.GetListOfLegalMenuBindingsByIDAsync(category.CategoryId)).LegalMenuID);
        Assert.Null(await legal.GetLegalMenuBindingsByIDAsync(null));

        // Both types are marked for the header, but offHeader is inactive, and the header list
        // keeps only the active one.
        var onHeader = new LegalType { TypeName = Name("header"), VisibleOnHeader = true };
        var offHeader = new LegalType { TypeName = Name("plain"), VisibleOnHeader = true, IsActive = false };
        // An empty field array creates a type with no field mappings.
        await legal.CreateLegalTypesAsync(onHeader, new int[0]);
        await legal.CreateLegalTypesAsync(offHeader, new int[0]);
        var headerTypes = await legal.GetLegalTypesListAsync();
        Assert.Contains(headerTypes, t => t.TypeId == onHeader.TypeId);
        Assert.DoesNotContain(headerTypes, t => t.TypeId == offHeader.TypeId);

        // Only tags with VisibileOnTop set appear in the top tag list.
        var onTop = new LegalTag { TagName = Name("top"), VisibileOnTop = true };
        var notOnTop = new LegalTag { TagName = Name("low") };
        await legal.CreateLegalTagsAsync(onTop);
        await legal.CreateLegalTagsAsync(notOnTop);
        var topTags = await legal.GetLegalTagsListAsync();
        Assert.Contains(topTags, t => t.LegalTagId == onTop.LegalTagId);
        Assert.DoesNotContain(topTags, t => t.LegalTagId == notOnTop.LegalTagId);
    }

    [Fact]
    public async Task TypeWithFieldMappings()
    {
        using var scope = _factory.Services.CreateScope();
        var legal = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        var type = new LegalType { TypeName = Name("type") };
        // The array gives the field ids to map to the new type, here fields 1 and 2.
        Assert.True(await legal.CreateLegalTypesAsync(type, new[] { 1, 2 }));

        Assert.NotNull(await legal.GetMappedFieldsAsync(type.TypeId, 1));
        // GetFieldTypeMappingsAsync answers whether a mapping exists for a type and field, while
        // GetMappedFieldsAsync returns the mapping row itself.
        Assert.True(await legal.GetFieldTypeMappingsAsync((int)type.TypeId, 2));
        Assert.False(await legal.GetFieldTypeMappingsAsync((int)type.TypeId, 3));
        // SaveFieldTypeMappingsAsync takes the field id first and the type id second; after adding
        // 3 and removing 1 the type holds fields 2 and 3.
        Assert.True(await legal.SaveFieldTypeMappingsAsync(3, type.TypeId));
        Assert.True(await legal.RemoveFieldTypeMappingsAsync(await legal.GetMappedFieldsAsync(type.TypeId, 1)));
        Assert.Equal(new[] { 2, 3 }, (await legal.GetFieldTypeMappingListAsync(type.TypeId)).Select(m => m.FieldID).OrderBy(f => f));

        var found = await legal.FindTypeByID(type.TypeId);
        found.TypeHeaderName = "Header";
        Assert.True(await legal.UpdateLegalTypeAsync(found));
        Assert.Equal("Header", (await legal.GetLegalTypeByID(type.TypeId)).TypeHeaderName);
        Assert.Contains(await legal.GetAllLegalTypeAsync(), t => t.TypeId == type.TypeId);
        // GetTypeNameOrIDAsync leaves out the type whose id it is given.
        Assert.DoesNotContain(await legal.GetTypeNameOrIDAsync(type.TypeId), t => t.TypeId == type.TypeId);
        Assert.True(await legal.IsLegalTypeExistsAsync(type.TypeId));
        // Delete takes the entity found earlier, after which the existence check reports the type
        // gone.
        Assert.True(await legal.DeleteTypeAsync(found));
        Assert.False(await legal.IsLegalTypeExistsAsync(type.TypeId));
    }

    [Fact]
    public async Task CourtsCreateGetUpdateDelete()
    {
        using var scope = _factory.Services.CreateScope();
        var legal = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        var court = new LegalCourt();
        // The court is created with no values set; CourtId is filled in by the create call.
        Assert.True(await legal.CreateLegalCourtAsync(court));
        Assert.Contains(await legal.GetListOfAllLegalCourtAsync(), c => c.CourtId == court.CourtId);
        Assert.NotNull(await legal.GetLegalCourtByIDAsync(court.CourtId));
        Assert.True(await legal.IsLegalCourtExistsAsync(court.CourtId));
        // A court holds only its key here: the update finds no column to write.
        await legal.UpdateLegalCourtsAsync(await legal.FindLegalCourtByIDAsync(court.CourtId));
        // Courts are deleted by id, unlike categories and types, which are deleted by entity.
        Assert.True(await legal.DeleteLegalCourt(court.CourtId));
        Assert.False(await legal.IsLegalCourtExistsAsync(court.CourtId));
    }

    [Fact]
    public async Task TagsAndTagsOfACategory()
    {
        using var scope = _factory.Services.CreateScope();
        var legal = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        // A random category id of at least 1,000,000 is used without creating a category, so the
        // by-category list is very unlikely to hold tags from anywhere but here.
        long categoryId = Random.Shared.NextInt64(1_000_000, long.MaxValue);
        var tag = new LegalTag { TagName = Name("tag"), CategoryId = categoryId };
        var invalid = new LegalTag { TagName = Name("invalid"), CategoryId = categoryId, IsValid = false };
        Assert.True(await legal.CreateLegalTagsAsync(tag));
        await legal.CreateLegalTagsAsync(invalid);

        // The by-category list leaves out the invalid tag, while the full list still includes it.
        Assert.Equal(tag.LegalTagId, Assert.Single(await legal.GetLegalTagsByCategoryIDAsync(categoryId)).LegalTagId);
        Assert.Contains(await legal.GetListOfAllLegalTagsAsync(), t => t.LegalTagId == invalid.LegalTagId);
        var found = await legal.FindLegalTagByIDAsync(tag.LegalTagId);
        found.TagURL = "tag-url";
        Assert.True(await legal.UpdateLegalTagAsync(found));
        Assert.Equal("tag-url", (await legal.GetLegalTagByIDAsync(tag.LegalTagId)).TagURL);
        Assert.True(await legal.IsLegalTagExists(tag.LegalTagId));
        // Tags are also deleted by id.
        Assert.True(await legal.DeleteLegalTagAsync(tag.LegalTagId));
        Assert.False(await legal.IsLegalTagExists(tag.LegalTagId));
    }

    [Fact]
    public async Task SectionsAndTheirNoticeMappings()
    {
        using var scope = _factory.Services.CreateScope();
        var legal = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        var section = new LegalSection { LegalSectionName = Name("section") };
        var invalid = new LegalSection { LegalSectionName = Name("invalid"), IsValid = false };
        Assert.True(await legal.CreateLegalSectionAsync(section));
        await legal.CreateLegalSectionAsync(invalid);
        // The valid list omits sections with IsValid false; the full list checked below still
        // contains them.
        var valid = await legal.GetValidLegalSectionListAsync();
        Assert.Contains(valid, s => s.LegalSectionId == section.LegalSectionId);
        Assert.DoesNotContain(valid, s => s.LegalSectionId == invalid.LegalSectionId);
        Assert.Contains(await legal.GetListOfAllLegalSectionAsync(), s => s.LegalSectionId == invalid.LegalSectionId);

        var found = await legal.FindLegalSectionByIDAsync(section.LegalSectionId);
        found.LegalSectionName = Name("renamed");
        Assert.True(await legal.UpdateLegalSectionAsync(found));
        Assert.Equal(found.LegalSectionName, (await legal.GetLegalSectionByIDAsync(section.LegalSectionId)).LegalSectionName);

        // The notice id is random and no notice is created for it; the call pairs it with the
        // section.
        long noticeId = Random.Shared.NextInt64(1_000_000, long.MaxValue);
        Assert.True(await legal.UpdateLegalSectionMappingAsync(section.LegalSectionId, noticeId));
        // Lookup by section and notice is exact: the invalid section was never mapped to this
        // notice, so it gives null.
        Assert.Null(await legal.GetLegalSectionMappingByNoticeIDANDSectionID(invalid.LegalSectionId, noticeId));
        var mapping = await legal.GetLegalSectionMappingByNoticeIDANDSectionID(section.LegalSectionId, noticeId);
        Assert.Equal(mapping.LegalSectionMappingId, Assert.Single(await legal.GetLegalSectionMappingByNoticeID(noticeId)).LegalSectionMappingId);
        // Removing the mapping entity leaves no mappings for the notice.
        Assert.True(await legal.RemoveLegalSectionMappingAsync(mapping));
        Assert.Empty(await legal.GetLegalSectionMappingByNoticeID(noticeId));

        Assert.True(await legal.IsLegalSectionExists(section.LegalSectionId));
        // Sections are deleted by entity, like categories and types.
        Assert.True(await legal.DeleteLegalSectionAsync(found));
        Assert.False(await legal.IsLegalSectionExists(section.LegalSectionId));
    }
}
