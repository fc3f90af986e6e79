using Microsoft.AspNetCore.Razor.Hosting;

// The generated views in this folder, registered under the paths their .cshtml had, so the view engine finds them.
[assembly: RazorCompiledItem(typeof(AspNetCore.Views_Shared_VendorSubNav), "mvc.1.0.view", "/Views/Shared/VendorSubNav.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCore.Views_Blogs__ManageBlogList), "mvc.1.0.view", "/Views/Blogs/_ManageBlogList.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCore.Views_Guides__guidesListing), "mvc.1.0.view", "/Views/Guides/_guidesListing.cshtml")]
