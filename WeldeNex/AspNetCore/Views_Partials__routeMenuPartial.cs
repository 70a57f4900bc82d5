/*
 * Renders a centred column of large buttons and contains no server logic or state. Each button's
 * onclick calls a page-level script function by name. The actions are editing and clearing the
 * route, saving the flight plan under a name, getting it from or sending it to the aircraft,
 * reloading FMS files, finding an airport, and switching VS descend on or off. Renaming any of
 * those client functions requires updating the matching onclick strings here.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "/Views/Partials/_routeMenuPartial.cshtml"
    using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"ec4ad0f4ead14a4fbb928fa062352fbb9d4d929b", @"/Views/Partials/_routeMenuPartial.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__routeMenuPartial : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // Horizontal rules split the buttons into groups: route editing, saving, aircraft
            // transfer, file reload, airport search and vertical speed.
            WriteLiteral(@"<br />
<div class=""text-center"" style=""width:100%;"">
    <button type=""button"" class=""btn btn-lg btn-success"" onclick=""route_EditRoute();"">EDIT ROUTE</button>
    <button type=""button"" class=""btn btn-lg btn-success"" onclick=""route_ClearRoute();"">CLEAR ROUTE</button>
    <hr />
    <button type=""button"" class=""btn btn-lg btn-success"" onclick=""saveFPLas();"">SAVE FPL AS...</button>
    <hr />
    <button type=""button"" class=""btn btn-lg btn-success"" onclick=""loadFPLfromFMC();"">GET FPL FROM AIRCRAFT</button>
    <button type=""button"" class=""btn btn-lg btn-success"" onclick=""sendFPLtoFMC();"">SEND FPL TO AIRCRAFT</button>
    <hr />
    <button type=""button"" class=""btn btn-lg btn-success"" onclick=""route_Scan4Fpl();"">RELOAD FMS FILES</button>
    <hr />
    <button type=""button"" class=""btn btn-lg btn-success"" onclick=""showAirportList();"">FIND AIRPORT</button>
    <hr />
    <button type=""button"" class=""btn btn-lg btn-success"" onclick=""experimental_vs_descend(1);"">VS DESCEND ON</button>
    <button type=");
            // VS DESCEND ON passes 1 to experimental_vs_descend, while OFF calls a separate
            // function with no argument.
            WriteLiteral("\"button\" class=\"btn btn-lg btn-success\" onclick=\"experimental_vs_descend_off();\">VS DESCEND OFF</button>\r\n\r\n");
            WriteLiteral("</div>\r\n<br />");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
