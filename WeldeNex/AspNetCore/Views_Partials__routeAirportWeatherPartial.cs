/*
 * Renders a read-only DevExtreme Form for the METAR and TAF of a WeldeNex.Models.AirportWeather
 * model, followed by two buttons that open popup dialogs. The form takes its values from the
 * page's Model, which the caller must supply. The buttons read metartaf.metarTR and metartaf.tafTR
 * from a script object that must already exist on the page when they are clicked.
 */
#pragma checksum "/Views/Partials/_routeAirportWeatherPartial.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "87b73402f838e772f3730fb12cd77a472c8502c7"
namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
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
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"87b73402f838e772f3730fb12cd77a472c8502c7", @"/Views/Partials/_routeAirportWeatherPartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__routeAirportWeatherPartial : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Declared async but awaits nothing; warning 1998 is suppressed around it for that reason.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The form is written before the literal buttons, so the buttons appear below it.
            Write(
#line 3 "/Views/Partials/_routeAirportWeatherPartial.cshtml"
 Html.DevExtreme().Form<WeldeNex.Models.AirportWeather>()
    .ID("routeFormWeather")
    .ColCount(1)
    .Items(it => {
        // Read-only text boxes show the values without letting users edit them; nothing on this
        // form submits data.
        it.AddSimpleFor(m => m.METAR).Editor(e => e.TextBox().ReadOnly(true));
        it.AddSimpleFor(m => m.TAF).Editor(e => e.TextBox().ReadOnly(true));
    })
    .FormData(Model)
);

#line default
#line hidden
            // Each onclick calls Swal.fire with a title and the matching metartaf field, so the
            // popup shows whatever that script object holds when the button is clicked.
            WriteLiteral(@"
<br />
<div class=""text-center"">    
    <button type=""button"" class=""btn btn-sm btn-info"" onclick=""Swal.fire('METAR', metartaf.metarTR);"">METAR</button>
    <button type=""button"" class=""btn btn-sm btn-info"" onclick=""Swal.fire('TAF', metartaf.tafTR);"">TAF</button>
</div>
<br />

");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These injected helpers are set before rendering; only Html is used above.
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
