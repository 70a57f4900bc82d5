using Microsoft.AspNetCore.Mvc;

// For more information on enabling MVC for empty projects, visit https://go.microsoft.com/fwlink/?LinkID=397860

namespace WeldeNex.Controllers
{
    // This is used to actually START A NEW FLIGHT

    public class StartController : BaseController
    {
        // GET: /<controller>/

        readonly object _lock = new object();

        /// <summary>
        /// BackOnly and Title are read by the shared layout to show only a back button and the page
        /// heading.
        /// </summary>
        public IActionResult Index()
        {
            ViewData["BackOnly"] = "YES";
            TempData["Title"] = "START NEW FLIGHT";

            return View();
            
        }
    }
}
