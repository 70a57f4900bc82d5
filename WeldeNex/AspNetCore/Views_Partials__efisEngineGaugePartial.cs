namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Microsoft.EntityFrameworkCore;
    using WeldeNex;
    using DevExtreme.AspNet.Mvc;
    using DevExtreme.AspNet.Mvc.Builders;

    #line default
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"75670944e9a9446c68a55809fcba2a1a121851bf", @"/Views/Partials/_efisEngineGaugePartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__efisEngineGaugePartial : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<div>\r\n    <table");
            BeginWriteAttribute("id", " id=\"", 17, "\"", 53, 1);
            WriteAttributeValue("", 22, ViewData["tableId"].ToString(), 22, 31, false);
            EndWriteAttribute();
            WriteLiteral(" class=\"engine_values\">\r\n        <tr>\r\n            <td>0</td>\r\n            <td>0</td>\r\n            <td>0</td>\r\n            <td>0</td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n\r\n");

    void CustomizeScale(CircularGaugeScaleBuilder s) {
        s.
            StartValue(0).
            EndValue(100).
            TickInterval(10)
            .Tick(t => t
                .Visible(false)
            )
            .Label(l => l
                .Visible(false)
                .CustomizeText(item => new Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                    PushWriter(__razor_template_writer);
                    WriteLiteral("\r\n    function (arg) {\r\n        return arg.value;\r\n    }\r\n");
                    PopWriter();
                }))
            );
    }

    void CustomizeTooltip(CircularGaugeTooltipBuilder t) {
        t.Enabled(true)
            .CustomizeTooltip(item => new Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                PushWriter(__razor_template_writer);
                WriteLiteral("\r\n            function (arg) {\r\n                return arg;\r\n            }\r\n");
                PopWriter();
            }));
    }
    Write(Html.DevExtreme().CircularGauge()
        .ID(ViewData["gaugeId"].ToString())
        .Geometry(g => g
            .StartAngle(180)
            .EndAngle(45))
        .Size(s => s
            .Width(200)
            .Height(200))
        .ValueIndicator(i => i
            .Type(GaugeIndicatorType.RectangleNeedle)
            .Color("dimgray")
            .Offset(20))
        .Scale(s => CustomizeScale(s))
        .Tooltip(t => CustomizeTooltip(t))
        .RangeContainer(c => c
                .Offset(10)
                .Ranges(r => r
                    .Add()
                    .StartValue(0)
                    .EndValue(80)
                    .Color("SpringGreen")
                    .Add()
                    .StartValue(81)
                    .EndValue(90)
                    .Color("gold")
                    .Add()
                    .StartValue(91)
                    .EndValue(100)
                    .Color("orangered")
                )
        )
        .SubvalueIndicator(i => i
            .Type(GaugeIndicatorType.TriangleMarker)
            .Text(t => t
                .Font(f => f
                    .Size(12)
                )
            )
        )
        .Title(t => t
            .Text("FT-LB")
            .Font(f => f
                .Size(18)
            )
            .HorizontalAlignment(HorizontalAlignment.Center)
            .VerticalAlignment(VerticalEdge.Bottom)
            .Margin(m => m
                .Top(20)
            )
        )
        .Value(0)
        .Subvalues(new double[] { 0 })
        );

#line default
#line hidden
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
