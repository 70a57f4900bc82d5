/*
 * Displays six fields of an Airports record, passed in as the view's model, in a DevExtreme form
 * that cannot be edited. Each field is a read-only text box, and the fields are laid out in two
 * columns. The form has no script, no submit button and no change handlers, so it is for display
 * only.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line default
    using Microsoft.AspNetCore.Mvc.Razor;

    #line 1 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\Partials\_routeAirportFormPartial.cshtml"
    using DevExtreme.AspNet.Mvc;

    #line default
    #line 3 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\Partials\_routeAirportFormPartial.cshtml"
    using DevExtreme.AspNet.Mvc.Builders;

    #line default
    #line 4 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\Partials\_routeAirportFormPartial.cshtml"
    using DevExtreme.AspNet.Mvc.Factories;

    #line default
    #line 5 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\Partials\_routeAirportFormPartial.cshtml"

    #line default
    #line 6 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\Partials\_routeAirportFormPartial.cshtml"
    using Microsoft.EntityFrameworkCore;

    #line default
    #line 7 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\Partials\_routeAirportFormPartial.cshtml"
    using WeldeNex.Models;

    #line default
    #line 3 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\_ViewImports.cshtml"

    #line default
    #line 4 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\_ViewImports.cshtml"

    #line default
    #line 5 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Identity;

    #line default
    
    #line 6 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\_ViewImports.cshtml"
    using DevExtreme.AspNet.Mvc;

    #line default
    /// <summary>
    /// Pairs each source path, the form's view and the shared imports file, with its SHA1 checksum.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"0d73d17dcaed84817c8e816d440fb21e04fa7363", @"/Views/Partials/_routeAirportFormPartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__routeAirportFormPartial : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {

        #line hidden
        /// <summary>
        /// Set from the request's services when the page is activated; only Html is used here, to
        /// reach the DevExtreme form builder.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
        #pragma warning disable 1998
        /// <summary>
        /// Writes the form and then three line breaks. The page model is dynamic, so FormData gets
        /// whatever object the caller passes, while the field expressions are typed against
        /// Airports.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            // Page script can find the widget through the ID routeFormAirport. With ColCount 2 the
            // six items fill the grid row by row: Icao with Name, Elevation with Country, then
            // TransitionAlt with Iata.
            Write(Html.DevExtreme().Form<Airports>().ID("routeFormAirport")
                .ColCount(2).Items(it =>
                {
                    // Each field is bound through an expression, so its data field and label come
                    // from the Airports property it names. ReadOnly makes the text box refuse
                    // edits.
                    it.AddSimpleFor(m => m.Icao).Editor(e => e.TextBox().ReadOnly(true));
                    it.AddSimpleFor(m => m.Name).Editor(e => e.TextBox().ReadOnly(true));
                    // Elevation goes in a text box, not a numeric editor, so its value is shown as
                    // plain text with no number formatting.
                    it.AddSimpleFor(m => m.Elevation).Editor(e => e.TextBox().ReadOnly(true));
                    it.AddSimpleFor(m => m.Country).Editor(e => e.TextBox().ReadOnly(true));
                    // TransitionAlt, like every other field here, has no validation rules, since
                    // none of the values can be changed in this form.
                    it.AddSimpleFor(m => m.TransitionAlt).Editor(e => e.TextBox().ReadOnly(true));
                    it.AddSimpleFor(m => m.Iata).Editor(e => e.TextBox().ReadOnly(true));
                }).FormData(Model));
            // Adds only whitespace after the form; nothing else follows in the output.
            WriteLiteral("\r\n\r\n\r\n");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
