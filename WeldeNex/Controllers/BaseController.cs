/*
 * Acts as the base class for controllers that need a session. Before each action it links the
 * browser session to an SkSc_Session, creating and registering one on the first visit. It
 * redirects to the error page when registration fails or the license is not valid.
 * RenderViewToStringAsync renders a view to a string for callers that need HTML outside a normal
 * response.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.IO;
using System.Threading.Tasks;
using static WeldeNex.Models.aviatorContext;

namespace WeldeNex.Controllers
{
    public class BaseController : Controller
    {
        public SkSc_Session aviator_session;

        /// <summary>
        /// While the license is not valid, only the Error controller and Home/Index pass; every
        /// other action is redirected to error id 1. The names are compared in lowercase, so case
        /// does not matter.
        /// </summary>
        public override void OnActionExecuting(ActionExecutingContext context)
        {
            string controller = (string)this.RouteData.Values["controller"];
            string action = (string)this.RouteData.Values["action"];
            string session = HttpContext.Session.GetString("Aviator_Session");
            
            // With no stored key, a new session is registered and its key is saved for later
            // requests to look up. If AddSession returns false, the request goes to error id 3 and
            // the license check is skipped.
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

        /// <summary>Renders the view at an absolute path, without layout, with model as its Model.</summary>
        [NonAction]
        public async Task<string> RenderViewToStringAsync(string viewPath, object model)
        {
            var engine = HttpContext.RequestServices.GetRequiredService<ICompositeViewEngine>();
            // EnsureSuccessful throws when no view exists at the path; the view is looked up as a
            // partial (isMainPage false).
            var view = engine.GetView(null, viewPath, false).EnsureSuccessful(null).View;
            using (var writer = new StringWriter())
            {
                // The new dictionary starts from this controller's ViewData, with only Model
                // replaced.
                var viewData = new ViewDataDictionary(ViewData) { Model = model };
                await view.RenderAsync(new ViewContext(ControllerContext, view, viewData, TempData, writer, new HtmlHelperOptions()));
                return writer.ToString();
            }
        }
    }
}
