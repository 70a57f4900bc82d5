/*
 * Defines the Razor page for /Views/PFD/Index.cshtml, with a dynamic model, whose rendering writes
 * nothing; CS1591 missing-XML-doc warnings are silenced for the whole file.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"18b763dc3adc93416a6e1eae4d0037355d0a75e7", @"/Views/PFD/Index.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public partial class Views_PFD_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
