/*
 * Renders a DevExtreme DataGrid of WeldeNex.Models.EarthNav rows, with name, identifier and range
 * columns, a frequency column computed in the browser and an action column of radio-tuning
 * buttons. ExecuteAsync builds the whole grid configuration in one fluent chain and writes it to
 * the page through the injected Html helper. The two column templates temporarily redirect output
 * with PushWriter/PopWriter, so their literal text becomes column options instead of page markup.
 * Paging is four rows per page.
 */
#pragma checksum "/Views/Partials/_routeAirportVorPartial.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "9e6ac723ff1004c243bf8277255989961964d216"
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using System;
    using System.Threading.Tasks;
    using System.Linq.Expressions;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Html;
    using DevExtreme.AspNet.Mvc;
    using DevExtreme.AspNet.Mvc.Builders;
    using DevExtreme.AspNet.Mvc.Factories;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc.Razor;
    /// <summary>
    /// These SHA1 hashes tie the class to the view source and its _ViewImports, so the Razor
    /// hosting layer can tell whether either file changed.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"9e6ac723ff1004c243bf8277255989961964d216", @"/Views/Partials/_routeAirportVorPartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__routeAirportVorPartial : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Declared async but awaits nothing, which is why warning 1998 is turned off around it.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The ID "VorGrid" becomes the client-side element id, so page scripts can find this
            // grid by that name.
            Write(Html.DevExtreme().DataGrid<WeldeNex.Models.EarthNav>()
        .ID("VorGrid")
        .ShowColumnLines(false)
        .ShowRowLines(true)
        .RowAlternationEnabled(true)
        .ShowBorders(true)
        .Columns(columns => {
            // Each AddFor binds to an EarthNav property, which supplies the data field and default
            // caption.
            columns.AddFor(m => m.Name).MinWidth(150);
            columns.AddFor(m => m.Identifier).Width(50);
            columns.AddFor(m => m.Range).Width(40);
            // The template argument item is never used; the template emits JavaScript text that
            // DevExtreme runs per row, dividing Frequency by 100 with two decimals, so 11370 is
            // shown as "113.70".
            columns.Add().Caption("Freq.").Width(80).CalculateCellValue(new RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) =>
    {
                // Template output goes to the template writer until PopWriter, so the script text
                // becomes the cell-value option instead of page output.
                PushWriter(__razor_template_writer);
#line 30 "/Views/Partials/_routeAirportVorPartial.cshtml"
                WriteLiteral(
                    "\r\n" +
                    "                        function(data) {\r\n" +
                    "                            //return ((Math.round((data.Frequency * 10) / 25) *25) / 1000).toFixed(3);\r\n" +
                    "                            return ((data.Frequency) / 100).toFixed(2);\r\n" +
                    "                        }\r\n" +
                    "                "
                    );
                // Restores the page writer; if it were left out, later page output would keep
                // going into the template writer.
                PopWriter();
    })));
            // This column has no data field, so filtering, sorting and editing are switched off.
            columns.Add().MinWidth(200).Caption(@"Action")
                    .AllowFiltering(false)
                    .AllowSorting(false)
                    .AllowEditing(false).CellTemplate(new RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) =>
    {
                PushWriter(__razor_template_writer);
#line 41 "/Views/Partials/_routeAirportVorPartial.cshtml"
                          // The <%= data.Frequency %> placeholders are filled in the browser for
                          // each row, so every button passes the raw stored value, for example
                          // 11370 and not 113.70, to sendXPSetValue with its own target path.
                          WriteLiteral(
                    "\r\n" +
                    "                    <div class=\'text-center\'>\r\n" +
                    "                        <button type=\'button\' class=\'btn btn-sm btn-outline-primary\' onclick=\'sendXPSetValue(\"sim/cockpit/radios/nav1_freq_hz\", <%= data.Frequency %>);\'>NAV1</button>\r\n" +
                    "                        <button type=\'button\' class=\'btn btn-sm btn-outline-primary\' onclick=\'sendXPSetValue(\"sim/cockpit/radios/nav2_freq_hz\", <%= data.Frequency %>);\'>NAV2</button>\r\n" +
                    "                        <button type=\'button\' class=\'btn btn-sm btn-outline-primary\' onclick=\'sendXPSetValue(\"sim/cockpit2/radios/actuators/nav1_standby_frequency_hz\", <%= data.Frequency %>);\'>STB1</button>\r\n" +
                    "                        <button type=\'button\' class=\'btn btn-sm btn-outline-primary\' onclick=\'sendXPSetValue(\"sim/cockpit2/radios/actuators/nav2_standby_frequency_hz\", <%= data.Frequency %>);\'>STB2</button>\r\n" +
                    "                    </div>\r\n" +
                    "                 "
                    );
                // Hands output back to the page writer after the button template has been
                // captured.
                PopWriter();
    })));
        }).Paging(p => p.PageSize(4))
        .RemoteOperations(true)
        );
#line default
#line hidden

        }
        #pragma warning restore 1998
        /// <summary>
        /// Members with RazorInject are assigned by the view activator before ExecuteAsync runs;
        /// Html is the only one this page uses.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
