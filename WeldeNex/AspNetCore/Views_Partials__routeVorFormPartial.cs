/*
 * Renders a read-only DevExtreme form for an EarthNav model, showing name, frequency, elevation
 * and range in two columns. Below it, the page adds four buttons and a script. Each button sends
 * the active waypoint's frequency to one X-Plane radio dataref through sendXPSetValue. The form
 * and the buttons take their data from different places: the form binds to Model, while the script
 * reads getActiveWaypointData() in the browser.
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
#line 1 "C:\REPOSITORIES\WELDENEX\Source\WeldeNex\Views\_ViewImports.cshtml"
using WeldeNex.Models;

#line default
#line hidden
#line 2 "C:\REPOSITORIES\WELDENEX\Source\WeldeNex\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 3 "C:\REPOSITORIES\WELDENEX\Source\WeldeNex\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 4 "C:\REPOSITORIES\WELDENEX\Source\WeldeNex\Views\_ViewImports.cshtml"
using DevExtreme.AspNet.Mvc;

#line default
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"d84f9592191e34099fd447b3fd6cb86615a76f16", @"/Views/Partials/_routeVorFormPartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__routeVorFormPartial : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the form markup first, then the buttons and script as one literal block, so the
        /// buttons always appear below the form.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#line 1 "C:\REPOSITORIES\WELDENEX\Source\WeldeNex\Views\Partials\_routeVorFormPartial.cshtml"
// The form is typed to EarthNav while the page model is dynamic, so whatever is passed as Model
// must have the four bound members.
Write(Html.DevExtreme().Form<EarthNav>()
              .ID("routeFormVor")
              .ColCount(2)
              .Items(it => {
                  // Every editor is read-only, so the form only displays values and never collects
                  // input.
                  it.AddSimpleFor(m => m.Name).Editor(e => e.TextBox().ReadOnly(true));
                  it.AddSimpleFor(m => m.Frequency).Editor(e => e.TextBox().ReadOnly(true));
                  it.AddSimpleFor(m => m.Elevation).Editor(e => e.TextBox().ReadOnly(true));
                  it.AddSimpleFor(m => m.Range).Editor(e => e.TextBox().ReadOnly(true));
              })
              .FormData(Model)
             );

#line default
#line hidden
            // Buttons pass 1 to 4 to routeSetVorFrequency. These map in order to NAV1 active, NAV2
            // active, NAV1 standby and NAV2 standby. For example, STB1 passes 3, which writes
            // data.metadata.Frequency to nav1_standby_frequency_hz. Any other number matches no
            // case and sends nothing. With no active waypoint, an alert is shown and no value is
            // sent.
            WriteLiteral(@"

<hr />
<div class=""text-center"">
    <button type='button' class='btn btn-sm btn-outline-primary' onclick='routeSetVorFrequency(1);'>NAV1</button>
    <button type='button' class='btn btn-sm btn-outline-primary' onclick='routeSetVorFrequency(2);'>NAV2</button>
    <button type='button' class='btn btn-sm btn-outline-primary' onclick='routeSetVorFrequency(3);'>STB1</button>
    <button type='button' class='btn btn-sm btn-outline-primary' onclick='routeSetVorFrequency(4);'>STB2</button>
</div>

<script>
    function routeSetVorFrequency(nav_type) {
        var data = getActiveWaypointData();

        if (data) {
            switch (nav_type) {
                case 1:
                    sendXPSetValue(""sim/cockpit/radios/nav1_freq_hz"", data.metadata.Frequency);
                    break;
                case 2:
                    sendXPSetValue(""sim/cockpit/radios/nav2_freq_hz"", data.metadata.Frequency);
                    break;
                case 3:
                    sendXPSetValue(""sim/cockpit2/radios/actuators/nav1_standby_frequency_hz"", data.metadata.Frequency);
                    break;
                case 4:
                    sendXPSetValue(""sim/cockpit2/radios/actuators/nav2_standby_frequency_hz"", data.metadata.Frequency);
                    break;
            }
        }
        else {
            Swal.fire(""Select waypoint first!"");
        }
    }
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These injected helpers are assigned before ExecuteAsync runs; of them, the render code
        /// above uses Html.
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
