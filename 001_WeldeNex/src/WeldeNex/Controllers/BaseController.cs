using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System;
using static WeldeNex.Models.aviatorContext;

namespace WeldeNex.Controllers
{
    public class BaseController : Controller
    {
        public SkSc_Session aviator_session;

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            string controller = (string)this.RouteData.Values["controller"];
            string action = (string)this.RouteData.Values["action"];
            string session = HttpContext.Session.GetString("Aviator_Session");
            
            if (String.IsNullOrEmpty(session))
            {
                aviator_session = new SkSc_Session();
                if (SkSc_Sessions.AddSession(aviator_session))
                {
                    HttpContext.Session.SetString("Aviator_Session", aviator_session.key);
                }
                else
                {
                    context.Result = new RedirectResult(Url.Action("Index", "Error", new { id = 3 }));
                    return;
                }
            }
            else
                aviator_session = SkSc_Sessions.GetSession(session);

            // security
            if (SkScConfig.licenseValid == false && controller.ToLower() != "error")
                if(controller.ToLower() != "home" || action.ToLower() != "index")
                    context.Result = new RedirectResult(Url.Action("Index", "Error", new { id = 1 }));
        }
    }
}
