namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Microsoft.EntityFrameworkCore;
    using WeldeNex;
    using DevExtreme.AspNet.Mvc;

    #line default
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"df200f01c90fc413124c7f1ab25810daefcb907d", @"/Views/Partials/_efisFlightInfoPartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__efisFlightInfoPartial : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<table class=\"flight_info_table noselect\" id=\"flight_info_table\">\r\n    <tbody>\r\n        <tr>\r\n            <td id=\"t_info_1\">DIST NAV1</td>\r\n            <td id=\"t_info_1\">DIST NAV2</td>\r\n            <td id=\"t_info_2\">TRAVELED</td>\r\n            <td id=\"t_info_3\">F. TIME</td>\r\n            <td id=\"t_info_4\">ON AIR</td>\r\n            <td id=\"t_info_5\">CHRONO</td>\r\n        </tr>\r\n        <tr>\r\n            <td><div class=\"panel-display instruments\"><p id=\"display-dist-nav1\" class=\"instrument_text white\"></p></div></td>\r\n            <td><div class=\"panel-display instruments\"><p id=\"display-dist-nav2\" class=\"instrument_text white\"></p></div></td>\r\n            <td><div class=\"panel-display instruments\"><p id=\"display-dist-t\" class=\"instrument_text white\"></p></div></td>\r\n            <td><div class=\"panel-display instruments\"><p id=\"display-time-t\" class=\"instrument_text white\"></p></div></td>\r\n            <td><div class=\"panel-display instruments\"><p id=\"display-toa\" class=\"instrument_text white\"></p></div></td>\r\n            <td><div class=\"panel-display instruments\"><p id=\"display-timer\" class=\"instrument_text white\"></p></div></td>\r\n        </tr>\r\n    </tbody>\r\n</table>");
        }
        #pragma warning restore 1998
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
    }
}
#pragma warning restore 1591
