/*
 * Renders the route view as markup and script. Inline styles and browser handlers come first, with
 * the model's modeId written into a parseInt call. Next comes a DevExtreme tab panel whose three
 * tabs each render partial views. A closing script sizes the route table to its column. The tab
 * templates share the page's writer stack: each pushes its own writer, writes its content and pops
 * it, so tab markup is kept out of the main page output.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "/Views/Partials/_routePartial.cshtml"
using DevExtreme.AspNet.Mvc;
    
#line default
#line hidden
    /// <summary>
    /// These pair each source view with a SHA1 checksum that the Razor runtime can use to match
    /// this class to its source files.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0121f9c7592db260faba54a154fb6e40d912bce", @"/Views/Partials/_routePartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__routePartial : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // The script hands off at parseInt(, and the next Write supplies its argument.
            // fplTabsContent_ready builds the waypoint table only while #routeTableBody has no
            // children, so repeated ready events do not rebuild it. The row focus call waits 500
            // ms.
            WriteLiteral("<style>\r\n    #waypointTabs .dx-tabs-wrapper {\r\n        display: none !important;\r\n    }\r\n\r\n    #routeAirportTabs .dx-tabs-wrapper {\r\n        display: block !important;\r\n    }\r\n\r\n    /*.splitter_panel .hsplitter, .splitter_panel .top_panel, .splitter_panel .bottom_panel, .splitter_panel .horizontal_panel {\r\n        width: 100%;\r\n    }*/\r\n\r\n    .hsplitter {\r\n        background-color: #dedede !important;\r\n    }\r\n\r\n</style>\r\n\r\n<script>\r\n    function airportTabsSelection_changed(e) {\r\n        var data = getActiveWaypointData();\r\n        try2PopulateGrids(data.metadata);\r\n    }\r\n\r\n    function fplTabsContent_ready(e) {\r\n        //console.log(\"fplTabsContent_ready\", e);\r\n\r\n        if ($(\"#routeTableBody\").children().length == 0) {\r\n            route_BuildWaypointTable();\r\n\r\n            setTimeout(\"setFocusedRouteRow()\", 500);\r\n        }\r\n    }\r\n\r\n    function fplTabsSelection_changed(e) {\r\n        //console.log(\"fplTabsSelection_changed\", e.addedItems[0]);\r\n\r\n        if (e.addedItems[0].title == \"Active route\") {\r\n            if (route_ActiveRoute) {\r\n                fplTabsContent_ready();\r\n\r\n                setTimeout(\"setFocusedRouteRow()\", 500);\r\n\r\n            }\r\n        }\r\n    }\r\n\r\n    var route_view_mode = parseInt(");
#line 54 "/Views/Partials/_routePartial.cshtml"
                             // Model is dynamic and indexed by key. The value is written straight
                             // into the script expression, so it must render as something parseInt
                             // can read.
                             Write(Model["modeId"]);

#line default
#line hidden
            // Only mode 1 turns #activeRoute into a horizontal splitter at 50%. While dragging,
            // the table body is resized to the routeCol1 height minus 40.
            WriteLiteral(@");// Mode passed by the render view

    if (route_view_mode == 1) {
        jQuery(function ($) {
            $('#activeRoute').css({
                width: ""100%"",
                height: ""98vh"",                
            }).split({
                orientation: 'horizontal',
                limit: 20,
                position: '50%',
                percent: true,
                onDrag: function (event) {
                    $(""#routeTableBody"").height($(""#routeCol1"").height() - 40);
                }
            });
        });
    }
</script>

");
#line 88 "/Views/Partials/_routePartial.cshtml"
// The handler names must match the functions defined in the script above. fplTabsSelection_changed
// checks the literal title "Active route", so renaming that tab disables its refresh.
Write(Html.DevExtreme().TabPanel()
    .ID("fplTabs")
    .Width("100%")
    .Height("94vh")
    .OnContentReady("fplTabsContent_ready")
    .OnSelectionChanged("fplTabsSelection_changed")
    .Items(items => {
        // The ids activeRoute and routeCol1 are read by the splitter and resize scripts. routeCol1
        // holds the route table and routeCol2 the waypoint info.
        items.Add().Title("Active route").Icon("fa fa-list-ol").Template(new RazorBlock((object item) =>
            new Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (System.IO.TextWriter __razor_template_writer) => {
                // Redirects output into the template writer. It must be balanced by the PopWriter
                // below, or later literals would go to the wrong writer.
                PushWriter(__razor_template_writer);
                WriteLiteral("\r\n        <div id=\"activeRoute\" class=\"row\" style=\"margin: 0; width: 100%; height: 100%; \">\r\n            <div id=\"routeCol1\" class=\"col\" style=\"min-width: 50vw; overflow: hidden;\">\r\n");
                // Renders into the pushed writer, so the partial's markup lands inside routeCol1.
                await Html.RenderPartialAsync("~/Views/Partials/_routeRouteTablePartial.cshtml");
                WriteLiteral("            </div>\r\n            <div id=\"routeCol2\" class=\"col\">\r\n");
                await Html.RenderPartialAsync("~/Views/Partials/_routeRouteWpInfoPartial.cshtml");
                WriteLiteral("            </div>\r\n        </div>\r\n    ");
                // Restores the previous writer after the tab content is complete.
                PopWriter();
            })));

        // Same push, render and pop pattern as the first tab, holding only the flight plan grid
        // partial.
        items.Add().Title("Flight plans").Icon("fa fa-file-text-o").Template(new RazorBlock((object item) =>
            new Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (System.IO.TextWriter __razor_template_writer) => {
                PushWriter(__razor_template_writer);
                WriteLiteral("\r\n");
                await Html.RenderPartialAsync("~/Views/Partials/_fplDataGridPartial.cshtml");
                WriteLiteral("    ");
                PopWriter();
            })));

        // Same pattern again, this time for the route menu partial.
        items.Add().Title("Route menu").Icon("menu").Template(new RazorBlock((object item) =>
            new Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (System.IO.TextWriter __razor_template_writer) => {
                PushWriter(__razor_template_writer);
                WriteLiteral("\r\n");
                await Html.RenderPartialAsync("~/Views/Partials/_routeMenuPartial.cshtml");
                WriteLiteral("    ");
                PopWriter();
            })));
    })
);

#line default
#line hidden
            // The sizing runs once on document ready and again on every window resize. For
            // example, a routeCol1 of 600 px gives a 560 px table body.
            WriteLiteral(@"

<script>
    $(document).ready(function () {
        $(window).resize(function () {
            $(""#routeTableBody"").height($(""#routeCol1"").height() - 40);
        });

        $(""#routeTableBody"").height($(""#routeCol1"").height() - 40);
    });
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The framework fills in these injected helpers. Html is the one used above for the
        /// DevExtreme builder and the partial renders.
        /// </summary>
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
