/*
 * Renders a full-size DevExtreme data grid of RouteWaypoint rows, each keyed by its id, with the
 * columns defined below and one page large enough to hold the whole route. The Type column is
 * worked out in the browser by a JavaScript function that is passed in as a template. Focus and
 * option changes go to the client functions onFocusedWaypointChanged and
 * RouteGrid_OnOptionChanged, by name. No data source is set here.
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
    using DevExtreme.AspNet.Mvc;
    using WeldeNex.Models;
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"922b73723ad1abe287a5337918970af8b71f3d72", @"/Views/Partials/_routeRouteGridPartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__routeRouteGridPartial : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Nothing in this method is awaited, which is why warning 1998 is disabled around it.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The fluent builder yields HTML and script for the grid, and Write sends that to the
            // page output in one piece. The grid ID "RouteGrid" and the key "id" have to match
            // what client script looks up.
            Write(
Html.DevExtreme().DataGrid<RouteWaypoint>()
    .ID("RouteGrid")
    .Width("100%")
    .Height("100%")
    .ShowColumnLines(false)
    .ShowRowLines(true)
    .RowAlternationEnabled(true)
    .ShowBorders(true)
    .KeyExpr("id")
    .Columns(columns => {
        
        // Each row is keyed by this id, so duplicate ids would make focus and lookups in the grid
        // ambiguous.
        columns.AddFor(m => m.id).Caption("#").Width(50);

        // The template body is a JavaScript function that the grid calls for each row. For
        // example, data.type 12 or 13 both show "DME", and 28 shows "Position". Any type not
        // listed falls out of the switch and the function returns undefined.
        columns.Add().Caption("Type").CalculateCellValue(new RazorBlock(item => new Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
            // PushWriter sends the literal below into the template's own writer instead of the
            // page. PopWriter must follow, or the rest of the page would be written into the
            // template.
            PushWriter(__razor_template_writer);
            WriteLiteral("\r\n                    function(data) {\r\n" +
                "                        switch (data.type)\r\n" +
                "                        {\r\n" +
                "                            case 1: return \"Airport\";\r\n" +
                "                            case 2: return \"NDB\";\r\n" +
                "                            case 3: return \"VOR\";\r\n" +
                "                            case 12: return \"DME\";                    \r\n" +
                "                            case 13: return \"DME\";                    \r\n" +
                "                            case 11: return \"FIX\";\r\n" +
                "                            case 28: return \"Position\";\r\n" +
                "                        }\r\n" +
                "                    }\r\n" +
                "            ");
            PopWriter();
        })));

        // This column has a blank caption and is right-aligned, so a row's current marker sits at
        // the column's right edge.
        columns.AddFor(m => m.current).Caption(" ").Width(50).Alignment(HorizontalAlignment.Right);

        columns.AddFor(m => m.identifier);
                        
        columns.AddFor(m => m.via);

        columns.AddFor(m => m.altitude).Caption("Altitude Ft").Format("fixedPoint");

        columns.AddFor(m => m.heading).Caption("Hdg");
        
        // "#.00" always shows two decimal places, so a leg of 12.5 is shown as 12.50.
        columns.AddFor(m => m.leg).Caption("Leg mn").Format("#.00");

        columns.AddFor(m => m.distance).Caption("Distance mn").Format("#.00");

        columns.AddFor(m => m.eta).Caption("ETA");
    })
    .Paging(p => {
        // A page size of 9999 keeps any route of up to 9999 waypoints on a single page, so focus
        // never has to move across pages.
        p.PageSize(9999);
    })
    .FocusedRowEnabled(true)
    .OnFocusedRowChanged("onFocusedWaypointChanged")
    .OnOptionChanged("RouteGrid_OnOptionChanged")

);
            
            WriteLiteral("\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Razor activation sets these injected helpers before ExecuteAsync runs. Html is the one
        /// the grid builder above relies on.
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
