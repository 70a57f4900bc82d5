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
        /// <summary>
        /// Renders the MFD page. It sets the title, then registers the styles, mainContainer,
        /// header and navbar_options sections. Each DefineSection only stores a callback; the
        /// layout decides where each section is written out.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n\r\n");
#nullable restore
#line 9 "/Views/MFD/Index.cshtml"
  
    // The page title goes through ViewData so that markup outside this view can read it.
    ViewData["Title"] = "Airports";

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            // These are script tags, even though the section is named "styles". Each integrity
            // hash must match the exact file at its URL. A changed version or path without a new
            // hash makes the browser refuse the script.
            DefineSection("styles", async() => {
                WriteLiteral(@"
    <script src=""https://cdnjs.cloudflare.com/ajax/libs/jquery/3.4.1/core.js"" integrity=""sha512-/s0dz0GcegOWgb5hBuNzQmq76eyWVZCZ5MM/UEwYL1Hziu3YoTrJgURUCoDeDoFxiN9kPXVxavAY1UVZ8RD3iw=="" crossorigin=""anonymous""></script>
    <script src=""https://cdnjs.cloudflare.com/ajax/libs/jquery/3.4.1/jquery.js"" integrity=""sha512-SQAx0QsyL5AtzRLI2SS4ccbsEuqlfAlp/2xIsThVmb4MUmXg6TssL2cUFjnPDmJDFI3o+SdmSbrfrAGTRPb/CA=="" crossorigin=""anonymous""></script>
    <script src=""https://cdnjs.cloudflare.com/ajax/libs/globalizejs/0.1.1/globalize.js"" integrity=""sha512-7DCTiHuTgrl2u2lufDPMX78YrZtT+XFkDH4vdCP862CfM3Z7y5IwrN4GgasDfMwqg0TTRcgo6NThz9T8tZQhSw=="" crossorigin=""anonymous""></script>
    <script src=""https://cdnjs.cloudflare.com/ajax/libs/jszip/3.3.0/jszip.min.js"" integrity=""sha512-pdb2dXdpOcrkwvnMC3oIDC7+AuW7S8GDh3GsfJI/HTX7AhcvXj/ds3rZznd17fz/sg2UMD063ty4y11VSkKPUQ=="" crossorigin=""anonymous""></script>
    <script src=""https://cdnjs.cloudflare.com/ajax/libs/pdfmake/0.0.2/vfs_fonts.js"" integrity=""sha512-dALMZ/r6XpHQFltR2N7/I3k4gPzP0y+puF6RaWmkzevqEGToCqtgY3pIDye25woxp4ZgKE1KB8x/9HEQypmThg=="" crossorigin=""anonymous""></script>
");
            }
            );
            // The .dx-button rule below is not scoped, so it scales every DevExtreme button on the
            // page to 0.8, not just those in the tab view.
            DefineSection("mainContainer", async() => {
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
     // The tabbed widgets come from a shared partial. The section body is only this script, the
     // style and that partial's output.
     Write(Html.Partial("Tabs/_widgetTabView"));

#line default
#line hidden
#nullable disable
            }
            );
            // The header section holds static markup only.
            DefineSection("header", async() => {
                WriteLiteral("\r\n    <h2>Airports</h2>\r\n");
            }
            );
            // petite-vue and axios load with the navbar options. The same integrity rule applies:
            // change a URL and its hash together.
            DefineSection("navbar_options", async() => {
                WriteLiteral(@"
    <script src=""https://cdnjs.cloudflare.com/ajax/libs/petite-vue/0.4.1/petite-vue.iife.js"" integrity=""sha512-6cWwlXjtJZdorwGYyFc+wGCEaw74agSMKlp/Y4c1za0WSHyfygHrJ1jKuh2g03ZcEBsit4toYi6upazCJCn7bQ=="" crossorigin=""anonymous"" referrerpolicy=""no-referrer""></script>
    <script src=""https://cdnjs.cloudflare.com/ajax/libs/axios/0.21.1/axios.js"" integrity=""sha512-FPlUpimug6AKIH8Io0ruEKorXJVgWZ48PqiZ2wrLe2Js2/nvxS38fktMqTU6eB7KzOeD6CDBt582bxfBBESmLA=="" crossorigin=""anonymous""></script>
");
            }
            );
#nullable restore
#line 45 "/Views/MFD/Index.cshtml"
  
    // Menu description with a single "Airports" entry. Its click action names the client function
    // toggleAirports. Html.Raw marks that name as raw content rather than encoded text.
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
        /// <summary>
        /// Set through RazorInject before ExecuteAsync runs. The private setters stop view code
        /// from replacing them.
        /// </summary>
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
