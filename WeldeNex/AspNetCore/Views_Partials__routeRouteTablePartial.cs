/*
 * Writes a fixed HTML table named routeTable with ten header cells: #, Type, a blank one, Ident,
 * Via, Alt, Hdg, Leg, Dist and ETE. Its body, routeTableBody, starts empty, so rows can only
 * appear if script fills that element later by its id. The page reads no model or server data.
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
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"9edaad5cbdfda127ee3624687df66ee4c686e99c", @"/Views/Partials/_routeRouteTablePartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__routeRouteTablePartial : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // The header classes rtcol1 to rtcol10 give one styling hook per column. If a column
            // is added or moved, both the classes and any script that builds rows to fit these ten
            // cells must change with it.
            WriteLiteral(@"<table id=""routeTable"" class=""routeTableClass noselect"" width=""100%"" height=""100%"">
    <thead>
        <tr>
            <th class='rtcol1'>#</th>
            <th class='rtcol2'>Type</th>
            <th class='rtcol3'></th>
            <th class='rtcol4'>Ident</th>
            <th class='rtcol5'>Via</th>
            <th class='rtcol6'>Alt</th>
            <th class='rtcol7'>Hdg</th>
            <th class='rtcol8'>Leg</th>
            <th class='rtcol9'>Dist</th>
            <th class='rtcol10'>ETE</th>
        </tr>
    </thead>
    <tbody id=""routeTableBody"">
    </tbody>
</table>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These helpers are injected but never used in ExecuteAsync.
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
