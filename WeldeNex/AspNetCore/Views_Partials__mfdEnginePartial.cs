/*
 * Renders a two-column engine panel: the left column, at least half the viewport wide, holds the
 * engine display partial, and the right column, after a line break, holds the electrical partial.
 * ExecuteAsync writes the fixed wrapper markup and awaits each partial in turn, so the output runs
 * open wrapper, engine display, column switch, electrical, closing tags. The outer container
 * carries the noselect class.
 */
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    /// <summary>
    /// Each attribute pairs a SHA1 checksum with a view path, one for this page and one for the
    /// shared view imports, so the Razor runtime can match the page to its sources.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"19f3fd257019281a254d9bb042c0991aa082fbbf", @"/Views/Partials/_mfdEnginePartial.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__mfdEnginePartial : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<div id=\"mfd-engine-container\" class=\"noselect\">\r\n    <div class=\"row\">\r\n        <div class=\"col\" style=\"min-width: 50vw;\">\r\n");
            // Each partial is awaited before the next literal is written, so its markup lands
            // exactly between the surrounding column tags.
            await Html.RenderPartialAsync("~/Views/Partials/_efisEngineDisplayPartial.cshtml");
            WriteLiteral("        </div>\r\n        <div class=\"col\">\r\n            <br />\r\n");
            await Html.RenderPartialAsync("~/Views/Partials/_efisElectricalPartial.cshtml");
            WriteLiteral("        </div>\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The Razor view activator fills these properties through RazorInject before ExecuteAsync
        /// runs. Of them, only Html is used here, for the two partial renders.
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
#pragma warning restore 1591
