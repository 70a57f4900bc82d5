#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using WeldeNex;
    using WeldeNex.Models;
    using DevExtreme.AspNet.Mvc;
    using DevExtreme.AspNet.Mvc.Builders;

    #line default
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"3783ae0ed413130c8bef46834d98521c04dc127b", @"/Views/Partials/_routeNdbFormPartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__routeNdbFormPartial : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
#line 1 "/Views/Partials/_routeNdbFormPartial.cshtml"
 Write(Html.DevExtreme().Form<EarthNav>()
    .ID("routeFormNdb")
    .ColCount(2)
    .Items(it => {
        it.AddSimpleFor(m => m.Name).Editor(e => e.TextBox().ReadOnly(true));
        it.AddSimpleFor(m => m.Frequency).Editor(e => e.TextBox().ReadOnly(true));
        it.AddSimpleFor(m => m.Elevation).Editor(e => e.TextBox().ReadOnly(true));
        it.AddSimpleFor(m => m.Range).Editor(e => e.TextBox().ReadOnly(true));
    }).FormData(Model)
);

#line default
#line hidden
            WriteLiteral("\r\n\r\n<hr />\r\n<div class=\"text-center\">\r\n    <button type=\'button\' class=\'btn btn-sm btn-outline-primary\' onclick=\'routeSetAdfFrequency(1);\'>ADF1</button>\r\n    <button type=\'button\' class=\'btn btn-sm btn-outline-primary\' onclick=\'routeSetAdfFrequency(2);\'>AFD2</button>\r\n    <button type=\'button\' class=\'btn btn-sm btn-outline-primary\' onclick=\'routeSetAdfFrequency(3);\'>STB1</button>\r\n    <button type=\'button\' class=\'btn btn-sm btn-outline-primary\' onclick=\'routeSetAdfFrequency(4);\'>STB2</button>\r\n</div>\r\n\r\n<script>\r\n    function routeSetAdfFrequency(nav_type) {\r\n        var data = getActiveWaypointData();\r\n\r\n        if (data) {\r\n            switch (nav_type) {\r\n                case 1:\r\n                    sendXPSetValue(\"sim/cockpit/radios/adf1_freq_hz\", data.metadata.Frequency);\r\n                    break;\r\n                case 2:\r\n                    sendXPSetValue(\"sim/cockpit/radios/adf2_freq_hz\", data.metadata.Frequency);\r\n                    break;\r\n                case 3:\r\n                    sendXPSetVal");
            WriteLiteral("ue(\"sim/cockpit/radios/adf1_stdby_freq_hz\", data.metadata.Frequency);\r\n                    break;\r\n                case 4:\r\n                    sendXPSetValue(\"sim/cockpit/radios/adf2_stdby_freq_hz\", data.metadata.Frequency);\r\n                    break;\r\n            }\r\n        }\r\n        else {\r\n            Swal.fire(\"Select waypoint first!\");\r\n        }\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
