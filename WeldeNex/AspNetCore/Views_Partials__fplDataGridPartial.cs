/*
 * Renders a DevExtreme grid of Fpl records that loads, updates and deletes rows through the Fpl
 * controller's actions, identifying each row by its Id. The grid shows filename, departure and
 * destination. Description, notes and position are hidden in the grid but appear in the popup edit
 * form, where position is chosen from a lookup loaded from the Positions controller. Each row
 * carries an Activate button that calls the client-side loadFPL function. With remote operations
 * on, paging and filtering are sent to the server.
 */
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using WeldeNex;
    using WeldeNex.Models;
    using DevExtreme.AspNet.Mvc;
    using System.Text.Encodings.Web;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"93bb1031d4af176bfd5ba92be57b525678f67629", @"/Views/Partials/_fplDataGridPartial.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__fplDataGridPartial : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole grid in one synchronous pass; nothing is awaited, so warning 1998 is
        /// switched off around it.
        /// </summary>
        public override async Task ExecuteAsync()
        {
Write(Html.DevExtreme().DataGrid<Fpl>()
    .ID("FplGrid")
    .ShowColumnLines(false)
    .ShowRowLines(true)
    .RowAlternationEnabled(true)
    .ShowBorders(true)
    .DataSource(d => d.Mvc()
        .Controller("Fpl")
        .LoadAction("GetFPLList")
        .UpdateAction("UpdateFpl")
        .DeleteAction("DeleteFpl")
        .Key("Id")
    )
    .Columns(columns =>
    {
        columns.AddFor(m => m.Filename).AllowEditing(false).Caption("FMS File");
        columns.AddFor(m => m.Departure).AllowEditing(false).Width(100);
        columns.AddFor(m => m.Destination).AllowEditing(false).Width(100);
        // Hidden in the grid but visible in the popup form, so Description, and likewise Notes and
        // Position, can only be edited there.
        columns.AddFor(m => m.Description).Visible(false).FormItem(i => i.Visible(true));
        columns.AddFor(m => m.Notes).Visible(false).FormItem(i => i.Visible(true));
        // The row stores the position Id, and the form shows the matching Name from
        // Positions/GetPositionsList.
        columns.AddFor(m => m.Position).Lookup(lookup => lookup
            .DataSource(d => d.Mvc().Controller("Positions").LoadAction("GetPositionsList").Key("Id"))
            .DisplayExpr("Name")
            .ValueExpr("Id")
        ).Visible(false).FormItem(i => i.Visible(true));
        // The Action column has filtering, sorting and editing turned off and is hidden from the
        // form, so it exists only to hold the button.
        columns.Add().Caption("Action").Width(100)
            .AllowFiltering(false)
                          .AllowSorting(false)
                          .AllowEditing(false).CellTemplate(new RazorBlock((object item) => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                        // Output goes to the template writer until PopWriter; without that call,
                        // later markup would land inside the template.
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n                        <div class=\"text-center\">\r\n");
                        // The widget fills in <%= %> and <%- %> for each row. JSON.stringify makes
                        // the filename a quoted JavaScript string, and <%- emits it unescaped. For
                        // Id 7 and filename a.fms, the call is loadFPL(7, 0, "a.fms").
                        WriteLiteral("                            <button type=\"button\" class=\"btn btn-sm btn-outline-primary\" onclick=\"loadFPL(parseInt('<%= data.Id %>'), 0, <%- JSON.stringify(data.Filename) %>);\">Activate</button>\r\n                        </div>\r\n                    ");
                        PopWriter();
                    }))).FormItem(i => i.Visible(false));
    })
    .Paging(p => p.PageSize(10))
    .FilterRow(f => f.Visible(true).ShowOperationChooser(false))
    .HeaderFilter(f => f.Visible(false))
    .GroupPanel(p => p.Visible(false))
    .Grouping(g => g.AutoExpandAll(false))
    .RemoteOperations(true)
    .Summary(s => s
        .TotalItems(totalItems => totalItems.AddFor(m => m.Id).SummaryType(DevExtreme.AspNet.Mvc.SummaryType.Count))
        .GroupItems(groupItems =>
            groupItems.Add().SummaryType(DevExtreme.AspNet.Mvc.SummaryType.Count)
        )
    )
    .FocusedRowEnabled(true)
    .Editing(editing =>{
        // Editing uses a popup and allows only updating and deleting, since adding is never
        // enabled.
        editing.Mode(GridEditMode.Popup);
        editing.AllowUpdating(true);
        editing.AllowDeleting(true);
        editing.Popup(p => {
            p.Title("Edit FPL").ShowTitle(true);
        });
    }));
    
WriteLiteral("\r\n\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are injected before ExecuteAsync runs; Html is what builds the grid.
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
