/*
 * Marks MVC endpoints with an authorization filter that does nothing: TypeFilterAttribute creates
 * ProRequirementDISABLEDFilter, whose OnAuthorization never sets context.Result, so this filter
 * never blocks a request.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;



namespace WeldeNex
{
    public class ProRequirementDISABLEDAttribute : TypeFilterAttribute
    {
        public ProRequirementDISABLEDAttribute() : base(typeof(ProRequirementDISABLEDFilter))
        {   
        }
    }

    public class ProRequirementDISABLEDFilter : IAuthorizationFilter
    {
        public ProRequirementDISABLEDFilter()
        {
        }

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            //Do nothing
        }
    }
}
