// Stand-in for the admin sign-in, which was not shipped: it checks the posted user name and
// password against AdminLogin in appsettings.json and sets the session value "admin" that the
// other controllers look for.
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace LorvaDor.Controllers
{
    [Area("Admin")]
    public class HomeController : Controller
    {
        private readonly IConfiguration _configuration;
        public HomeController(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public IActionResult Login()
        {
            return View();
        }

        [HttpPost]
        public IActionResult Login(string UserName, string Password)
        {
            if (!string.IsNullOrEmpty(UserName) && UserName == _configuration["AdminLogin:UserName"] && Password == _configuration["AdminLogin:Password"])
            {
                HttpContext.Session.SetString("admin", UserName);
                return RedirectToAction("GetCategories", "Category");
            }
            ViewData["Message"] = "Wrong user name or password.";
            return View();
        }
    }
}
