using Microsoft.AspNetCore.Mvc;

// For more information on enabling MVC for empty projects, visit https://go.microsoft.com/fwlink/?LinkID=397860

namespace WeldeNex.Controllers
{
    // This is a basic testbed to do quick tests of the BASE CONTROLLER OBJECT

    public class TestController : BaseController
    {
        /// <summary>
        /// Renders the default view with no view data.
        /// </summary>
        public IActionResult Index()
        {

            return View();

        }


    }
}
