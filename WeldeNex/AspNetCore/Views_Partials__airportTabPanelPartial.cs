#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using DevExtreme.AspNet.Mvc;

    #line default
    #line hidden
    using System.Linq.Expressions;
    using System.Threading.Tasks;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b495a91fc5639424f11e67f8e8789b632827e3d5", @"/Views/Partials/_airportTabPanelPartial.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__airportTabPanelPartial : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<script type=\"text/javascript\">\r\n    var url_GetBoundary = \'");
            Write(Url.Action("GetBoundary", "Map"));
            WriteLiteral("\';\r\n\r\n    var airport_big_grids = false;\r\n\r\n    var last_selected_airport;    \r" +
"\n    var airport_data\r\n\r\n    var loadedMaps = ");
            Write(Html.Raw(Json.Serialize(WeldeNex.SkScConfig.activeMaps)));
            WriteLiteral(";\r\n    var selectedMap = parseInt(\"");
            Write(WeldeNex.SkScConfig.GetSelectedMap("_AIRPORT"));
            WriteLiteral("\");\r\n\r\n" +
"    function onFocusedAirportChanged(e) {\r\n        if (e.row.data) {\r\n            last_selected_airport = e.row.data.Icao;\r\n            //console.log(e.row);\r\n            //$(\"#airportTabs\").dxTabPanel(\"instance\").option(\"selectedIndex\", 1);\r\n\r\n            showAirport(last_selected_airport);\r\n        }\r\n    }\r\n\r\n" +
"    function onAirportClick(e) {\r\n        //console.log(e);\r\n        last_selected_airport = e.data.Icao;\r\n        showAirport(last_selected_airport)\r\n\r\n        //$(\"#airportTabs\").dxTabPanel(\"instance\").option(\"selectedIndex\", 1);\r\n    }\r\n\r\n" +
"    //function airportTabsTemplate(itemData, itemIndex, itemElement) {\r\n    //    itemElement.append(\"<p>\" + itemData.text + \" \" + itemIndex + \"</p>\");\r\n    //}\r\n\r\n" +
"    function airportTabsSelection_changed(e) {\r\n        console.log(\"airportTabsSelection_changed\", e);\r\n        try2PopulateGrids(airport_data);\r\n\r\n        //sET BASED ON HEIGH... PENGING\r\n        /*if (airport_big_grids) {\r\n            switch ($(\"#routeAirportTabs\").dxTabPanel(\"instance\").option(\"selectedItem\").title) {\r\n" +
"                case \"Frequencies\":\r\n                    $(\"#RadioGrid\").dxDataGrid(\"instance\").option(\"height\", \"60vh\");\r\n                    $(\"#RadioGrid\").dxDataGrid(\"instance\").option(\"paging.pageSize\", 10);\r\n                    break;\r\n" +
"                case \"Runways\":\r\n                    $(\"#RunwayGrid\").dxDataGrid(\"instance\").option(\"height\", \"60vh\");\r\n                    $(\"#RunwayGrid\").dxDataGrid(\"instance\").option(\"paging.pageSize\", 10);\r\n                    break;\r\n" +
"                case \"ILS\":\r\n                    $(\"#IlsGrid\").dxDataGrid(\"instance\").option(\"height\", \"60vh\");\r\n                    $(\"#IlsGrid\").dxDataGrid(\"instance\").option(\"paging.pageSize\", 10);\r\n                    break;\r\n" +
"                case \"VOR\":\r\n                    $(\"#VorGrid\").dxDataGrid(\"instance\").option(\"height\", \"60vh\");\r\n                    $(\"#VorGrid\").dxDataGrid(\"instance\").option(\"paging.pageSize\", 10);\r\n                    break;\r\n" +
"            }\r\n        }*/\r\n    }\r\n    \r\n");
            WriteLiteral("    function showGoToAirport() {\r\n        Swal.fire({\r\n            title: 'Are you sure?',\r\n            text: \"You want to go to Airport: \" + last_selected_airport,\r\n            type: 'question',\r\n            showCancelButton: true,\r\n            //confirmButtonColor: '#3085d6',\r\n            //cancelButtonColor: '#d33',\r\n            //confirmButtonText: 'Yes, delete it!'\r\n        }).then((result) => {\r\n            if (result.value) {\r\n                performPRELAPT(last_selected_airport);\r\n            }\r\n        })\r\n    }\r\n\r\n" +
"    function UpdateXPdata() {\r\n        Swal.fire({\r\n            title: 'Are you sure?',\r\n            text: \"You want to go to update airport and navigation data from X-Plane \",\r\n            type: 'question',\r\n            showCancelButton: true,\r\n        }).then((result) => {\r\n            if (result.value) {\r\n                window.location.href = '/Airports/UpdateXPdata';\r\n            }\r\n        })\r\n    }    \r\n\r\n" +
"    function setCurrentAirportAltitude()\r\n    {\r\n        var airportData = $(\"#routeFormAirport\").dxForm(\"instance\").option(\"formData\");\r\n\r\n        sendXPSetValue(\"sim/cockpit/autopilot/altitude\", airportData.Elevation); \r\n    }\r\n\r\n" +
"    function airportShowOnMap() {\r\n        var airportData = $(\"#routeFormAirport\").dxForm(\"instance\").option(\"formData\");\r\n\r\n        setTimeout(function () {\r\n            //map.flyTo(new L.LatLng(data.latitude, data.longitude));\r\n            map.setView([airportData.Latitude, airportData.Longitude], 12); //was 15\r\n            boundaryGet(airportData.Icao);\r\n        }, 100);\r\n    }\r\n\r\n" +
"    function showGoToCurrentAirport() {\r\n        var airportData = $(\"#routeFormAirport\").dxForm(\"instance\").option(\"formData\");\r\n\r\n        showGoToAirportForm(airportData.Icao);\r\n    }\r\n\r\n");
            WriteLiteral("    function showGoToAirportForm(icao) {\r\n        //gotoairport_popup.show();\r\n        //$(\"#airport_togo\").val(icao);\r\n\r\n        Swal.fire({\r\n            title: 'Are you sure?',\r\n            text: \"You want to go to Airport: \" + icao,\r\n            type: 'question',\r\n            showCancelButton: true,\r\n            //confirmButtonColor: '#3085d6',\r\n            //cancelButtonColor: '#d33',\r\n            //confirmButtonText: 'Yes, delete it!'\r\n        }).then((result) => {\r\n            if (result.value) {\r\n                performPRELAPT(icao);\r\n            }\r\n        })\r\n    }\r\n\r\n" +
"    function performPRELAPT(icao) {\r\n        sendXPCommand(\"sim/operation/toggle_flight_config\");\r\n\r\n        setTimeout(function () {\r\n            sendXP_PRELAPT(icao);\r\n            sendXPCommand(\"sim/operation/toggle_flight_config\");\r\n        }, 1000);\r\n    }\r\n\r\n" +
"    function showDirectTo() {\r\n        var airportData = $(\"#routeFormAirport\").dxForm(\"instance\").option(\"formData\");\r\n\r\n        Swal.fire({\r\n            title: 'Are you sure?',\r\n            text: \"You want to go DIRECT TO: \" + airportData.Icao,\r\n            type: 'question',\r\n            showCancelButton: true,\r\n            //confirmButtonColor: '#3085d6',\r\n            //cancelButtonColor: '#d33',\r\n            //confirmButtonText: 'Yes, delete it!'\r\n        }).then((result) => {\r\n            if (result.value) {\r\n                route_DirectTo(airportData);\r\n            }\r\n        })\r\n    }\r\n</script>\r\n\r\n");
            Write(Html.DevExtreme().TabPanel()
            .ID("airportTabs")
            .OnSelectionChanged("airportTabsSelection_changed")
            .Items(items =>
            {    
                items.Add()
                    .Title("Airports list")
                    .Icon("find")
                    .Template(new RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) =>
                    {
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n");
                        await Html.RenderPartialAsync("~/Views/Partials/_airportDataGridPartial.cshtml");
                        WriteLiteral("    ");
                        PopWriter();
                    })));

                items.Add()
                    .Title("Airport")
                    .Icon("airplane")
                    .Template(new RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) =>
                    {
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n          <div id=\"routeAirportForm\">\r\n                <br />\r\n");
                        await Html.RenderPartialAsync("~/Views/Partials/_routeAirportFormPartial.cshtml");
                        WriteLiteral("                <br />\r\n            </div>\r\n");
                        await Html.RenderPartialAsync("~/Views/Partials/_routeAirportTabsPartial.cshtml");
                        WriteLiteral("    ");
                        PopWriter();
                    })));
            })
        );
        }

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
