/*
 * Renders a DevExtreme data grid, with the element id "IlsGrid", that lists EarthNav records:
 * runway, name, rounded bearing, frequency in display form, and a row of buttons. The bearing and
 * frequency columns carry JavaScript functions that run in the browser to compute each cell. Each
 * button passes the record's raw Frequency to sendXPSetValue together with the name of one of four
 * radio settings. The page that hosts this partial has to define sendXPSetValue, or every button
 * click fails in the browser.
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
using DevExtreme.AspNet.Mvc;
using WeldeNex;
using WeldeNex.Models;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"62ed04c239557d08c273748344d97a97fa2188a5", @"/Views/Partials/_routeAirportIlsPartial.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__routeAirportIlsPartial : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
// The grid shows four rows per page. RemoteOperations(true) tells the grid to ask its data source
// to page and sort, instead of doing that in the browser. The IDs "IlsGrid" and "RadioGrid" must
// stay distinct if both partials appear on one page.
Write(Html.DevExtreme().DataGrid<EarthNav>()
    .ID("IlsGrid")
    .ShowColumnLines(false)
    .ShowRowLines(true)
    .RowAlternationEnabled(true)
    .ShowBorders(true)
    .Columns(columns => {
            // Rows start out sorted by runway in ascending order. The caption is shortened to
            // "Rwy" so that it fits the 30-pixel width.
            columns.AddFor(m => m.Runway).SortOrder(DevExtreme.AspNet.Mvc.SortOrder.Asc).Width(30).Caption("Rwy");
            columns.AddFor(m => m.Name).Width(80);
            // PushWriter sends the literal below into the template writer rather than into the
            // page, so the JavaScript text becomes the column's cell function. PopWriter must
            // follow so that later output goes back to the page. The function rounds the bearing
            // to the nearest whole number, so 87.6 is shown as 88.
            columns.AddFor(m => m.Bearing).Caption("Hdg").Width(40).CalculateCellValue(new RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                PushWriter(__razor_template_writer);
                WriteLiteral("\r\n                    function(data) {                        \r\n                        return Math.round(data.Bearing);\r\n                    }\r\n                ");
                PopWriter();
            })));
            // This column is added with Add() and has no bound field, so its value comes only from
            // this function. The function divides Frequency by 100 and keeps two decimals, so
            // 11030 is shown as "110.30".
            columns.Add().Caption("Freq.").Width(80).CalculateCellValue(new RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                PushWriter(__razor_template_writer);
                WriteLiteral("\r\n                        function(data) {\r\n                            //return ((Math.round((data.Frequency * 10) / 25) *25) / 1000).toFixed(3);\r\n                            return ((data.Frequency) / 100).toFixed(2);                            \r\n                        }\r\n                ");
                PopWriter();
            })));

            // Filtering, sorting and editing are turned off because the column holds buttons, not
            // data. The `<%= data.Frequency %>` template inserts the raw integer, so 11030 is sent
            // to the radio, not the "110.30" shown in the Freq. column.
            columns.Add().Caption("Action")
            .AllowFiltering(false).AllowSorting(false).AllowEditing(false)
            .CellTemplate(new RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                PushWriter(__razor_template_writer);
                WriteLiteral("\r\n                    <div class='text-center'>\r\n                        <button type='button' class='btn btn-sm btn-outline-primary' onclick='sendXPSetValue(\"sim/cockpit/radios/nav1_freq_hz\", <%= data.Frequency %>);'>NAV1</button>\r\n                        <button type='button' class='btn btn-sm btn-outline-primary' onclick='sendXPSetValue(\"sim/cockpit/radios/nav2_freq_hz\", <%= data.Frequency %>);'>NAV2</button>\r\n                        <button type='button' class='btn btn-sm btn-outline-primary' onclick='sendXPSetValue(\"sim/cockpit2/radios/actuators/nav1_standby_frequency_hz\", <%= data.Frequency %>);'>STB1</button>\r\n                        <button type='button' class='btn btn-sm btn-outline-primary' onclick='sendXPSetValue(\"sim/cockpit2/radios/actuators/nav2_standby_frequency_hz\", <%= data.Frequency %>);'>STB2</button>\r\n                    </div>\r\n                 ");
                PopWriter();
            })));
    })
    .Paging(p => p.PageSize(4))
    .RemoteOperations(true)
);
        }
        #pragma warning restore 1998
        /// <summary>
        /// The framework fills these injected properties before ExecuteAsync runs. Html is the one
        /// this partial uses, as the entry point to Html.DevExtreme().
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
