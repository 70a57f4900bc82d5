/*
 * Builds a hidden DevExtreme popup for airport details, plus the script that opens and fills it.
 * The show functions load /PFD/GetAirportPartial into #airport-container. They then fetch full
 * airport data by ICAO code through the global url_GetFullAirportData and pass it to
 * try2PopulateGrids. The path taken depends on which tab panel is visible at that moment. The
 * script keeps the popup instance in airport_popup and the last fetched record in airport_data.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using DevExtreme.AspNet.Data;
    using DevExtreme.AspNet.Mvc;
    using WeldeNex;
#nullable restore
#line 1 "/Views/Partials/_airportPopupPartial.cshtml"
using DevExtreme.AspNet.Mvc;

#line default
#line hidden
#nullable disable
    #nullable restore
    #line default
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4adbeac9ad483bf78988642dfcdcf8be1b5f5467", @"/Views/Partials/_airportPopupPartial.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__airportPopupPartial : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // airportOnContentReady trims the popup content padding to 1px. airportOnHidden
            // empties the container so old airport markup is gone before the next opening loads
            // fresh content.
            WriteLiteral(@"<script type=""text/javascript"">
    function airportOnContentReady(args) {
        var html = args.component.content();
        $(html).css(""padding"", ""1px"");
    }

    function airportOnHidden(args) {
        $(""#airport-container"").empty();
        //centerPlane();
    }
</script>

<div id=""radio-popup-settings"">
    ");
#nullable restore
#line 14 "/Views/Partials/_airportPopupPartial.cshtml"
// Options apply in call order, so the later DragEnabled(true) replaces the earlier false and the
// popup can be dragged. It starts invisible, opens only through the script, does not close on an
// outside click and draws no shading.
Write(Html.DevExtreme().Popup()
    .ID("airport-popup")
    .ElementAttr("class", "popup")
    .Width(800)
    .Height(600)
    .ShowTitle(true)
    .ShowCloseButton(true)
    .Title("AIRPORTS")
    .Visible(false)
    .DragEnabled(false)
    .CloseOnOutsideClick(false)
    .Shading(false)
    .DragEnabled(true)
    .OnContentReady("airportOnContentReady")
    .OnHidden("airportOnHidden"));

#line default
#line hidden
#nullable disable
            // On document ready #airport-container becomes the popup's content template.
            // showAirportFormEX then chooses a path. With #airportTabs visible it loads the
            // airport and selects tab index 1, the second tab. With #fplTabs visible it posts the
            // code and on success switches fplTabs to its first tab and waypointTabs to its second
            // before loading. Otherwise it opens the popup form.
            WriteLiteral(@"
</div>

<div id=""airport-layout"" hidden>
    <div id=""airport-container"" style=""width:100%; height:100%;"">
    </div>
</div>

<script>
    var airport_popup;

    $(document).ready(function () {
        airport_popup = $(""#airport-popup"").dxPopup(""instance"");
        airport_popup.option(""contentTemplate"", $(""#airport-container""));
    });

    function showAirportFormEX(icao) {
        if (($(""#airportTabs"").is("":visible""))) {
            showAirport(icao);
            $(""#airportTabs"").dxTabPanel(""instance"").option(""selectedIndex"", 1)  
        }
        else
            if (($(""#fplTabs"").is("":visible""))) {
                $.ajax({
                    url: url_GetFullAirportData,
                    type: ""POST"",
                    dataType: ""json"",
                    //traditional: true,
                    data: { id: icao },
                    success: function (data) {
                        
                        
                        $(""#fplTabs"").dxTabPanel(");
            // Consecutive WriteLiteral calls are written back to back, so the break between da and
            // ta still reaches the browser as one word. showAirportForm pins the popup at center
            // top, shows it, adds sk_gray and opens #slide-map. Only after the partial arrives
            // does it select the second airport tab, and only when an ICAO code was given.
            WriteLiteral("\"instance\").option(\"selectedIndex\", 0);\r\n                        $(\"#waypointTabs\").dxTabPanel(\"instance\").option(\"selectedIndex\", 1);\r\n                        showAirport(icao);\r\n                        //try2PopulateGrids(data);\r\n                    },\r\n                });\r\n\r\n            }\r\n            else\r\n            {\r\n                showAirportForm(icao);\r\n            }\r\n    }\r\n\r\n    function showAirportForm(icao) {\r\n        /*var alt_offset = $(\"#radiometer\").offset();\r\n\r\n        var left_offset = $(\"#radiometer\").width()+ 10;        */\r\n\r\n        var position = {\r\n            my: \"center top\",\r\n            at: \'center top\',\r\n            //offset: alt_offset.left + left_offset + \" \" + (alt_offset.top)\r\n        };\r\n\r\n        $(\'#airport-popup\').dxPopup(\'instance\').option(\'position\', position);\r\n\r\n        airport_popup.show();\r\n        $(\'.dx-popup-wrapper > .dx-overlay-content\').addClass(\'sk_gray\');\r\n\r\n        $(\"#slide-map\").tabSlideOut(\'open\');\r\n\r\n        $.get(\"/PFD/GetAirportPartial\", function (da");
            // showAirport stores the reply in airport_data before populating the grids. It calls
            // boundaryGet only when show_boundary is truthy, so a call with one argument never
            // fetches a boundary.
            WriteLiteral(@"ta) {
            $(""#airport-container"").html(data);

            if (icao) {
                showAirport(icao);
                $(""#airportTabs"").dxTabPanel(""instance"").option(""selectedIndex"", 1)                  
            }
        });
    }

    function showAirport(icao, show_boundary) {

        $.ajax({
            url: url_GetFullAirportData,
            type: ""POST"",
            dataType: ""json"",
            //traditional: true,
            data: { id: icao }, //last_selected_airport
            success: function (data) {
                console.log(""data"", data);
                airport_data = data;
                try2PopulateGrids(airport_data);

                if (show_boundary) boundaryGet(icao);
            },
        });
    }

    function showAirportList() {       
        var position = {
            my: ""left top"",
            at: 'left top',
            //offset: alt_offset.left + left_offset + "" "" + (alt_offset.top)
        };

        $('#airport-p");
            // showAirportList anchors the popup at left top and removes the second airport tab
            // from the loaded partial. For example, splice(1, 1) on items [A, B, C] leaves [A, C],
            // which becomes the panel's dataSource.
            WriteLiteral(@"opup').dxPopup('instance').option('position', position);

        airport_popup.show();
        $('.dx-popup-wrapper > .dx-overlay-content').addClass('sk_gray');     

        $.get(""/PFD/GetAirportPartial"", function (data) {
            $(""#airport-container"").html(data);

            var t = $(""#airportTabs"").dxTabPanel(""instance"").option(""items"");
            t.splice(1, 1);
            $(""#airportTabs"").dxTabPanel(""instance"").option(""dataSource"", t)

            $(""#fplTabs"").dxTabPanel(""instance"").option(""selectedIndex"", 0);
            $(""#waypointTabs"").dxTabPanel(""instance"").option(""selectedIndex"", 1);           
        });        
    }

    function AddAirportToFpl() {
        var airportData = $(""#routeFormAirport"").dxForm(""instance"").option(""formData"");

        $.ajax({
            url: url_GetFullAirportData,
            type: ""POST"",
            dataType: ""json"",            
            data: { id: airportData.Icao },
            success: function (data) {
           ");
            // AddAirportToFpl posts the Icao from #routeFormAirport's form data. On success it
            // runs route_AddAPT, pushes routeEditor_node onto route_ActiveRoute and redraws, in
            // that order.
            WriteLiteral(@"     //console.log(""data"", data);

                route_AddAPT(data);
                route_ActiveRoute.push(routeEditor_node);
                routeEditorRedraw();
            },
        });
    }
</script>


");
        }
        #pragma warning restore 1998
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
        #nullable disable
    }
}
#pragma warning restore 1591
