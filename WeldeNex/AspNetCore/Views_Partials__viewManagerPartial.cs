/*
 * Renders a partial view for adjusting the pilot's head position and saving or deleting named
 * views. ExecuteAsync writes, in order, a script block, a panel of six range sliders with buttons,
 * a DevExtreme list of saved views fed by the Data controller, a hidden popup, and a form that the
 * script moves into that popup. At page load the script fills the sliders from the stored_data
 * object and then forwards each slider move through sendXPSetValue. Saving or deleting a named
 * view goes through PlaneAddView as an HTTP GET, after which the list reloads. The injected Url
 * and Html helpers supply the request URL and the list and popup markup.
 */
#pragma checksum "/Views/Partials/_viewManagerPartial.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "e63ae38049af4668629e360aeca8dbf2796b3b92"
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Razor.TagHelpers;
#line 1 "/Views/_ViewImports.cshtml"
using WeldeNex;

#line default
#line hidden
#line 2 "/Views/_ViewImports.cshtml"
using WeldeNex.Models;

#line default
#line hidden
#line 3 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 4 "/Views/_ViewImports.cshtml"
using DevExtreme.AspNet.Mvc;

#line default
#line hidden
    /// <summary>
    /// Each attribute pairs a source view path with a SHA1 hash of that file; the class itself is a
    /// RazorPage with a dynamic model, and nothing in it reads the model.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"e63ae38049af4668629e360aeca8dbf2796b3b92", @"/Views/Partials/_viewManagerPartial.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__viewManagerPartial : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Shared by every render because the value never changes; the id is the selector the
        /// script passes to the popup's contentTemplate, so renaming it breaks the dialog.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("saveview_form"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Cancelling the submit event keeps the browser from posting or reloading the page when
        /// OK, DELETE or CANCEL is pressed, so those buttons only run their onclick handlers.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("onsubmit", new global::Microsoft.AspNetCore.Html.HtmlString("return false;"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the tag helper context for the form while it renders; Begin sets it and End
        /// restores the enclosing one, which is null here.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer = null;
        /// <summary>
        /// Backing field for the lazily built scope manager below.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // Built on first use and then reused, with the page's own writing-scope callbacks,
                // so child content of a tag helper is captured into a buffer instead of going
                // straight to the response.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// The form tag helper and the one that renders pending end-of-form content both attach to
        /// the single form element in this view.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Output order matters to the script: its setup runs at document ready, after the sliders,
        /// list, popup and form written further down already exist.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // showSaveViewForm opens the popup in save mode and switches to delete mode when
            // todelete is truthy. For example, the SET PILOT button calls it with 'Pilot', which
            // fills the text box with that name and shows OK, not DELETE. submitSaveViewForm takes
            // the action code of the pressed button: 0 for OK, 2 for DELETE, 1 for CANCEL.
            WriteLiteral(@"<script>
    var saveview_popup;

    function showSaveViewForm(name, todelete) {
        saveview_popup.show();
        $(""#saveview_label"").html(""Save view as:"");
        $(""#saveview_button_ok"").show();
        $(""#saveview_button_delete"").hide();

        if (todelete) {
            $(""#saveview_button_ok"").hide();
            $(""#saveview_button_delete"").show();
            $(""#saveview_todelete"").val(todelete);
            $(""#saveview_label"").html(""Delete view named:"");
        }

        $(""#view_name"").val(name);
        $(""#view_name"").focus();
    }

    function submitSaveViewForm(action) {
        console.log('submitSaveViewForm ' + action);
        saveview_popup.hide();

        if (action == 0) {
            PlaneAddView($('#view_name').val());
            if ($('#view_name').val().toLowerCase() == ""pilot"") sendXPCommand(""sim/view/quick_look_0_mem"");
        }

        if (action == 2) {
            PlaneAddView($('#view_name').val(), true);
        }

        ");
            // Runs for every action code, cancel included. For OK and DELETE, PlaneAddView reloads
            // the list a second time once its GET request returns. refreshViews copies the six
            // pilots_head values from stored_data into the sliders and into their value labels.
            WriteLiteral(@"$(""#viewsPlane"").dxList(""instance"").reload();
    }


    function refreshViews() {

        //if ($(""#pilots_head_x"").val() != stored_data[""sim/graphics/view/pilots_head_x""])
            $(""#pilots_head_x"").val(stored_data[""sim/graphics/view/pilots_head_x""]);

        //if ($(""#pilots_head_y"").val() != stored_data[""sim/graphics/view/pilots_head_y""])
            $(""#pilots_head_y"").val(stored_data[""sim/graphics/view/pilots_head_y""]);

        //if ($(""#pilots_head_z"").val() != stored_data[""sim/graphics/view/pilots_head_z""])
            $(""#pilots_head_z"").val(stored_data[""sim/graphics/view/pilots_head_z""]);

        //if ($(""#pilots_head_psi"").val() != stored_data[""sim/graphics/view/pilots_head_psi""])
            $(""#pilots_head_psi"").val(stored_data[""sim/graphics/view/pilots_head_psi""]);

        //if ($(""#pilots_head_the"").val() != stored_data[""sim/graphics/view/pilots_head_the""])
            $(""#pilots_head_the"").val(stored_data[""sim/graphics/view/pilots_head_the""]);

        //if ($(""");
            // The ready handler first takes the popup instance and gives it the hidden form as
            // content, then fills the sliders once from stored_data.
            WriteLiteral(@"#pilots_head_phi"").val() != stored_data[""sim/graphics/view/pilots_head_phi""])
            $(""#pilots_head_phi"").val(stored_data[""sim/graphics/view/pilots_head_phi""]);

        $(""#pilots_head_x_value"").text(stored_data[""sim/graphics/view/pilots_head_x""]);
        $(""#pilots_head_y_value"").text(stored_data[""sim/graphics/view/pilots_head_y""]);
        $(""#pilots_head_z_value"").text(stored_data[""sim/graphics/view/pilots_head_z""]);
        $(""#pilots_head_psi_value"").text(stored_data[""sim/graphics/view/pilots_head_psi""]);
        $(""#pilots_head_the_value"").text(stored_data[""sim/graphics/view/pilots_head_the""]);
        $(""#pilots_head_phi_value"").text(stored_data[""sim/graphics/view/pilots_head_phi""]);
    }

    $(document).ready(function () {
        saveview_popup = $(""#saveview-popup"").dxPopup(""instance"");
        saveview_popup.option(""contentTemplate"", $(""#saveview_form""));

        refreshViews();

        $(document).on('input', '#pilots_head_x', function () {
            //console.log($");
            // Handlers are delegated from document, so they find each slider by id when the event
            // fires. Every input event while dragging sends the slider's current value at once,
            // with no throttling. The value labels are not updated here but by refreshViews.
            WriteLiteral(@"(this).val());

            sendXPSetValue(""sim/graphics/view/pilots_head_x"", $(this).val());
            //$(""#pilots_head_x_value"").text($(this).val());
        });

        $(document).on('input', '#pilots_head_y', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/graphics/view/pilots_head_y"", $(this).val());
            //$(""#pilots_head_y_value"").text($(this).val());
        });

        $(document).on('input', '#pilots_head_z', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/graphics/view/pilots_head_z"", $(this).val());
            //$(""#pilots_head_z_value"").text($(this).val());
        });

        $(document).on('input', '#pilots_head_psi', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/graphics/view/pilots_head_psi"", $(this).val());
            //$(""#pilots_head_psi_value"").text($(this).val());
        });

        $(document).on('input', '#pilots_head_");
            // PlaneAddView saves the view under name or, with todelete, deletes it, and reloads
            // the list from the request's success callback.
            WriteLiteral(@"the', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/graphics/view/pilots_head_the"", $(this).val());
           // $(""#pilots_head_the_value"").text($(this).val());
        });

        $(document).on('input', '#pilots_head_phi', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/graphics/view/pilots_head_phi"", $(this).val());
           // $(""#pilots_head_phi_value"").text($(this).val());
        });

    });

    function PlaneAddView(name, todelete) {
        var url = '");
#line 53 "/Views/Partials/_viewManagerPartial.cshtml"
// The name is only known in the browser, so the server renders the route URL with the VARID token
// in the id slot and the script swaps in the real name at request time.
Write(Url.Action("PlaneAddView", "Data", new { id = "VARID" }));

#line default
#line hidden
            // String replace swaps only the first VARID for the name, which goes in URL-encoded.
            // Adding deleteView=true turns the same request into a delete.
            WriteLiteral(@"';
        url = url.replace(""VARID"", encodeURIComponent(name));

        if (todelete) url += ""?deleteView=true"";

        $.get(url, function (data) {
            console.log(""PlaneAddView "" + data);
            $(""#viewsPlane"").dxList(""instance"").reload();
        });
    }

    function viewsPlane_List_ItemClick(e) {
        //console.log(e);
        sendXP_PLANEVIEW(e.itemData.name);
    }

    function viewsPlane_List_updateSelection() {
        $(""#viewsPlane"").dxList(""instance"").reload();
    }
</script>

<div style=""padding: 10px 10px 0 10px;"">
    <div class=""row"">
        <div class=""col-8"">
            <div class=""card bg-dark"">
                <div class=""card-body"">
                    <div class=""form"">
                        <div class=""form-group"">
                            <label class=""text-white float-right"" id=""pilots_head_x_value""></label>
                            <label class=""text-white"">Pilot's head X:</label>
                            <input type=""range"" class=""nice");
            // X, Y and Z sliders all span -100 to 100 in 0.001 steps and start at 0 until
            // refreshViews sets them from stored_data.
            WriteLiteral(@"-range pilots_head"" min=""-100"" max=""100"" value=""0"" step=""0.001"" style=""width:100%;"" id=""pilots_head_x"">
                        </div>

                        <div class=""form-group"">
                            <label class=""text-white float-right"" id=""pilots_head_y_value""></label>
                            <label class=""text-white"">Pilot's head Y:</label>
                            <input type=""range"" class=""nice-range pilots_head"" min=""-100"" max=""100"" value=""0"" step=""0.001"" style=""width:100%;"" id=""pilots_head_y"">
                        </div>

                        <div class=""form-group"">
                            <label class=""text-white float-right"" id=""pilots_head_z_value""></label>
                            <label class=""text-white"">Pilot's head Z:</label>
                            <input type=""range"" class=""nice-range pilots_head"" min=""-100"" max=""100"" value=""0"" step=""0.001"" style=""width:100%;"" id=""pilots_head_z"">
                        </div>

                        <div ");
            // Heading spans -180 to 180 and pitch -90 to 90, both in 0.001 steps.
            WriteLiteral(@"class=""form-group"">
                            <label class=""text-white float-right"" id=""pilots_head_psi_value""></label>
                            <label class=""text-white"">Pilot's head heading:</label>
                            <input type=""range"" class=""nice-range pilots_head"" min=""-180"" max=""180"" value=""0"" step=""0.001"" style=""width:100%;"" id=""pilots_head_psi"">
                        </div>

                        <div class=""form-group"">
                            <label class=""text-white float-right"" id=""pilots_head_the_value""></label>
                            <label class=""text-white"">Pilot's head pitch:</label>
                            <input type=""range"" class=""nice-range pilots_head"" min=""-90"" max=""90"" value=""0"" step=""0.001"" style=""width:100%;"" id=""pilots_head_the"">
                        </div>

                        <div class=""form-group"">
                            <label class=""text-white float-right"" id=""pilots_head_phi_value""></label>
                            ");
            // Roll spans -180 to 180. RESET sends the command named in its onclick handler. The
            // SET buttons open the save dialog with a preset name, and a name that lowercases to
            // "pilot" also sends the quick-look command after saving.
            WriteLiteral(@"<label class=""text-white"">Pilot's head roll:</label>
                            <input type=""range"" class=""nice-range pilots_head"" min=""-180"" max=""180"" value=""0"" step=""0.001"" style=""width:100%;"" id=""pilots_head_phi"">
                        </div>

                        <div class=""text-center"">
                            <button type=""submit"" class=""btn btn-warning float-left"" style=""width:100px;"" onclick=""sendXPCommand('sim/view/3d_cockpit_cmnd_look');"">RESET</button>
                            <button type=""submit"" class=""btn btn-info"" style=""width:120px;"" onclick=""showSaveViewForm('Pilot');"">SET PILOT</button>
                            <button type=""submit"" class=""btn btn-info"" style=""width:120px;"" onclick=""showSaveViewForm('Cockpit');"">SET COCKPIT</button>
                            <button type=""submit"" class=""btn btn-info"" style=""width:120px;"" onclick=""showSaveViewForm('Copilot');"">SET COPILOT</button>
                            <button type=""submit"" class=""btn btn-info float-right"" s");
            // SAVE AS passes no name, so the dialog opens without one of the preset names. Each
            // quick button in the right column sends the same look command, then sendXP_PLANEVIEW
            // with a lowercase view name.
            WriteLiteral(@"tyle=""width:100px;"" onclick=""showSaveViewForm();"">SAVE AS</button>
                        </div>
                    </div>
                </div>
            </div>
        </div>
        <div class=""col-4"">
            <div class=""card bg-dark"">
                <div class=""card-body"">
                    <div class=""text-center"">
                        <button type=""button"" class=""btn btn-sm btn-primary float-left"" onclick=""sendXPCommand('sim/view/3d_cockpit_cmnd_look'); sendXP_PLANEVIEW('pilot');"">PILOT</button>
                        <button type=""button"" class=""btn btn-sm btn-primary"" onclick=""sendXPCommand('sim/view/3d_cockpit_cmnd_look'); sendXP_PLANEVIEW('cockpit'); "">COCKPIT</button>
                        <button type=""button"" class=""btn btn-sm btn-primary float-right"" onclick=""sendXPCommand('sim/view/3d_cockpit_cmnd_look'); sendXP_PLANEVIEW('copilot'); "">COPILOT</button>
                        <hr />
                    </div>

                    ");
#line 96 "/Views/Partials/_viewManagerPartial.cshtml"
               // Items load from the Data controller's PlaneViews action and are deleted through
               // PlaneDeleteView, keyed by the name field. That is the same field the item click
               // handler passes to sendXP_PLANEVIEW, so the two must stay in step. Deleting uses
               // toggle mode and reloads the list afterwards.
               Write(Html.DevExtreme().List()
                        .ID("viewsPlane")
                        .Height(525)
                        .DataSource(d => d.WebApi().Controller("Data")
                            .LoadAction("PlaneViews")
                            .DeleteAction("PlaneDeleteView")
                            .Key(new[] { "name" }))
                        .DataSourceOptions(o => {
                            // With paging off the data source asks for the whole list in one load;
                            // the large page size backs this up.
                            o.Paginate(false);
                            o.PageSize(10000);
                            })
                        .AllowItemDeleting(true)
                        .ItemDeleteMode(ListItemDeleteMode.Toggle)
                        .OnItemClick("viewsPlane_List_ItemClick")
                        .OnItemDeleted("viewsPlane_List_updateSelection")
                        .ItemTemplate(new RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
                            // Output is redirected to the template writer while the item template
                            // is produced, so the placeholder text goes into the template and not
                            // into the page. PopWriter must follow PushWriter, or later markup
                            // would keep going to the template.
                            PushWriter(__razor_template_writer);
                            WriteLiteral("<%= name %>");
                            PopWriter();
                        }
                ))));

#line default
#line hidden
            WriteLiteral(@"
                </div>
            </div>
        </div>
    </div>

    <div id=""saveview-popup-settings"">
        ");
#line 114 "/Views/Partials/_viewManagerPartial.cshtml"
   // Starts hidden and is shown only by showSaveViewForm. Clicking outside does not close it, so
   // the dialog closes through its buttons or the close button. Its content is replaced at
   // document ready by the saveview_form element.
   Write(Html.DevExtreme().Popup()
            .ID("saveview-popup")
            .ElementAttr("class", "popup")
            .Width(400)
            .Height(250)
            .ShowTitle(true)
            .ShowCloseButton(true)
            .Title("Confirmation!")
            .Visible(false)
            .DragEnabled(false)
            .CloseOnOutsideClick(false));

#line default
#line hidden
            // The hidden attribute keeps the form out of view in the page; it is seen only after
            // the popup takes it as its content template.
            WriteLiteral("\r\n    </div>\r\n\r\n    <div id=\"saveview-form-layout\" hidden>\r\n        ");
            // The lambda writes the form's child content: the name box, a hidden todelete field
            // starting at 0, and three buttons that pass action codes 0, 2 and 1 to
            // submitSaveViewForm.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "e63ae38049af4668629e360aeca8dbf2796b3b9216898", async() => {
                WriteLiteral(@"
            <div class=""row"">
                <div class=""col-sm-12"">
                    <div class=""form-group"">
                        <label id=""saveview_label"">Save view as:</label>
                        <input type=""text"" class=""form-control"" id=""view_name"" autofocus>
                        <input type=""hidden"" class=""form-control"" id=""saveview_todelete"" value=""0"">
                    </div>

                    <button id=""saveview_button_ok"" type=""submit"" class=""btn btn-outline-info"" style=""width:80px;"" onclick=""submitSaveViewForm(0);"">OK</button>
                    <button id=""saveview_button_delete"" type=""submit"" class=""btn btn-outline-info"" style=""width:80px; display:none"" onclick=""submitSaveViewForm(2);"">DELETE</button>
                    <button type=""submit"" class=""btn btn-outline-info"" style=""width:80px;"" onclick=""submitSaveViewForm(1);"">CANCEL</button>
                </div>
            </div>
        ");
            }
            );
            // Both tag helpers must be created and added before RunAsync, and the two static
            // attributes added too, so that they appear on the rendered form element.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When no tag helper set the content itself, the child content from the lambda above
            // is rendered into the output.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Ends the form's scope and restores the outer context; every Begin needs a matching
            // End.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are filled in by the framework before ExecuteAsync runs. Url builds the
        /// PlaneAddView address, and Html provides the DevExtreme list and popup builders.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
