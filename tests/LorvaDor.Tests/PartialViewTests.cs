/*
 * Renders the app's Razor views straight into strings and checks their HTML. Render builds a bare
 * HttpContext and ActionContext, finds the view by its path through the app's view engine, fills
 * ViewData and TempData, and writes the output to a StringWriter. Each test builds a model,
 * renders it, and matches the markup with string or regex checks. Random ids and GUID fragments
 * make each expected piece of text unique in the output.
 */
using System.Text.Encodings.Web;
using System.Text.RegularExpressions;
using LorvaDor.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

public class PartialViewTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public PartialViewTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// setViewData runs after Model is set, so tests can add ViewBag values. GetView is called with
    /// isMainPage false, so no _ViewStart files are applied and no layout wraps the output.
    /// </summary>
    private async Task<string> Render(string path, object model, Action<ViewDataDictionary> setViewData = null)
    {
        using var scope = _factory.Services.CreateScope();
        var services = scope.ServiceProvider;
        var http = new DefaultHttpContext { RequestServices = services };
        var actionContext = new ActionContext(http, new RouteData(), new ActionDescriptor());
        var found = services.GetRequiredService<ICompositeViewEngine>().GetView(null, path, false);
        // The path is the failure message when the view is not found.
        Assert.True(found.Success, path);
        var viewData = new ViewDataDictionary(services.GetRequiredService<IModelMetadataProvider>(), new ModelStateDictionary()) { Model = model };
        setViewData?.Invoke(viewData);
        var tempData = new TempDataDictionary(http, services.GetRequiredService<ITempDataProvider>());
        using var writer = new StringWriter();
        await found.View.RenderAsync(new ViewContext(actionContext, found.View, viewData, tempData, writer, new HtmlHelperOptions()));
        return writer.ToString();
    }

    /// <summary>
    /// The type defaults to 4, and each name part is a fresh six-character fragment so the cards
    /// can be told apart.
    /// </summary>
    private static Registration Person(int type = 4) =>
        new Registration { RegistrationType = type, FirstName = "F" + Guid.NewGuid().ToString("N")[..6], LastName = "L" + Guid.NewGuid().ToString("N")[..6], FullName = "N" + Guid.NewGuid().ToString("N")[..6] };

    [Fact]
    public async Task VendorSubNavLinksCarryTheVendorAndTheActiveItem()
    {
        int vendorId = Random.Shared.Next(1000, 1000000);

        // VendorID fills every link, and a ViewBag entry named after an item, here Timings,
        // becomes that item's class.
        var html = await Render("/Views/Shared/VendorSubNav.cshtml", null, v => { v["VendorID"] = vendorId; v["Timings"] = "active"; });

        // All 16 links take the /Vendor/{action}/{id} form with this vendor's id.
        Assert.Equal(16, Regex.Matches(html, $"href=\"/Vendor/\\w+/{vendorId}\"").Count);
        Assert.Contains($"<li class=\"active\"><a href=\"/Vendor/Timings/{vendorId}\">Timings</a></li>", html);
        // An item without its ViewBag value gets no class attribute at all.
        Assert.Contains($"<li><a href=\"/Vendor/edit/{vendorId}\">Subscriptions</a></li>", html);
        // A link's label need not match its action, as Keywords / Tags shows.
        Assert.Contains($"<li><a href=\"/Vendor/Keywords/{vendorId}\">Keywords / Tags</a></li>", html);
    }

    [Fact]
    public async Task BlogListShowsOneCardPerBlogAndNothingWhenEmpty()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        // The name holds an apostrophe, angle brackets and an ampersand to test encoding, and a
        // fixed date keeps its ToString text stable.
        var first = new Blog { BlogName = $"Tax's <guide> & {tag}", BlogUrl = "tax-" + tag, CardImage = $"/img/{tag}.png", ShortDescription = "short " + tag, DateOfAddition = new DateTime(2024, 3, 5, 10, 0, 0), Registration = Person() };
        var second = new Blog { BlogName = "Second " + tag, BlogUrl = "second-" + tag, CardImage = $"/img/2{tag}.png", ShortDescription = "", DateOfAddition = DateTime.Today, Registration = Person() };

        var html = await Render("/Views/Blogs/_ManageBlogList.cshtml", new List<Blog> { first, second });

        Assert.Equal(2, Regex.Matches(html, "class=\"blog-lists\"").Count);
        // Card ids number the blogs by position, starting from 0.
        Assert.Contains("id=\"dvShow_0\"", html);
        Assert.Contains("id=\"dvShow_1\"", html);
        Assert.Contains($"<img style=\"height:auto;width:100%\" src=\"/img/{tag}.png\" />", html);
        Assert.Contains($"{HtmlEncoder.Default.Encode(first.BlogName)}</h3>", html);
        // The author's first and last name come first, then the date's ToString text,
        // HTML-encoded.
        Assert.Contains($"{first.Registration.FirstName} {first.Registration.LastName} | {HtmlEncoder.Default.Encode(first.DateOfAddition.ToString())}</h4>", html);
        // The name's quote and markup cannot end the onclick's script string or its attribute.
        Assert.DoesNotContain("Tax's", html);
        // Builds the text expected inside a quoted script string in an attribute:
        // JavaScript-encoded first, then HTML-encoded, as the view writes each onclick argument.
        string js(object value) => HtmlEncoder.Default.Encode(JavaScriptEncoder.Default.Encode(value.ToString()));
        Assert.Contains($"onclick=\"getBlogDataAndPopulateInCkEditor('{js(first.BlogUrl)}','{js(first.BlogName)}','{js(first.CardImage)}','{js(first.Registration.FirstName)}','{js(first.Registration.LastName)}','{js(first.DateOfAddition)}','{js(first.ShortDescription)}')\"", html);
        // The second blog's plain values appear as they are.
        Assert.Contains($"getBlogDataAndPopulateInCkEditor('second-{tag}','Second {tag}',", html);

        // An empty list renders no markup at all, not even whitespace.
        Assert.Empty(await Render("/Views/Blogs/_ManageBlogList.cshtml", new List<Blog>()));
    }

    [Fact]
    public async Task GuideListingOffersTheActionsEachStatusAndUserTypeAllows()
    {
        // Status (1 Created, 2 Submitted, 3 Published, 4 Rejected, 5 Rework, 6 Trashed), registration type
        // (1 Admin, 2 Business, 3 PracticeAdmin, 4 Professional), badge, and actions in order:
        // E edit, T trash, W rework, J reject, P publish, V preview; null when the row is not shown.
        var cases = new (int Status, int Type, string Badge, string Actions)[]
        {
            (1, 1, "Admin", "ETV"), (1, 2, null, null),
            (2, 4, "Professional", "WJPV"),
            (3, 2, "Business", "WV"), (3, 1, "Admin", "ETV"),
            (4, 3, "PracticeAdmin", "WPV"), (4, 1, "Admin", "ETPV"),
            (5, 4, "Professional", "V"),
            (6, 1, "Admin", "EV"), (6, 2, null, null),
        };
        // A random base times 100 keeps baseId + n distinct across the ten cases.
        long baseId = Random.Shared.Next(1000, 1000000) * 100L;
        // Case 0 gets an empty title to check the Untitled fallback.
        var guides = cases.Select((c, n) => new Guides { GuideId = baseId + n, GuideTitle = n == 0 ? "" : "Guide " + n, Status = c.Status, registration = Person(c.Type) }).ToList();

        var html = await Render("/Views/Guides/_guidesListing.cshtml", guides);

        // Singleline lets the dot span lines, and the lazy match stops at each row's first </tr>;
        // Skip(1) drops the header row.
        var rows = Regex.Matches(html, "<tr>(.*?)</tr>", RegexOptions.Singleline).Select(m => m.Groups[1].Value).Skip(1).ToList();
        // 8 of the 10 cases are shown.
        Assert.Equal(cases.Count(c => c.Actions != null), rows.Count);
        for (int n = 0; n < cases.Length; n++)
        {
            var (status, _, badge, actions) = cases[n];
            long id = guides[n].GuideId;
            // Every shown row holds this call, even when edit is not among its actions, so the
            // call picks out the row for this guide.
            var row = rows.SingleOrDefault(r => r.Contains($"loadGuideDetailInEditMode({id})\">"));
            if (actions == null)
            {
                Assert.Null(row);
                continue;
            }
            Assert.NotNull(row);
            Assert.Contains($"btn-round\">{badge}</button>", row);
            Assert.Contains(guides[n].registration.FullName + "</small>", row);
            // Case 0's empty title shows as Untitled; other titles end with a space before
            // </span>.
            Assert.Contains(n == 0 ? "Untitled" : $"Guide {n} </span>", row);
            // Calls are read from the action cell onward, so the row's earlier edit call is not
            // counted.
            var actionCell = row.Substring(row.IndexOf("<td style=\"vertical-align: middle;\">"));
            // Spaces are removed so spacing inside the calls does not matter.
            var calls = Regex.Matches(actionCell, "onclick=\"([^\"]*)\"").Select(m => m.Groups[1].Value.Replace(" ", "")).ToList();
            // Maps each letter to its call, using the status codes from the table above; for case
            // (4, 1, Admin, ETPV) this gives edit, trash with 6, publish with 3, then preview with
            // status 4.
            var expected = actions.Select(a => a switch
            {
                'E' => $"loadGuideDetailInEditMode({id})",
                'T' => $"updateStatusofGuide({id},6)",
                'W' => $"updateStatusofGuide({id},5)",
                'J' => $"updateStatusofGuide({id},4)",
                'P' => $"updateStatusofGuide({id},3)",
                _ => $"PreviewofGuide({id},{status})",
            }).ToList();
            // Order counts: the buttons must appear in the listed order.
            Assert.Equal(expected, calls);
        }
    }

    [Fact]
    public async Task ServiceListShowsOneCardPerService()
    {
        var services = Enumerable.Range(0, 2).Select(n => new Services { ServiceId = Random.Shared.Next(1000, 1000000), ServiceName = "Service " + Guid.NewGuid().ToString("N")[..8], ServiceCardImage = $"/img/s{n}.png", Registration = Person() }).ToList();

        var html = await Render("/Views/Services/_ManageServiceList.cshtml", services);

        for (int n = 0; n < 2; n++)
        {
            var s = services[n];
            // The service id is passed as a quoted string.
            Assert.Contains($"<div id=\"dvShow_{n}\" style=\"cursor:pointer;\" onclick=\"getServiceDataAndPopulateInCkEditor('{s.ServiceId}')\">", html);
            Assert.Contains($"src=\"/img/s{n}.png\"", html);
            Assert.Contains($">{s.ServiceName}</h3>", html);
            Assert.Contains($">{s.Registration.FirstName} {s.Registration.LastName}</h4>", html);
        }
        // There is one hidden field for the whole list, not one per card.
        Assert.Single(Regex.Matches(html, "id=\"hdnServiceIdForPopulate\""));

        // Trim allows leftover whitespace but no markup when the list is empty.
        Assert.Empty((await Render("/Views/Services/_ManageServiceList.cshtml", new List<Services>())).Trim());
    }

    [Fact]
    public async Task OrderItemsShowTotalsTheCouponStateAndTheEmptyText()
    {
        const string path = "/Views/Services/_OrderItems.cshtml";
        long orderId = Random.Shared.Next(1000, 1000000);
        var items = new List<OrderItem>
        {
            new OrderItem { OrderItemId = orderId * 10 + 1, OrderId = orderId, ItemName = "Filing " + orderId, ItemGovernmentFees = 500, ItemProfessionalFees = 1500, ItemExtraCost = 100, DiscountAmount = 50, ItemTotalTax = 270, TaxRates = 18, ItemTaxInclusive = false, Quantity = 2, ItemTotal = 2320 },
            new OrderItem { OrderItemId = orderId * 10 + 2, OrderId = orderId, ItemName = "Addon " + orderId, ItemProfessionalFees = 1180, ItemTotalTax = 180, TaxRates = 18, ItemTaxInclusive = true, Quantity = 1, ItemTotal = 1180 },
        };
        // The figures agree with each other: item one before tax is 500 + 1500 + 100 - 50 = 2050,
        // and adding 270 tax gives 2320. Item two's 1180 includes 180 tax. So the subtotal is 2050
        // + 1000 = 3050, the tax is 270 + 180 = 450, and the total is 3500.
        var order = new Order { OrderId = orderId, OrderSubtotalExclTax = 3050, OrderTax = 450, OrderTotal = 3500, PromoCodeId = 0 };

        var html = await Render(path, new OrderDetails { Order = order, OrderItems = items });

        Assert.Contains($"RemoveOrderItemFromOrder({orderId * 10 + 1},{orderId})", html);
        Assert.Contains($"RemoveOrderItemFromOrder({orderId * 10 + 2},{orderId})", html);
        Assert.Matches($"<td colspan=\"1\">2</td>\\s*<td colspan=\"1\">\\s*<p style=\"font-size:16px;\">\\s*Addon {orderId}", html);
        // Each tax shows its rate and whether ItemTaxInclusive is set.
        Assert.Contains("270 (18 Exclusive)", html);
        Assert.Contains("180 (18 Inclusive)", html);
        Assert.Matches("Total without taxes</td>\\s*<td colspan=\"1\">3050</td>", html);
        Assert.Matches("Total taxes</td>\\s*<td colspan=\"1\">450</td>", html);
        Assert.Matches("Grand Total</td>\\s*<td colspan=\"1\" style=\"font-size:22px;font-weight:600\"> 3500</td>", html);
        // With PromoCodeId 0, the coupon input shows and the remove link does not.
        Assert.Contains("id=\"applycodecoupon\"", html);
        Assert.DoesNotContain("RemovePromoCode()", html);

        var code = "SAVE" + Random.Shared.Next(1000, 9999);
        order.PromoCodeId = Random.Shared.Next(1, 1000);
        // A non-zero PromoCodeId with its PromoCodes row swaps the input for the code and its
        // remove handler.
        order.promoCodes = new PromoCodes { PromoCodeId = order.PromoCodeId, PromoCode = code };
        html = await Render(path, new OrderDetails { Order = order, OrderItems = items });
        Assert.Contains($"<p onclick=\"RemovePromoCode()\">{code} <a", html);
        Assert.DoesNotContain("applycodecoupon", html);

        // With no Order and no items, the view shows the empty text and no table.
        html = await Render(path, new OrderDetails { OrderItems = new List<OrderItem>() });
        Assert.Contains("Add Services / Add on's</p>", html);
        Assert.DoesNotContain("<table", html);
    }
}
