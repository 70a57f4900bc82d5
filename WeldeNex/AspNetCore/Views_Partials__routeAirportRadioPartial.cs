/*
 * Renders a DevExtreme data grid, with the element id "RadioGrid", whose rows are pairs of a
 * frequency (Item1) and a name (Item2), plus an inline script that defines AutoDial. Each row
 * shows the name, a frequency cell formatted by the browser function checkFrequencySize, and four
 * buttons. Each button passes a radio setting name and the row's Item1 to AutoDial, which may
 * change the setting name and then forwards both values to sendXPSetValue. The hosting page must
 * supply checkFrequencySize and sendXPSetValue.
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
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"357dfccb94ffa8f0f33f3b3696197927406de0b2", @"/Views/Partials/_routeAirportRadioPartial.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__routeAirportRadioPartial : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
// The rows are untyped pairs, so Item1 must hold the integer frequency and Item2 the display name.
Write(Html.DevExtreme().DataGrid<Tuple<int, string>>()
    .ID("RadioGrid")
    .ShowColumnLines(false)
    .ShowRowLines(true)
    .RowAlternationEnabled(true)
    .ShowBorders(true)
    .Columns(columns => {
            columns.AddFor(m => m.Item2).Caption("Name").SortOrder(DevExtreme.AspNet.Mvc.SortOrder.Asc).Width(80);
            // Passing a string makes the grid call the global JavaScript function named
            // "checkFrequencySize" for each row. If that function is not defined, the column
            // cannot be rendered.
            columns.Add().Caption("Frequency").Width(100).CalculateCellValue("checkFrequencySize");

            // The buttons call AutoDial, not sendXPSetValue directly, so that AutoDial can choose
            // the setting name from how many digits the value has.
            columns.Add().Caption("Action")
            .AllowFiltering(false).AllowSorting(false).AllowEditing(false)
            .CellTemplate(new RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                PushWriter(__razor_template_writer);
                WriteLiteral("\r\n            <div class='text-center'>\r\n                <button type='button' class='btn btn-sm btn-outline-primary' onclick='AutoDial(\"sim/cockpit2/radios/actuators/com1_frequency_hz\", <%= data.Item1 %>);'>COM1</button>\r\n                <button type='button' class='btn btn-sm btn-outline-primary' onclick='AutoDial(\"sim/cockpit2/radios/actuators/com2_frequency_hz\", <%= data.Item1 %>);'>COM2</button>\r\n                <button type='button' class='btn btn-sm btn-outline-primary' onclick='AutoDial(\"sim/cockpit2/radios/actuators/com1_standby_frequency_hz\", <%= data.Item1 %>);'>STB1</button>\r\n                <button type='button' class='btn btn-sm btn-outline-primary' onclick='AutoDial(\"sim/cockpit2/radios/actuators/com2_standby_frequency_hz\", <%= data.Item1 %>);'>STB2</button>\r\n            </div>\r\n        ");
                PopWriter();
            })));

    })
    .Paging(p => p.PageSize(4))
    .RemoteOperations(true)
);
            // AutoDial is only called on a click, so defining it after the grid markup works. It
            // adds "_833" to the setting name when the value has six or more characters as a
            // string. For example, 118000 becomes "..._833", while 11800 leaves the name
            // unchanged.
            WriteLiteral("\r\n<script>\r\n    function AutoDial(dref, val) {\r\n        if (String(val).length >= 6) dref += \"_833\";\r\n\r\n        sendXPSetValue(dref, val);\r\n    }\r\n</script>\r\n\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The framework sets these properties by injection. The grid helper is reached through
        /// Html.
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
