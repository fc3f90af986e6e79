#pragma checksum "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "7d1534a4afe8d8f894313b413eb2f5dcab993845"
namespace AspNetCore {
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
#line 1 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/_ViewImports.cshtml"
    using LorvaDor;

#line default
#line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"7d1534a4afe8d8f894313b413eb2f5dcab993845", @"/Views/Shared/VendorSubNav.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"afadda2d523a048fb77b5ee3c174166ddf2c3650", @"/Views/_ViewImports.cshtml")]
    public class Views_Shared_VendorSubNav : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n<div onmouseover=\"disableMainScroll()\" onmouseout=\"enableMainScroll()\" class=\"scrollbar\" id=\"style-3\">\r\n    <div class=\"force-overflow\">\r\n        <ul class=\"nav nav-pills nav-pills-icons nav-pills-danger nav-stacked\" style=\"margin-right: 10px;\">\r\n            <li");
            BeginWriteAttribute("class", " class=\"", 264, "\"", 296, 1);
#line 7 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 272, ViewBag.SubscriptionNav, 272, 24, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><a");
            BeginWriteAttribute("href", " href=\"", 300, "\"", 337, 2);
            WriteAttributeValue("", 307, "/Vendor/edit/", 307, 13, true);
#line 7 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 320, ViewBag.VendorID, 320, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">Subscriptions</a></li>\r\n            <li");
            BeginWriteAttribute("class", " class=\"", 378, "\"", 414, 1);
#line 8 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 386, ViewBag.CategorySubcategory, 386, 28, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><a");
            BeginWriteAttribute("href", " href=\"", 418, "\"", 470, 2);
            WriteAttributeValue("", 425, "/Vendor/CategorySubcategory/", 425, 28, true);
#line 8 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 453, ViewBag.VendorID, 453, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">Category / Subcategory</a></li>\r\n            <li");
            BeginWriteAttribute("class", " class=\"", 520, "\"", 557, 1);
#line 9 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 528, ViewBag.ChoosePaidCategories, 528, 29, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><a");
            BeginWriteAttribute("href", " href=\"", 561, "\"", 614, 2);
            WriteAttributeValue("", 568, "/Vendor/ChoosePaidCategories/", 568, 29, true);
#line 9 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 597, ViewBag.VendorID, 597, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">Choose Paid Categories</a></li>\r\n            <li");
            BeginWriteAttribute("class", " class=\"", 664, "\"", 704, 1);
#line 10 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 672, ViewBag.ChoosePaidSubCategories, 672, 32, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><a");
            BeginWriteAttribute("href", " href=\"", 708, "\"", 764, 2);
            WriteAttributeValue("", 715, "/Vendor/ChoosePaidSubCategories/", 715, 32, true);
#line 10 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 747, ViewBag.VendorID, 747, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">Choose Paid SubCategories</a></li>\r\n            <li");
            BeginWriteAttribute("class", " class=\"", 817, "\"", 860, 1);
#line 11 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 825, ViewBag.ChoosePaidSubSubCategories, 825, 35, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><a");
            BeginWriteAttribute("href", " href=\"", 864, "\"", 923, 2);
            WriteAttributeValue("", 871, "/Vendor/ChoosePaidSubSubCategories/", 871, 35, true);
#line 11 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 906, ViewBag.VendorID, 906, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">Choose Paid Sub Sub Categories</a></li>\r\n            <li");
            BeginWriteAttribute("class", " class=\"", 981, "\"", 1027, 1);
#line 12 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 989, ViewBag.ChoosePaidSubSubSubCategories, 989, 38, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><a");
            BeginWriteAttribute("href", " href=\"", 1031, "\"", 1093, 2);
            WriteAttributeValue("", 1038, "/Vendor/ChoosePaidSubSubSubCategories/", 1038, 38, true);
#line 12 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1076, ViewBag.VendorID, 1076, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">Choose Paid Sub Sub Sub Categories</a></li>\r\n            <li");
            BeginWriteAttribute("class", " class=\"", 1155, "\"", 1186, 1);
#line 13 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1163, ViewBag.ChoosePaidTags, 1163, 23, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><a");
            BeginWriteAttribute("href", " href=\"", 1190, "\"", 1237, 2);
            WriteAttributeValue("", 1197, "/Vendor/ChoosePaidTags/", 1197, 23, true);
#line 13 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1220, ViewBag.VendorID, 1220, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">Choose Paid Tags</a></li>\r\n            <li");
            BeginWriteAttribute("class", " class=\"", 1281, "\"", 1305, 1);
