/*
 * Renders a list of blogs as clickable HTML cards, each showing a card image, the blog name, the
 * author's first and last name, and the date added. Each card's onclick attribute calls a page
 * script with seven blog fields. JsStringValue encodes each field for JavaScript, and the
 * attribute writer then HTML-encodes it. The visible text is only HTML-encoded through Write. The
 * loop counter i gives each card a dvShow_ id, so the ids are unique within one rendering.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    /// <summary>
    /// Each attribute pairs a SHA1 hash with a view path, one for the list view and one for the
    /// shared imports.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c83528ea0c28f54cf20ce6d947e377e0d670104", @"/Views/Blogs/_ManageBlogList.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"afadda2d523a048fb77b5ee3c174166ddf2c3650", @"/Views/_ViewImports.cshtml")]
    public class Views_Blogs__ManageBlogList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<System.Collections.Generic.List<TalvoNor.DatabaseModels.Blog>>
    {
        /// <summary>
        /// Everything is written straight to the page output in model order, and nothing is
        /// awaited, so the task has finished when the method returns.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Model must not be null. An empty list renders nothing.
            if (Model.Count > 0)
            {
                // Index for the dvShow_ ids, starting at 0, so the first card gets dvShow_0.
                int i = 0;
                foreach (var item in Model)
                {
                    WriteLiteral("        <div");
                    // The arguments are the attribute name, the prefix and its position, the
                    // suffix and its position, and the number of values that follow. Only the
                    // prefix, the values and the suffix reach the output. For example, with i at 2
                    // this writes id="dvShow_2".
                    BeginWriteAttribute("id", " id=\"", 143, "\"", 161, 2);
                    // A true last argument marks the value as literal, so it is written without
                    // encoding.
                    WriteAttributeValue("", 148, "dvShow_", 148, 7, true);
        #nullable restore
#line 3 "/Views/Blogs/_ManageBlogList.cshtml"
// The value is not literal, so it is encoded, but an int holds no characters that encoding
// changes.
WriteAttributeValue("", 155, i, 155, 6, false);

        #line default
        #line hidden
        #nullable disable
                    EndWriteAttribute();
                                                                                                    WriteLiteral(" style=\"cursor:pointer;\"");
                    // The count of 15 covers every part written before EndWriteAttribute: the
                    // opening call text, seven values, six separators and the closing parenthesis.
                    // Keep it in step when an argument is added or removed.
                    BeginWriteAttribute("onclick", " onclick=\"", 186, "\"", 389, 15);
                    // Arguments go in this order: URL, name, card image, first name, last name,
                    // date, short description. The script function must take them in the same
                    // order.
                    WriteAttributeValue("", 196, "getBlogDataAndPopulateInCkEditor('", 196, 34, true);
        #nullable restore
#line 3 "/Views/Blogs/_ManageBlogList.cshtml"
// Each argument is JavaScript-encoded first. Because the part is not marked literal, it is then
// HTML-encoded again when written into the attribute.
WriteAttributeValue("", 230, JsStringValue(item.BlogUrl), 230, 13, false);

        #line default
        #line hidden
        #nullable disable
                    // The literal "','" closes one quoted argument and opens the next. Because it
                    // is literal, its quotes stay unencoded, while quotes inside values have
                    // already been escaped by JsStringValue.
                    WriteAttributeValue("", 243, "','", 243, 3, true);
        #nullable restore
#line 3 "/Views/Blogs/_ManageBlogList.cshtml"
WriteAttributeValue("", 246, JsStringValue(item.BlogName), 246, 14, false);

        #line default
        #line hidden
        #nullable disable
                    WriteAttributeValue("", 260, "','", 260, 3, true);
        #nullable restore
#line 3 "/Views/Blogs/_ManageBlogList.cshtml"
// A null field makes JsStringValue return null, and a null value writes nothing here. For example,
// a missing card image gives '' as the third argument.
WriteAttributeValue("", 263, JsStringValue(item.CardImage), 263, 15, false);

        #line default
        #line hidden
        #nullable disable
                    WriteAttributeValue("", 278, "','", 278, 3, true);
        #nullable restore
#line 3 "/Views/Blogs/_ManageBlogList.cshtml"
// Registration must be non-null for every blog, or rendering throws here.
WriteAttributeValue("", 281, JsStringValue(item.Registration.FirstName), 281, 28, false);

        #line default
        #line hidden
        #nullable disable
                    WriteAttributeValue("", 309, "','", 309, 3, true);
        #nullable restore
#line 3 "/Views/Blogs/_ManageBlogList.cshtml"
WriteAttributeValue("", 312, JsStringValue(item.Registration.LastName), 312, 27, false);

        #line default
        #line hidden
        #nullable disable
                    WriteAttributeValue("", 339, "','", 339, 3, true);
        #nullable restore
#line 3 "/Views/Blogs/_ManageBlogList.cshtml"
// The text comes from ToString on the date value. For a date type this follows the server's
// current culture, so the script receives that format.
WriteAttributeValue("", 342, JsStringValue(item.DateOfAddition), 342, 20, false);

        #line default
        #line hidden
        #nullable disable
                    WriteAttributeValue("", 362, "','", 362, 3, true);
        #nullable restore
#line 3 "/Views/Blogs/_ManageBlogList.cshtml"
WriteAttributeValue("", 365, JsStringValue(item.ShortDescription), 365, 22, false);

        #line default
        #line hidden
        #nullable disable
                    // The final "')" closes the last argument and the call. The suffix then adds
                    // the closing double quote, giving
                    // onclick="getBlogDataAndPopulateInCkEditor('…',…,'…')".
                    WriteAttributeValue("", 387, "')", 387, 2, true);
                    EndWriteAttribute();
                    // The card image sits in a col-md-3 column and the text in col-md-9, together
                    // filling the twelve-column row.
                    WriteLiteral(" >\r\n            <div class=\"blog-lists\" style=\"padding: 20px;border: 1px solid #d0cdcd;border-radius: 8px;margin-top:15px;\">\r\n                \r\n                <div class=\"row\">\r\n                    <div class=\"col-md-3\">\r\n                        <div class=\"card-header\">\r\n                            <img style=\"height:auto;width:100%\"");
                    // With a single value, a null CardImage drops the whole src attribute rather
                    // than writing an empty one.
                    BeginWriteAttribute("src", " src=\"", 727, "\"", 748, 1);
        #nullable restore
#line 12 "/Views/Blogs/_ManageBlogList.cshtml"
// This value is HTML-encoded only, which is enough inside a plain attribute.
WriteAttributeValue("", 733, item.CardImage, 733, 15, false);

        #line default
        #line hidden
        #nullable disable
                    EndWriteAttribute();
                                                                                       WriteLiteral(" />\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"col-md-9\">\r\n                        <div class=\"card-content\" style=\"text-align:left\">\r\n                            <h3 class=\"NameFilter\" style=\"font-size:16px;font-weight:600\">");
        #nullable restore
#line 17 "/Views/Blogs/_ManageBlogList.cshtml"
                                                                                   // Write only HTML-encodes the name here. The onclick
                                                                                   // copy is also JavaScript-encoded.
                                                                                   Write(item.BlogName);

        #line default
        #line hidden
        #nullable disable
                    WriteLiteral("</h3>\r\n                            <h4 style=\"font-size:14px;font-weight:100\">");
        #nullable restore
#line 18 "/Views/Blogs/_ManageBlogList.cshtml"
                                                                  // Write HTML-encodes each name part, and a null part
                                                                  // writes nothing.
                                                                  Write(item.Registration.FirstName);

        #line default
        #line hidden
        #nullable disable
                    WriteLiteral(" ");
        #nullable restore
#line 18 "/Views/Blogs/_ManageBlogList.cshtml"
                                                                                       Write(item.Registration.LastName);

        #line default
        #line hidden
        #nullable disable
                    WriteLiteral(" | ");
        #nullable restore
#line 18 "/Views/Blogs/_ManageBlogList.cshtml"
                                                                                                                        // This is shown with the same ToString text that the
                                                                                                                        // onclick call receives.
                                                                                                                        Write(item.DateOfAddition);

        #line default
        #line hidden
        #nullable disable
                    // This closes the four divs opened for the card, ending with the outer dvShow_
                    // div.
                    WriteLiteral("</h4>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n");
        #nullable restore
#line 24 "/Views/Blogs/_ManageBlogList.cshtml"
                    // Incremented once per card, so each id in this list stays unique.
                    i++;
                }
            }

        #line default
        #line hidden
        #nullable disable
        }
        #pragma warning restore 1998
        private static string JsStringValue(object value)
        {
            return value == null ? null : global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(value.ToString());
        }
        /// <summary>
        /// This property and the four below have private setters. They are filled by the view
        /// activator, through the inject attribute, before ExecuteAsync runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<System.Collections.Generic.List<TalvoNor.DatabaseModels.Blog>> Html { get; private set; }
    }
}
#pragma warning restore 1591
