/*
 * Renders the simulator view-control panel: a left column with cockpit-seat, livery, time-of-day,
 * date and field-of-view controls, a middle list of plane views and a right list of X-Plane views.
 * ExecuteAsync writes the markup in one pass, mixing literal HTML and script with DevExtreme
 * widget output. The Html property must be injected before ExecuteAsync runs, because the
 * DevExtreme builders are reached through it. Every user action ends in one of the client
 * functions sendXPCommand, sendXPSetValue, sendXP_PLANEVIEW or sendXP_SLIV.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using DevExtreme.AspNet.Mvc;
    using DevExtreme.AspNet.Mvc.Builders;
    using DevExtreme.AspNet.Mvc.Factories;
    using Microsoft.AspNetCore.Mvc.Razor;
    #line 1 "/Views/_ViewImports.cshtml"
    using WeldeNex;
    
    #line default
    #line hidden
    /// <summary>
    /// Each checksum attribute pairs a SHA1 hash with the view path it belongs to; this page uses
    /// two, one for the partial and one for its imports file.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"5b93326f3946076e6d4e7f1fddbd4d2066ebefb4", @"/Views/Partials/_viewPartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__viewPartial : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Output order follows the page top to bottom, so the style and script blocks reach the
        /// browser before the widgets they target.
        /// </summary>
        public async override System.Threading.Tasks.Task ExecuteAsync()
        {
            // The field-of-view handler is bound on document, so it also fires for sliders
            // inserted later, and it sends a value only while the slider is visible. The timeOnSim
            // update sits outside the ready callback and runs once, when the script is parsed;
            // jQuery's val() reads only the first matching timeOfDaySlider.
            WriteLiteral(@"<style>
    .dx-dateviewroller-year {
        visibility: hidden;
    }
</style>

<script>
    $(document).ready(function () {
        setXPDay()

        $(document).on('input', '.fieldOfViewSlider', function () {
            if ($("".fieldOfViewSlider"").is("":visible"")) {
                sendXPSetValue(""sim/graphics/view/field_of_view_deg"", $(this).val());
            }
        });
    });    
    //--------------

    function viewsXP_List_ItemClick(e) {
        //console.log(e);
        sendXPCommand(e.itemData.command);
    }

    function viewsPlane_List_ItemClick(e) {
        //console.log(e);
        sendXP_PLANEVIEW(e.itemData.name);
    }

    if ($("".timeOnSim"").is("":visible"")) {
        $('.timeOnSim').text(formatTimeSlider($("".timeOfDaySlider"").val()));
    }

");
            // isPFD and isMFD are tested independently, so if both are true both the modal and the
            // dual container open. Each cockpit button first sends the 3D cockpit look command and
            // then the named plane view.
            WriteLiteral(@"
    //---------------------
    function showViewManager() {
        if (isPFD) showModal(""viewmanager"");
        if (isMFD) dualContainerOption(""VIEW MANAGER"", true);
    }
</script>

<div style=""width:100%; height: auto; overflow-y:scroll; overflow-x:hidden"">
    <div class=""row"" style=""height:100vh; padding: 0px 10px 0 10px;"">
        <div class=""col"" style=""min-width: 50vh; max-height: 90vh;"">
            <br />
            <div class=""text-center text-white-50"">
                <h6>COCKPIT VIEW</h6>
            </div>
            <div class=""card bg-dark"">
                <div class=""card-body text-center"">
                    <button type=""button"" class=""btn btn-primary float-left"" onclick=""sendXPCommand('sim/view/3d_cockpit_cmnd_look'); sendXP_PLANEVIEW('pilot');"">PILOT</button>
                    <button type=""button"" class=""btn btn-primary"" onclick=""sendXPCommand('sim/view/3d_cockpit_cmnd_look'); sendXP_PLANEVIEW('cockpit');"">COCKPIT</button>
                    <button ty");
            // Each livery button sends 'sim/view/circle' before its livery action, so the view
            // switch is queued first.
            WriteLiteral(@"pe=""button"" class=""btn btn-primary float-right"" onclick=""sendXPCommand('sim/view/3d_cockpit_cmnd_look'); sendXP_PLANEVIEW('copilot');"">COPILOT</button>
                </div>
            </div>

            <br />
            <div class=""text-center text-white-50"">
                <h6>LIVERY</h6>
            </div>
            <div class=""card bg-dark"">
                <div class=""card-body text-center"">
                    <button type=""button"" class=""btn btn-primary float-left"" onclick=""sendXPCommand('sim/view/circle'); sendXPCommand('sim/operation/prev_livery');"">Previous </button>
                    <button type=""button"" class=""btn btn-primary "" onclick=""sendXPCommand('sim/view/circle'); sendXP_SLIV();"">Save</button>
                    <button type=""button"" class=""btn btn-primary float-right"" onclick=""sendXPCommand('sim/view/circle'); sendXPCommand('sim/operation/next_livery');"">Next </button>
                </div>
            </div>

            <br />
            <div class=""text-center te");
            WriteLiteral(@"xt-white-50"">
                <h6>TIME OF THE DAY</h6>
            </div>
            <div class=""card bg-dark"">
                <div class=""card-body text-center"">
                    <label class=""timeOnSim text-white float-right""></label>
");
            // The range 0 to 86399 gives 86,400 integer steps, matching the seconds in a day, and
            // the starting value 43200 is the midpoint.
            WriteLiteral(@"
                    <input type=""range"" class=""nice-range timeOfDaySlider"" min=""0"" max=""86399"" value=""43200"" step=""1"" style=""width:100%;"" id=""timeOfDaySlider3"">
                </div>

                <div class=""card-body text-center"">
                    ");
#line 102 "/Views/Partials/_viewPartial.cshtml"
               // The "MMMM dd" format shows only month and day, and the CSS at the top hides the
               // year roller to match. DateTime.Now is the server's clock at render time. The
               // change handler is passed by name as a string and is looked up on the client.
               Write(Html.DevExtreme().DateBox()
                        .ID("xp_day")
                        .Type(DateBoxType.Date)
                        .PickerType(DateBoxPickerType.Rollers)
                        .DisplayFormat("MMMM dd")
                        .Value(DateTime.Now)
                        .OnValueChanged("dateBox_valueChanged")
                    );

#line default
#line hidden
            // The slider starts at 60 within 0 to 200; the delegated input handler in the script
            // forwards each move.
            WriteLiteral(@"

                </div>
            </div>
            <br />

            <div class=""text-center text-white-50"">
                <h6>FIELD OF VIEW</h6>
            </div>
            <div class=""card bg-dark"">
                <div class=""card-body text-center"">
                    <input type=""range"" class=""nice-range fieldOfViewSlider"" min=""0"" max=""200"" value=""60"" step=""1"" style=""width:100%;"" id=""fieldOfViewSlider1"">
                </div>
            </div>

        </div>
        <div class=""col"" style=""min-width: 50vh; max-height: 90vh;"">
            <br />
            <div class=""text-center text-white-50"">
                <a href=""#"" onclick='$(""#viewsPlane"").dxList(""instance"").reload();' class=""pull-left"">Refresh</a>
                <h6 onclick='$(""#viewsPlane"").dxList(""instance"").reload();'>PLANE VIEWS</h6>
            </div>
            <div class=""card bg-dark"">
                <div class=""card-body"">
                    ");
#line 146 "/Views/Partials/_viewPartial.cshtml"
               // The ID "viewsPlane" must stay in step with the Refresh link and header, which
               // reload the list through $("#viewsPlane").dxList("instance"). With paging off and
               // a page size of 10000, one request loads every item. A click passes itemData.name
               // to sendXP_PLANEVIEW.
               Write(Html.DevExtreme().List()
                        .ID("viewsPlane")
                        .Height(550)
                        .DataSource(d => d.Mvc().Controller("Data").LoadAction("PlaneViews"))
                        .DataSourceOptions(o => o.Paginate(false).PageSize(10000))
                        .AllowItemDeleting(false)
                        .OnItemClick("viewsPlane_List_ItemClick")
                        .ItemTemplate(new RazorBlock(item => new HelperResult(async (__razor_template_writer) =>
                        {
                            // PushWriter sends output into the template writer, so the literal
                            // becomes the item template and not page output. PopWriter must
                            // follow, or the rest of the page would be written into the template.
                            PushWriter(__razor_template_writer);
                            // "<%= name %>" is a client-side template placeholder that DevExtreme
                            // fills with each item's name field.
                            WriteLiteral("<%= name %>");
                            PopWriter();
                        })))
                    );

#line default
#line hidden
            WriteLiteral(@"
                </div>
            </div>
            <a href=""#"" onclick='showViewManager();' class=""pull-left"">Manage views</a>
        </div>
        <div class=""col"" style=""min-width: 50vh; max-height: 90vh;"">
            <br />
            <div class=""text-center text-white-50"">
                <h6>X-PLANE VIEWS</h6>
            </div>
            <div class=""card bg-dark"">
                <div class=""card-body"">
                    ");
#line 169 "/Views/Partials/_viewPartial.cshtml"
               // Items from XPViews need a command field, since the click handler sends
               // itemData.command, while the template displays name.
               Write(Html.DevExtreme().List()
                        .ID("viewsXP")
                        .Height(550)
                        .DataSource(d => d.Mvc().Controller("Data").LoadAction("XPViews"))
                        .DataSourceOptions(o => o.Paginate(false).PageSize(10000))
                        .AllowItemDeleting(false)
                        .OnItemClick("viewsXP_List_ItemClick")
                        .ItemTemplate(new RazorBlock(item => new HelperResult(async (__razor_template_writer) =>
                        {
                            PushWriter(__razor_template_writer);
                            WriteLiteral("<%= name %>");
                            PopWriter();
                        })))
                    );

#line default
#line hidden
            // These closing tags end the card, the right column, the row and the scrolling wrapper
            // opened earlier.
            WriteLiteral("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// RazorInject properties are set by the view activator before ExecuteAsync runs; the
        /// private setters leave them read-only to the page.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is the only injected property this page uses, as the entry point for all three
        /// DevExtreme widgets.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