#line 14 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1289, ViewBag.Timings, 1289, 16, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><a");
            BeginWriteAttribute("href", " href=\"", 1309, "\"", 1349, 2);
            WriteAttributeValue("", 1316, "/Vendor/Timings/", 1316, 16, true);
#line 14 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1332, ViewBag.VendorID, 1332, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">Timings</a></li>\r\n            <li");
            BeginWriteAttribute("class", " class=\"", 1384, "\"", 1409, 1);
#line 15 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1392, ViewBag.Location, 1392, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><a");
            BeginWriteAttribute("href", " href=\"", 1413, "\"", 1454, 2);
            WriteAttributeValue("", 1420, "/Vendor/Location/", 1420, 17, true);
#line 15 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1437, ViewBag.VendorID, 1437, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">Location</a></li>\r\n            <li");
            BeginWriteAttribute("class", " class=\"", 1490, "\"", 1519, 1);
#line 16 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1498, ViewBag.PersonalInfo, 1498, 21, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><a");
            BeginWriteAttribute("href", " href=\"", 1523, "\"", 1568, 2);
            WriteAttributeValue("", 1530, "/Vendor/PersonalInfo/", 1530, 21, true);
#line 16 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1551, ViewBag.VendorID, 1551, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">Personal Info</a></li>\r\n            <li");
            BeginWriteAttribute("class", " class=\"", 1609, "\"", 1635, 1);
#line 17 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1617, ViewBag.Documents, 1617, 18, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><a");
            BeginWriteAttribute("href", " href=\"", 1639, "\"", 1681, 2);
            WriteAttributeValue("", 1646, "/Vendor/Documents/", 1646, 18, true);
#line 17 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1664, ViewBag.VendorID, 1664, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">Documents</a></li>\r\n            <li");
            BeginWriteAttribute("class", " class=\"", 1718, "\"", 1743, 1);
#line 18 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1726, ViewBag.BankInfo, 1726, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><a");
            BeginWriteAttribute("href", " href=\"", 1747, "\"", 1788, 2);
            WriteAttributeValue("", 1754, "/Vendor/BankInfo/", 1754, 17, true);
#line 18 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1771, ViewBag.VendorID, 1771, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">Bank Info.</a></li>\r\n            <li");
            BeginWriteAttribute("class", " class=\"", 1826, "\"", 1849, 1);
#line 19 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1834, ViewBag.Images, 1834, 15, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><a");
            BeginWriteAttribute("href", " href=\"", 1853, "\"", 1892, 2);
            WriteAttributeValue("", 1860, "/Vendor/Images/", 1860, 15, true);
#line 19 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1875, ViewBag.VendorID, 1875, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">Images</a></li>\r\n            <li");
            BeginWriteAttribute("class", " class=\"", 1926, "\"", 1954, 1);
#line 20 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1934, ViewBag.ContactInfo, 1934, 20, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><a");
            BeginWriteAttribute("href", " href=\"", 1958, "\"", 2002, 2);
            WriteAttributeValue("", 1965, "/Vendor/ContactInfo/", 1965, 20, true);
#line 20 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 1985, ViewBag.VendorID, 1985, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">Contact Info.</a></li>\r\n            <li");
            BeginWriteAttribute("class", " class=\"", 2043, "\"", 2063, 1);
#line 21 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 2051, ViewBag.SEO, 2051, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><a");
            BeginWriteAttribute("href", " href=\"", 2067, "\"", 2103, 2);
            WriteAttributeValue("", 2074, "/Vendor/SEO/", 2074, 12, true);
#line 21 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 2086, ViewBag.VendorID, 2086, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">SEO</a></li>\r\n            <li");
            BeginWriteAttribute("class", " class=\"", 2134, "\"", 2159, 1);
#line 22 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 2142, ViewBag.Keywords, 2142, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><a");
            BeginWriteAttribute("href", " href=\"", 2163, "\"", 2204, 2);
            WriteAttributeValue("", 2170, "/Vendor/Keywords/", 2170, 17, true);
#line 22 "/Users/devuser/Desktop/LorvaDor/LorvaDor/LorvaDor/Views/Shared/VendorSubNav.cshtml"
WriteAttributeValue("", 2187, ViewBag.VendorID, 2187, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">Keywords / Tags</a></li>\r\n        </ul>\r\n    </div>\r\n\r\n</div>\r\n\r\n\r\n");
        }
        #pragma warning restore 1998
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
