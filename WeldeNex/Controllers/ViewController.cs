using Microsoft.AspNetCore.Mvc;

// For more information on enabling MVC for empty projects, visit https://go.microsoft.com/fwlink/?LinkID=397860

namespace WeldeNex.Controllers
{
    // This is used for the VIEW MANAGER

    public class ViewController : BaseController
    {
        // GET: /<controller>/

        readonly object _lock = new object();

        /// <summary>
        /// Sets the same layout flags as StartController, with the view manager title.
        /// </summary>
        public IActionResult Index()
        {
            ViewData["BackOnly"] = "YES";
            TempData["Title"] = "VIEW MANAGER";

            return View();
            
        }
    }
}
