/*
 * Defines a Razor page for /Views/XPD/Index.cshtml, with a dynamic model, that writes nothing when
 * it renders.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    #line 1 "C:\src\WeldeNex\Views\_ViewImports.cshtml"
    using DevExtreme.AspNet.Mvc;

    #line default
    #line hidden
    using Microsoft.AspNetCore.Mvc.Razor;

    /// <summary>
    /// Each attribute records a SHA1 checksum of one source file: the view itself and its imports
    /// file.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b80feb7c127506e47e5134486e546368396c70cc", @"/Views/XPD/Index.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_XPD_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// The body is empty, so the page outputs no content. Warning 1998 is turned off around it
        /// because the async method contains no await.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {

        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
