/*
 * Renders a DevExtreme data grid of Airports rows that loads from the GetAirportList action of the
 * Data controller. With remote operations on, paging, filtering, sorting and summaries are sent to
 * that action, which answers in DevExtreme's load format keyed by Id. The filter row is the only
 * filtering aid shown. Focus and click events hand the row to the page functions
 * onFocusedAirportChanged and onAirportClick.
 */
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
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using DevExtreme.AspNet.Data;
    using DevExtreme.AspNet.Mvc;
    using WeldeNex;
#nullable restore
#line 1 "/Views/Partials/_airportDataGridPartial.cshtml"
using DevExtreme.AspNet.Mvc;

#line default
#line hidden
#nullable disable
#line 2 "/Views/Partials/_airportDataGridPartial.cshtml"
using WeldeNex.Models;

#line default
#line hidden
#nullable disable
    #nullable restore
    #line default
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"dc96598053ed8b60fb0e1de3612512c62480b549", @"/Views/Partials/_airportDataGridPartial.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__airportDataGridPartial : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 4 "/Views/Partials/_airportDataGridPartial.cshtml"
// Key("Id") lets the grid identify rows across server round trips, and focused-row tracking relies
// on it because the focused row is remembered by key.
Write(Html.DevExtreme().DataGrid<Airports>()
    .ID("airportsGrid")
    .ShowBorders(true)
    .DataSource(d => d.Mvc()
        .Controller("Data")
        .LoadAction("GetAirportList")
        .Key("Id"))
    .Columns(columns =>
    {
        columns.AddFor(m => m.Icao);
        columns.AddFor(m => m.Name);
        columns.AddFor(m => m.Country);
        columns.AddFor(m => m.Iata);
        columns.AddFor(m => m.Elevation);
        columns.AddFor(m => m.TransitionAlt);
    })
    .Paging(p => {
        // With remote paging each request asks the server for ten rows, so opening page 3 sends
        // skip 20 and take 10.
        p.PageSize(10);
    })
    .FilterRow(f => {
        f.Visible(true);
        // Without the operation chooser, each filter cell keeps its default comparison: users type
        // a value but cannot switch to another operation.
        f.ShowOperationChooser(false);
    })
    .HeaderFilter(f => {
        f.Visible(false);
    })
    .GroupPanel(p =>
    {
        p.Visible(false);
    })
    .Grouping(g =>
    {
        // Groups start collapsed if grouping is applied. With the group panel hidden, users cannot
        // drag a column there to group by it.
        g.AutoExpandAll(false);
    })
    .RemoteOperations(true)
    .Summary(s =>
    {
        s.TotalItems(totalItems => {
            // The total summary counts rows by Id. With remote operations the server computes it
            // over every row that matches the filter, not just the ten loaded on the page.
            totalItems.AddFor(m => m.Id)
                .SummaryType(SummaryType.Count);
        });
        s.GroupItems(groupItems => {
            // A group summary with no column counts the rows in each group and shows that count in
            // the group row.
            groupItems.Add()
                .SummaryType(SummaryType.Count);
        });
    })

    .FocusedRowEnabled(true)
        .OnFocusedRowChanged("onFocusedAirportChanged")
        .OnRowClick("onAirportClick")
    );

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n\r\n\r\n\r\n\r\n");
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
