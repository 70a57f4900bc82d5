/*
 * Renders the waypoint details area of the route view in two parts. First it writes a script block
 * of browser functions that read the airport data held by the "routeFormAirport" DevExtreme form.
 * These functions act on it through calls such as sendXPSetValue, sendXPCommand, map.setView and
 * route_DirectTo. Then it emits a DevExtreme TabPanel with four pages: no-info, airport, VOR and
 * NDB. Each page's template redirects output to its own writer, writes its markup and any nested
 * partial views, then restores the previous writer.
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
    #line 1 "/Views/Partials/_routeWaypointTabsPartial.cshtml"

    #line default
    #line hidden
    #line 2 "/Views/Partials/_routeWaypointTabsPartial.cshtml"
    using System.Text.Encodings.Web;

    #line default
    #line hidden
    #line 3 "/Views/Partials/_routeWaypointTabsPartial.cshtml"
    using DevExtreme.AspNet;

    #line default
    #line hidden
    #line 4 "/Views/Partials/_routeWaypointTabsPartial.cshtml"
    using Microsoft.AspNetCore.Http;

    #line default
    #line hidden
    #line 5 "/Views/Partials/_routeWaypointTabsPartial.cshtml"
    using Microsoft.AspNetCore.Mvc.Routing;

    #line default
    #line hidden
    #line 6 "/Views/Partials/_routeWaypointTabsPartial.cshtml"
    using Microsoft.AspNetCore.Html;

    #line default
    #line hidden
    #line 7 "/Views/Partials/_routeWaypointTabsPartial.cshtml"
    using WeldeNex;

    #line default
    #line hidden
    #line 8 "/Views/Partials/_routeWaypointTabsPartial.cshtml"
    using DevExtreme.AspNet.Mvc;

    #line default
    #line hidden
    #line 9 "/Views/Partials/_routeWaypointTabsPartial.cshtml"
    using DevExtreme.AspNet.Data.ResponseModel;

    #line default
    #line hidden
    #line 10 "/Views/Partials/_routeWaypointTabsPartial.cshtml"
    using DevExtreme.AspNet.Mvc.Builders;

    #line default
    #line hidden
    #line 11 "/Views/Partials/_routeWaypointTabsPartial.cshtml"

    #line default
    #line hidden
    /// <summary>
    /// These attributes record a SHA1 checksum for this view's source and for _ViewImports, so the
    /// Razor hosting layer can match the class against those files.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"7b5564d92f5778fb8622b1e5bd56a7704ac6f1c5", @"/Views/Partials/_routeWaypointTabsPartial.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__routeWaypointTabsPartial : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Output order is fixed: the script block is written before the tab panel markup. Warning
        /// 1998 is disabled because this method contains no await of its own; the awaits sit inside
        /// the template lambdas.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The script is split over three consecutive WriteLiteral calls that break
            // mid-statement, here inside the first confirmation title, so they must stay together
            // and in this order. airportShowOnMap waits 100 ms, then centres the map on the
            // airport at zoom 12 and calls boundaryGet with its Icao.
            WriteLiteral("<script type=\"text/javascript\">        \r\n    function setCurrentAirportAltitude()\r\n    {\r\n        var airportData = $(\"#routeFormAirport\").dxForm(\"instance\").option(\"formData\");\r\n\r\n        sendXPSetValue(\"sim/cockpit/autopilot/altitude\", airportData.Elevation);\r\n    }\r\n\r\n    function airportShowOnMap() {\r\n        var airportData = $(\"#routeFormAirport\").dxForm(\"instance\").option(\"formData\");        \r\n\r\n        setTimeout(function () {\r\n            //map.flyTo(new L.LatLng(data.latitude, data.longitude));\r\n            map.setView([airportData.Latitude, airportData.Longitude], 12); //was 15\r\n            boundaryGet(airportData.Icao);\r\n        }, 100);\r\n    }\r\n\r\n    function showGoToCurrentAirport() {\r\n        var airportData = $(\"#routeFormAirport\").dxForm(\"instance\").option(\"formData\");\r\n\r\n        showGoToAirportForm(airportData.Icao);\r\n    }\r\n\r\n    function showGoToAirportForm(icao) {\r\n        //gotoairport_popup.show();\r\n        //$(\"#airport_togo\").val(icao);\r\n\r\n        Swal.fire({\r\n            title: \'Are ");
            // performPRELAPT calls toggle_flight_config, waits 1000 ms, then sends the PRELAPT
            // request for the ICAO and calls toggle_flight_config again, so the two toggles
            // bracket the request. In both confirmation dialogs the action runs only when
            // result.value is truthy, meaning the user confirmed.
            WriteLiteral("you sure?',\r\n            text: \"You want to go to Airport: \" + icao,\r\n            type: 'question',\r\n            showCancelButton: true,\r\n            //confirmButtonColor: '#3085d6',\r\n            //cancelButtonColor: '#d33',\r\n            //confirmButtonText: 'Yes, delete it!'\r\n        }).then((result) => {\r\n            if (result.value) {\r\n                performPRELAPT(icao);\r\n            }\r\n        })\r\n    }\r\n    \r\n    function performPRELAPT(icao) {\r\n        sendXPCommand(\"sim/operation/toggle_flight_config\");\r\n\r\n        setTimeout(function () {\r\n            sendXP_PRELAPT(icao);\r\n            sendXPCommand(\"sim/operation/toggle_flight_config\");\r\n        }, 1000);\r\n    }\r\n\r\n    function showDirectTo() {\r\n        var airportData = $(\"#routeFormAirport\").dxForm(\"instance\").option(\"formData\");\r\n\r\n        Swal.fire({\r\n            title: 'Are you sure?',\r\n            text: \"You want to go DIRECT TO: \" + airportData.Icao,\r\n            type: 'question',\r\n            showCancelButton: true,\r\n            //confirmBu");
            // After confirmation, showDirectTo passes the whole airport formData object to
            // route_DirectTo, not just the ICAO code.
            WriteLiteral("ttonColor: \'#3085d6\',\r\n            //cancelButtonColor: \'#d33\',\r\n            //confirmButtonText: \'Yes, delete it!\'\r\n        }).then((result) => {\r\n            if (result.value) {\r\n                route_DirectTo(airportData);\r\n            }\r\n        })\r\n    }\r\n</script>\r\n\r\n");
            // Tabs appear in the order the items are added below. Their titles are the plain
            // strings given to Title.
            Write(Html.DevExtreme().TabPanel()
            .ID("waypointTabs")
            .Items(items => {
                // This page shows only a fixed message when the selected waypoint has no extra
                // details.
                items.Add()
                .Title("noinfoPage")
                .Template(new DevExtreme.AspNet.Mvc.RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                    // PushWriter makes the following WriteLiteral and partial output go into this
                    // tab's template instead of the page body. The matching PopWriter must run
                    // before the lambda ends, or later page output would land in the template
                    // writer.
                    PushWriter(__razor_template_writer);
                    WriteLiteral("\r\n            <p>No additional information for this waypoint</p>\r\n        ");
                    PopWriter();
                })));

                // The airport form partial is wrapped in the "routeAirportForm" div. The airport
                // tabs partial is rendered after that div closes, so it sits outside it.
                items.Add()
                .Title("AirportPage")
                .Template(new DevExtreme.AspNet.Mvc.RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                    PushWriter(__razor_template_writer);
                    WriteLiteral("            \r\n            <div id=\"routeAirportForm\">\r\n                <br />\r\n");
                    // RenderPartialAsync writes into the current writer, which is the pushed
                    // template writer. The partial's markup therefore ends up inside this tab
                    // page.
                    await Html.RenderPartialAsync("~/Views/Partials/_routeAirportFormPartial.cshtml");
                    WriteLiteral("                <br />\r\n            </div>\r\n");
                    await Html.RenderPartialAsync("~/Views/Partials/_routeAirportTabsPartial.cshtml");
                    WriteLiteral("        ");
                    PopWriter();
                })));

                // The VOR page has the same push, literal, partial, pop shape as the NDB page,
                // differing only in which form partial it renders.
                items.Add()
                .Title("VorPage")
                .Template(new DevExtreme.AspNet.Mvc.RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                    PushWriter(__razor_template_writer);
                    WriteLiteral("\r\n            <br />\r\n");
                    await Html.RenderPartialAsync("~/Views/Partials/_routeVorFormPartial.cshtml");
                    WriteLiteral("            <br />\r\n        ");
                    PopWriter();
                })));

                // The NDB page has no wrapper div, only spacing around the NDB form partial.
                items.Add()
                .Title("NdbPage")
                .Template(new DevExtreme.AspNet.Mvc.RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                    PushWriter(__razor_template_writer);
                    WriteLiteral("\r\n            <br />\r\n");
                    await Html.RenderPartialAsync("~/Views/Partials/_routeNdbFormPartial.cshtml");
                    WriteLiteral("            <br />\r\n        ");
                    PopWriter();
                })));
            }));
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view activator sets these injected helpers before ExecuteAsync runs. Html is the one
        /// used above, both for the DevExtreme builder and for rendering the partial views.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
