/*
 * Renders the Airports page body for the shared layout. It sets the page title, then registers
 * four named sections that the layout places where it renders them, while the body itself writes
 * only line breaks. mainContainer holds a style rule and the Tabs/_widgetTabView partial, and
 * header prints the heading. The section bodies run later, when the layout asks for them.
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
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using DevExtreme.AspNet.Data;
    using DevExtreme.AspNet.Mvc;
    using WeldeNex;
#nullable restore
#line 1 "/Views/MFD/Index.cshtml"
using WeldeNex.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "/Views/MFD/Index.cshtml"
using DevExtreme.AspNet.Mvc;

#line default
#line hidden
#nullable disable
    #nullable restore
    #line default
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b6028cfab8119b056e1b34ad164642a0ee2f547c", @"/Views/MFD/Index.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public partial class Views_MFD_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n\r\n");
#nullable restore
#line 9 "/Views/MFD/Index.cshtml"
  
    // The title is set before any section is defined. The layout executes only after this method
    // returns, so the value is already in ViewData whenever the layout reads it.
    ViewData["Title"] = "Airports";

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            // These are script tags, even though the section is named "styles". They come from the
            // npm packages the server serves under /lib; jQuery is the layout's.
            DefineSection("styles", async() => {
                WriteLiteral(@"
    <script src=""/lib/jszip/dist/jszip.min.js""></script>
");
            }
            );
            // Section bodies are deferred lambdas, so nothing here is written until the layout
            // renders mainContainer. If the layout neither renders nor ignores a defined section,
            // ASP.NET Core fails the request.
            DefineSection("mainContainer", async() => {
                // The unscoped .dx-button rule shrinks every DevExtreme button in the document to
                // 80 percent of its size, not only those inside this section.
                WriteLiteral(@"
    <script>
        $(document).ready(function () {
            
        });
    </script>

    <style>
        .dx-button {
            zoom: 0.8;
        }
    </style>

");
#nullable restore
#line 39 "/Views/MFD/Index.cshtml"
     // Html.Partial renders Tabs/_widgetTabView synchronously into this section's output, after
     // the script and style above.
     Write(Html.Partial("Tabs/_widgetTabView"));

#line default
#line hidden
#nullable disable
            }
            );
            DefineSection("header", async() => {
                WriteLiteral("\r\n    <h2>Airports</h2>\r\n");
            }
            );
            // petite-vue and axios load with the navbar options, from the npm packages under /lib.
            DefineSection("navbar_options", async() => {
                WriteLiteral(@"
    <script src=""/lib/petite-vue/dist/petite-vue.iife.js""></script>
    <script src=""/lib/axios/dist/axios.js""></script>
");
            }
            );
#nullable restore
#line 45 "/Views/MFD/Index.cshtml"
  
    // Html.Raw wraps the action name toggleAirports so it is held as HTML content that is not
    // encoded when written, rather than as a plain string.
    var menu_items = new
    {
        items = new[]{
            new
            {
                text = "Airports",
                onClick = new
                {
                    action = Html.Raw("toggleAirports")
                }
            }
        }
    };

#line default
#line hidden
#nullable disable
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
        /// <summary>
        /// The framework's activator sets these injected helpers before ExecuteAsync runs, so calls
        /// such as Html.Partial depend on that ordering.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
        #nullable disable
    }
}
#pragma warning restore 1591
