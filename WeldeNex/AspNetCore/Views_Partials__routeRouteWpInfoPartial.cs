/*
 * Renders the waypoint info panel. A dark card holds a row of buttons, each calling a client-side
 * route function, and the waypoint tabs partial sits under them. The output is built in three
 * steps: an opening literal, the awaited partial, then a closing literal.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using WeldeNex;
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b449f846d8b851536ecc0eb2f1abdfc93bf8bee2", @"/Views/Partials/_routeRouteWpInfoPartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__routeRouteWpInfoPartial : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// The order of the steps matters. The partial has to be written between the two literals
        /// so that the tabs end up inside the card body.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Some buttons call the same function with different arguments: routeSetAlt gets 0 or
            // 3, and routeSetCrs gets 0 or 1. Those functions must exist on the client page, or
            // clicking the buttons will fail there. The text-center div is closed here, but
            // wp-container, wp-info, card and card-body are left open for the partial and the
            // closing literal.
            WriteLiteral(@"<div id=""wp-container"">
    <div id=""wp-info"" style=""width:100%; height:100%"">
        <div class=""card bg-dark"">
            <div class=""card-body"">                
                <div class=""text-center"" style=""width:100%;"">
                    <button type=""button"" class=""btn btn-outline-primary"" onclick=""routeSetAlt(0);"">ALT</button>
                    <button type=""button"" class=""btn btn-outline-primary"" onclick=""routeSetAlt(3);"">ALT+VS</button>
                    <button type=""button"" class=""btn btn-outline-primary"" onclick=""routeSetHdg();"">HDG</button>
                    <button type=""button"" class=""btn btn-outline-primary"" onclick=""routeSetCrs(0);"">CRS</button>
                    <button type=""button"" class=""btn btn-outline-primary"" onclick=""routeSetCrs(1);"">SYNC CRS</button>
                    <button type=""button"" class=""btn btn-outline-primary"" onclick=""routeSetDestination();"">NEW DEST</button>
                    <button type=""button"" class=""btn btn-outline-primary"" onclick=""routeShowWpOnMap();"">SHOW MAP</button>
                    <button type=""button"" class=""btn btn-outline-primary"" onclick=""routeGoTo();"">START</button>
                </div>
                <br />

");
            // This call is awaited, so the partial's markup is fully written before the closing
            // tags that follow.
            await Html.RenderPartialAsync("~/Views/Partials/_routeWaypointTabsPartial.cshtml");
            // These four closing tags match the four divs left open by the first literal. Changing
            // the nesting in one place means changing the other too.
            WriteLiteral("            </div>\r\n        </div>\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The Html helper injected here is the one that renders the tabs partial above.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
