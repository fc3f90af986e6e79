#pragma checksum "/Views/Guides/_guidesListing.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "ecf85b99b4f64518a61d1b03dbb290fdc0b4aa09"
#pragma warning disable 1591
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line 1 "/_ViewImports.cshtml"
using LorvaDor;

#line default
#line hidden
#line 2 "/_ViewImports.cshtml"
using LorvaDor.CommonFunctions;

#line default
#line hidden
#line 3 "/_ViewImports.cshtml"
using LorvaDor.Models;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"ecf85b99b4f64518a61d1b03dbb290fdc0b4aa09", @"/Views/Guides/_guidesListing.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"afadda2d523a048fb77b5ee3c174166ddf2c3650", @"/Views/_ViewImports.cshtml")]
    public class Views_Guides__guidesListing : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<System.Collections.Generic.List<TalvoNor.DatabaseModels.Guides>>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n\r\n<table id=\"guideListTable\" class=\"datatables table table-striped table-no-bordered table-hover\" cellspacing=\"0\" width=\"100%\" style=\"width:100%\">\r\n    <thead>\r\n        <tr>\r\n            <th>Guide Info</th>\r\n            <th>Action</th>\r\n        </tr>\r\n    </thead>\r\n    <tbody>\r\n");
#line 16 "/Views/Guides/_guidesListing.cshtml"
            int i = 1;
            int trash = (int)Constants.GuideStatus.Trashed;
            int rework = (int)Constants.GuideStatus.Rework;
            int publish = (int)Constants.GuideStatus.Published;
            int reject = (int)Constants.GuideStatus.Rejected;

#line default
#line hidden
#line 21 "/Views/Guides/_guidesListing.cshtml"
             foreach (var item in Model)
            {
                if (item.Status != (int)Constants.GuideStatus.Created || item.registration.RegistrationType == (int)Constants.GuideUserType.Admin) //Admin
                {

#line default
#line hidden
#line 23 "/Views/Guides/_guidesListing.cshtml"
                     if (item.Status != (int)Constants.GuideStatus.Trashed || item.registration.RegistrationType == (int)Constants.GuideUserType.Admin)
                    {

#line default
#line hidden
                WriteLiteral("                <tr>\r\n                    <td style=\"vertical-align: middle;cursor:pointer;padding:24px !important;\"");
                BeginWriteAttribute("onclick", " onclick=\"", 1435, "\"", 1485, 3);
                WriteAttributeValue("", 1445, "loadGuideDetailInEditMode(", 1445, 26, true);
#line 25 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 1471, item.GuideId, 1471, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 1484, ")", 1484, 1, true);
                EndWriteAttribute();
                WriteLiteral(">\r\n\r\n\r\n                        <p style=\"line-height:1.0;font-size:18px;margin-top: 18px;\">\r\n");
#line 28 "/Views/Guides/_guidesListing.cshtml"
                             if (item.GuideTitle == "")
                            {

#line default
#line hidden
                WriteLiteral("                                <span style=\"font-weight:400\">Untitled</span>\r\n");
#line 30 "/Views/Guides/_guidesListing.cshtml"
                            }
                            else
                            {

#line default
#line hidden
                WriteLiteral("                                <span style=\"font-weight:400\">");
#line 32 "/Views/Guides/_guidesListing.cshtml"
                                                         Write(item.GuideTitle);

#line default
#line hidden
                WriteLiteral(" </span>\r\n");
#line 33 "/Views/Guides/_guidesListing.cshtml"
                            }

#line default
#line hidden
                WriteLiteral("                            <small style=\"font-size:14px;\">&nbsp;&nbsp; - ");
#line 34 "/Views/Guides/_guidesListing.cshtml"
                                                                Write(item.registration.FullName);

#line default
#line hidden
                WriteLiteral("</small>\r\n                        </p>\r\n\r\n                        <br>\r\n");
#line 37 "/Views/Guides/_guidesListing.cshtml"
                         if (item.registration.RegistrationType == (int)Constants.GuideUserType.Admin)
                        {

#line default
#line hidden
                WriteLiteral("                            <button class=\"btn btn-xs btn-primary btn-round\">");
#line 39 "/Views/Guides/_guidesListing.cshtml"
                                                                       Write(Constants.GuideUserType.Admin);

#line default
#line hidden
                WriteLiteral("</button>\r\n");
#line 40 "/Views/Guides/_guidesListing.cshtml"
                        }
                        else if (item.registration.RegistrationType == (int)Constants.GuideUserType.Business)
                        {

#line default
#line hidden
                WriteLiteral("                            <button class=\"btn btn-xs btn-primary btn-round\">");
#line 42 "/Views/Guides/_guidesListing.cshtml"
                                                                       Write(Constants.GuideUserType.Business);

#line default
#line hidden
                WriteLiteral("</button>\r\n");
#line 43 "/Views/Guides/_guidesListing.cshtml"
                        }
                        else if (item.registration.RegistrationType == (int)Constants.GuideUserType.PracticeAdmin)
                        {

#line default
#line hidden
                WriteLiteral("                            <button class=\"btn btn-xs btn-primary btn-round\">");
#line 45 "/Views/Guides/_guidesListing.cshtml"
                                                                       Write(Constants.GuideUserType.PracticeAdmin);

#line default
#line hidden
                WriteLiteral("</button>\r\n");
#line 46 "/Views/Guides/_guidesListing.cshtml"
                        }
                        else
                        {

#line default
#line hidden
                WriteLiteral("                            <button class=\"btn btn-xs btn-primary btn-round\">");
#line 48 "/Views/Guides/_guidesListing.cshtml"
                                                                       Write(Constants.GuideUserType.Professional);

#line default
#line hidden
                WriteLiteral("</button>\r\n");
#line 49 "/Views/Guides/_guidesListing.cshtml"
                        }

#line default
#line hidden
                WriteLiteral("\r\n                    </td>\r\n\r\n                    <td style=\"vertical-align: middle;\">\r\n");
#line 54 "/Views/Guides/_guidesListing.cshtml"
                         if (item.Status == (int)Constants.GuideStatus.Created)
                        {

#line default
#line hidden
                WriteLiteral("                            <div class=\"dropdown\">\r\n                                <button class=\"btn btn-danger btn-round btn-simple btn-fab\" data-toggle=\"dropdown\" aria-expanded=\"false\"><i class=\"material-icons\">more_vert</i><div class=\"ripple-container\"></div></button>\r\n                                <ul class=\"dropdown-menu dropdown-menu-right\" style=\"padding-left:12px;padding-right:12px;\">\r\n                                    <li><button class=\"btn btn-block btn-warning btn-sm\" style=\"text-align:start;\"");
                BeginWriteAttribute("onclick", " onclick=\"", 4178, "\"", 4228, 3);
                WriteAttributeValue("", 4188, "loadGuideDetailInEditMode(", 4188, 26, true);
#line 59 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 4214, item.GuideId, 4214, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 4227, ")", 4227, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">edit</i>&nbsp;&nbsp;&nbsp;&nbsp;Edit</button></li>\r\n                                    <li>\r\n                                        <button class=\"btn btn-block btn-danger btn-sm\" style=\"text-align:start\"");
                BeginWriteAttribute("onclick", " onclick=\"", 4504, "\"", 4563, 6);
                WriteAttributeValue("", 4514, "updateStatusofGuide(", 4514, 20, true);
#line 61 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 4534, item.GuideId, 4534, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 4547, ",", 4547, 1, true);
#line 61 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue(" ", 4548, trash, 4549, 12, false);

#line default
#line hidden
                WriteAttributeValue("", 4561, ")", 4561, 1, true);
                WriteAttributeValue(" ", 4562, "", 4563, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">delete</i>&nbsp;&nbsp;&nbsp;&nbsp;Trash</button>\r\n                                    </li>\r\n                                    <li><button class=\"btn btn-block btn-info btn-sm\" style=\"text-align:start\"");
                BeginWriteAttribute("onclick", " onclick=\"", 4836, "\"", 4888, 5);
                WriteAttributeValue("", 4846, "PreviewofGuide(", 4846, 15, true);
#line 63 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 4861, item.GuideId, 4861, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 4874, ",", 4874, 1, true);
#line 63 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 4875, item.Status, 4875, 12, false);

#line default
#line hidden
                WriteAttributeValue("", 4887, ")", 4887, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">airplay</i>&nbsp;&nbsp;&nbsp;&nbsp;Preview</button></li>\r\n                                </ul>\r\n                            </div>\r\n");
#line 66 "/Views/Guides/_guidesListing.cshtml"
                        }

#line default
#line hidden
                WriteLiteral("\r\n");
#line 68 "/Views/Guides/_guidesListing.cshtml"
                         if (item.Status == (int)Constants.GuideStatus.Submitted)
                        {

#line default
#line hidden
                WriteLiteral("                            <div class=\"dropdown\">\r\n                                <button class=\"btn btn-danger btn-round btn-simple btn-fab\" data-toggle=\"dropdown\" aria-expanded=\"false\"><i class=\"material-icons\">more_vert</i><div class=\"ripple-container\"></div></button>\r\n                                <ul class=\"dropdown-menu dropdown-menu-right\" style=\"padding-left:12px;padding-right:12px;\">\r\n                                    <li><button class=\"btn btn-block btn-warning btn-sm\" style=\"text-align:start;\"");
                BeginWriteAttribute("onclick", " onclick=\"", 5779, "\"", 5837, 5);
                WriteAttributeValue("", 5789, "updateStatusofGuide(", 5789, 20, true);
#line 73 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 5809, item.GuideId, 5809, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 5822, ",", 5822, 1, true);
#line 73 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 5823, rework, 5823, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 5836, ")", 5836, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">edit</i>&nbsp;&nbsp;&nbsp;&nbsp;Rework</button></li>\r\n                                    <li><button class=\"btn btn-block btn-danger btn-sm\" style=\"text-align:start\"");
                BeginWriteAttribute("onclick", " onclick=\"", 6073, "\"", 6133, 5);
                WriteAttributeValue("", 6083, "updateStatusofGuide(", 6083, 20, true);
#line 74 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 6103, item.GuideId, 6103, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 6116, ",", 6116, 1, true);
#line 74 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 6117, reject, 6117, 15, false);

#line default
#line hidden
                WriteAttributeValue("", 6132, ")", 6132, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">thumb_down</i>&nbsp;&nbsp;&nbsp;&nbsp;Reject</button></li>\r\n                                    <li><button class=\"btn btn-block btn-success btn-sm\" style=\"text-align:start\"");
                BeginWriteAttribute("onclick", " onclick=\"", 6376, "\"", 6437, 5);
                WriteAttributeValue("", 6386, "updateStatusofGuide(", 6386, 20, true);
#line 75 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 6406, item.GuideId, 6406, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 6419, ",", 6419, 1, true);
#line 75 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 6420, publish, 6420, 16, false);

#line default
#line hidden
                WriteAttributeValue("", 6436, ")", 6436, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">publish</i>&nbsp;&nbsp;&nbsp;&nbsp;Publish</button></li>\r\n                                    <li><button class=\"btn btn-block btn-info btn-sm\" style=\"text-align:start\"");
                BeginWriteAttribute("onclick", " onclick=\"", 6675, "\"", 6727, 5);
                WriteAttributeValue("", 6685, "PreviewofGuide(", 6685, 15, true);
#line 76 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 6700, item.GuideId, 6700, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 6713, ",", 6713, 1, true);
#line 76 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 6714, item.Status, 6714, 12, false);

#line default
#line hidden
                WriteAttributeValue("", 6726, ")", 6726, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">airplay</i>&nbsp;&nbsp;&nbsp;&nbsp;Preview</button></li>\r\n                                </ul>\r\n                            </div>\r\n");
#line 79 "/Views/Guides/_guidesListing.cshtml"
                        }

#line default
#line hidden
#line 80 "/Views/Guides/_guidesListing.cshtml"
                         if (item.Status == (int)Constants.GuideStatus.Published)
                        {

#line default
#line hidden
                WriteLiteral("                            <div class=\"dropdown\">\r\n                                <button class=\"btn btn-danger btn-round btn-simple btn-fab\" data-toggle=\"dropdown\" aria-expanded=\"false\"><i class=\"material-icons\">more_vert</i><div class=\"ripple-container\"></div></button>\r\n                                <ul class=\"dropdown-menu dropdown-menu-right\" style=\"padding-left:12px;padding-right:12px;\">\r\n");
#line 84 "/Views/Guides/_guidesListing.cshtml"
                                     if (item.registration.RegistrationType != (int)Constants.GuideUserType.Admin)
                                    {

#line default
#line hidden
                WriteLiteral("                                        <li><button class=\"btn btn-block btn-warning btn-sm\" style=\"text-align:start;\"");
                BeginWriteAttribute("onclick", " onclick=\"", 7811, "\"", 7869, 5);
                WriteAttributeValue("", 7821, "updateStatusofGuide(", 7821, 20, true);
#line 85 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 7841, item.GuideId, 7841, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 7854, ",", 7854, 1, true);
#line 85 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 7855, rework, 7855, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 7868, ")", 7868, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">edit</i>&nbsp;&nbsp;&nbsp;&nbsp;Rework</button></li>\r\n");
#line 86 "/Views/Guides/_guidesListing.cshtml"
                                    }
                                    else
                                    {

#line default
#line hidden
                WriteLiteral("                                        <li><button class=\"btn btn-block btn-warning btn-sm\" style=\"text-align:start\"");
                BeginWriteAttribute("onclick", " onclick=\"", 8230, "\"", 8280, 3);
                WriteAttributeValue("", 8240, "loadGuideDetailInEditMode(", 8240, 26, true);
#line 88 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 8266, item.GuideId, 8266, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 8279, ")", 8279, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">edit</i>&nbsp;&nbsp;&nbsp;&nbsp;edit</button></li>\r\n                                        <li><button class=\"btn btn-block btn-danger btn-sm\" style=\"text-align:start\"");
                BeginWriteAttribute("onclick", " onclick=\"", 8518, "\"", 8575, 5);
                WriteAttributeValue("", 8528, "updateStatusofGuide(", 8528, 20, true);
#line 89 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 8548, item.GuideId, 8548, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 8561, ",", 8561, 1, true);
#line 89 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 8562, trash, 8562, 12, false);

#line default
#line hidden
                WriteAttributeValue("", 8574, ")", 8574, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">delete</i>&nbsp;&nbsp;&nbsp;&nbsp;Trash</button></li>\r\n");
#line 90 "/Views/Guides/_guidesListing.cshtml"
                                    }

#line default
#line hidden
                WriteLiteral("                                    <li><button class=\"btn btn-block btn-info btn-sm\" style=\"text-align:start\"");
                BeginWriteAttribute("onclick", " onclick=\"", 8849, "\"", 8901, 5);
                WriteAttributeValue("", 8859, "PreviewofGuide(", 8859, 15, true);
#line 91 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 8874, item.GuideId, 8874, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 8887, ",", 8887, 1, true);
#line 91 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 8888, item.Status, 8888, 12, false);

#line default
#line hidden
                WriteAttributeValue("", 8900, ")", 8900, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">airplay</i>&nbsp;&nbsp;&nbsp;&nbsp;Preview</button></li>\r\n                                </ul>\r\n                            </div>\r\n");
#line 94 "/Views/Guides/_guidesListing.cshtml"
                        }

#line default
#line hidden
#line 95 "/Views/Guides/_guidesListing.cshtml"
                         if (item.Status == (int)Constants.GuideStatus.Rejected)
                        {

#line default
#line hidden
                WriteLiteral("                            <div class=\"dropdown\">\r\n                                <button class=\"btn btn-danger btn-round btn-simple btn-fab\" data-toggle=\"dropdown\" aria-expanded=\"false\"><i class=\"material-icons\">more_vert</i><div class=\"ripple-container\"></div></button>\r\n                                <ul class=\"dropdown-menu dropdown-menu-right\" style=\"padding-left:12px;padding-right:12px;\">\r\n");
#line 99 "/Views/Guides/_guidesListing.cshtml"
                                     if (item.registration.RegistrationType != (int)Constants.GuideUserType.Admin)
                                    {

#line default
#line hidden
                WriteLiteral("                                        <li><button class=\"btn btn-block btn-warning btn-sm\" style=\"text-align:start;\"");
                BeginWriteAttribute("onclick", " onclick=\"", 9984, "\"", 10042, 5);
                WriteAttributeValue("", 9994, "updateStatusofGuide(", 9994, 20, true);
#line 100 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 10014, item.GuideId, 10014, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 10027, ",", 10027, 1, true);
#line 100 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 10028, rework, 10028, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 10041, ")", 10041, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">edit</i>&nbsp;&nbsp;&nbsp;&nbsp;Rework</button></li>\r\n");
#line 101 "/Views/Guides/_guidesListing.cshtml"
                                    }
                                    else
                                    {

#line default
#line hidden
                WriteLiteral("                                        <li><button class=\"btn btn-block btn-warning btn-sm\" style=\"text-align:start\"");
                BeginWriteAttribute("onclick", " onclick=\"", 10403, "\"", 10453, 3);
                WriteAttributeValue("", 10413, "loadGuideDetailInEditMode(", 10413, 26, true);
#line 103 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 10439, item.GuideId, 10439, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 10452, ")", 10452, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">edit</i>&nbsp;&nbsp;&nbsp;&nbsp;edit</button></li>\r\n                                        <li><button class=\"btn btn-block btn-danger btn-sm\" style=\"text-align:start\"");
                BeginWriteAttribute("onclick", " onclick=\"", 10691, "\"", 10748, 5);
                WriteAttributeValue("", 10701, "updateStatusofGuide(", 10701, 20, true);
#line 104 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 10721, item.GuideId, 10721, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 10734, ",", 10734, 1, true);
#line 104 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 10735, trash, 10735, 12, false);

#line default
#line hidden
                WriteAttributeValue("", 10747, ")", 10747, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">delete</i>&nbsp;&nbsp;&nbsp;&nbsp;Trash</button></li>\r\n");
#line 105 "/Views/Guides/_guidesListing.cshtml"
                                    }

#line default
#line hidden
                WriteLiteral("                                    <li><button class=\"btn btn-block btn-success btn-sm\" style=\"text-align:start\"");
                BeginWriteAttribute("onclick", " onclick=\"", 11025, "\"", 11086, 5);
                WriteAttributeValue("", 11035, "updateStatusofGuide(", 11035, 20, true);
#line 106 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 11055, item.GuideId, 11055, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 11068, ",", 11068, 1, true);
#line 106 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 11069, publish, 11069, 16, false);

#line default
#line hidden
                WriteAttributeValue("", 11085, ")", 11085, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">publish</i>&nbsp;&nbsp;&nbsp;&nbsp;Publish</button></li>\r\n                                    <li><button class=\"btn btn-block btn-info btn-sm\" style=\"text-align:start\"");
                BeginWriteAttribute("onclick", " onclick=\"", 11324, "\"", 11376, 5);
                WriteAttributeValue("", 11334, "PreviewofGuide(", 11334, 15, true);
#line 107 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 11349, item.GuideId, 11349, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 11362, ",", 11362, 1, true);
#line 107 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 11363, item.Status, 11363, 12, false);

#line default
#line hidden
                WriteAttributeValue("", 11375, ")", 11375, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">airplay</i>&nbsp;&nbsp;&nbsp;&nbsp;Preview</button></li>\r\n                                </ul>\r\n                            </div>\r\n");
#line 110 "/Views/Guides/_guidesListing.cshtml"
                        }

#line default
#line hidden
#line 111 "/Views/Guides/_guidesListing.cshtml"
                         if (item.Status == (int)Constants.GuideStatus.Rework)
                        {

#line default
#line hidden
                WriteLiteral("                            <div class=\"dropdown\">\r\n                                <button class=\"btn btn-danger btn-round btn-simple btn-fab\" data-toggle=\"dropdown\" aria-expanded=\"false\"><i class=\"material-icons\">more_vert</i><div class=\"ripple-container\"></div></button>\r\n                                <ul class=\"dropdown-menu dropdown-menu-right\" style=\"padding-left:12px;padding-right:12px;\">\r\n                                    <li><button class=\"btn btn-block btn-info btn-sm\" style=\"text-align:start\"");
                BeginWriteAttribute("onclick", " onclick=\"", 12259, "\"", 12311, 5);
                WriteAttributeValue("", 12269, "PreviewofGuide(", 12269, 15, true);
#line 115 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 12284, item.GuideId, 12284, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 12297, ",", 12297, 1, true);
#line 115 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 12298, item.Status, 12298, 12, false);

#line default
#line hidden
                WriteAttributeValue("", 12310, ")", 12310, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">airplay</i>&nbsp;&nbsp;&nbsp;&nbsp;Preview</button></li>\r\n                                </ul>\r\n                            </div>\r\n");
#line 118 "/Views/Guides/_guidesListing.cshtml"
                        }

#line default
#line hidden
#line 119 "/Views/Guides/_guidesListing.cshtml"
                         if (item.Status == (int)Constants.GuideStatus.Trashed)
                        {

#line default
#line hidden
                WriteLiteral("                            <div class=\"dropdown\">\r\n                                <button class=\"btn btn-danger btn-round btn-simple btn-fab\" data-toggle=\"dropdown\" aria-expanded=\"false\"><i class=\"material-icons\">more_vert</i><div class=\"ripple-container\"></div></button>\r\n                                <ul class=\"dropdown-menu dropdown-menu-right\" style=\"padding-left:12px;padding-right:12px;\">\r\n");
#line 123 "/Views/Guides/_guidesListing.cshtml"
                                     if (item.registration.RegistrationType != (int)Constants.GuideUserType.Admin)
                                    {

#line default
#line hidden
                WriteLiteral("                                        <li><button class=\"btn btn-block btn-warning btn-sm\" style=\"text-align:start;\"");
                BeginWriteAttribute("onclick", " onclick=\"", 13393, "\"", 13451, 5);
                WriteAttributeValue("", 13403, "updateStatusofGuide(", 13403, 20, true);
#line 124 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 13423, item.GuideId, 13423, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 13436, ",", 13436, 1, true);
#line 124 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 13437, rework, 13437, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 13450, ")", 13450, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">edit</i>&nbsp;&nbsp;&nbsp;&nbsp;Rework</button></li>\r\n");
#line 125 "/Views/Guides/_guidesListing.cshtml"
                                    }
                                    else
                                    {

#line default
#line hidden
                WriteLiteral("                                        <li><button class=\"btn btn-block btn-warning btn-sm\" style=\"text-align:start\"");
                BeginWriteAttribute("onclick", " onclick=\"", 13812, "\"", 13862, 3);
                WriteAttributeValue("", 13822, "loadGuideDetailInEditMode(", 13822, 26, true);
#line 127 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 13848, item.GuideId, 13848, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 13861, ")", 13861, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">edit</i>&nbsp;&nbsp;&nbsp;&nbsp;edit</button></li>\r\n");
#line 128 "/Views/Guides/_guidesListing.cshtml"
                                    }

#line default
#line hidden
                WriteLiteral("                                    <li><button class=\"btn btn-block btn-info btn-sm\" style=\"text-align:start\"");
                BeginWriteAttribute("onclick", " onclick=\"", 14133, "\"", 14185, 5);
                WriteAttributeValue("", 14143, "PreviewofGuide(", 14143, 15, true);
#line 129 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 14158, item.GuideId, 14158, 13, false);

#line default
#line hidden
                WriteAttributeValue("", 14171, ",", 14171, 1, true);
#line 129 "/Views/Guides/_guidesListing.cshtml"
WriteAttributeValue("", 14172, item.Status, 14172, 12, false);

#line default
#line hidden
                WriteAttributeValue("", 14184, ")", 14184, 1, true);
                EndWriteAttribute();
                WriteLiteral("><i class=\"material-icons\" style=\"margin-bottom:2px;font-size:15px;\">airplay</i>&nbsp;&nbsp;&nbsp;&nbsp;Preview</button></li>\r\n                                </ul>\r\n                            </div>\r\n");
#line 132 "/Views/Guides/_guidesListing.cshtml"
                        }

#line default
#line hidden
                WriteLiteral("\r\n                    </td>\r\n                </tr>\r\n");
#line 136 "/Views/Guides/_guidesListing.cshtml"
                    }
                }
                i++;
            }

#line default
#line hidden
            WriteLiteral("    </tbody>\r\n</table>\r\n\r\n");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<List<TalvoNor.DatabaseModels.Guides>> Html { get; private set; }
    }
}
#pragma warning restore 1591
