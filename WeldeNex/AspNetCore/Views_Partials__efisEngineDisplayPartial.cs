/*
 * Renders the engine panel: a three-row table of six hidden cells, each filled by the engine gauge
 * partial under its own gauge and table ids, followed by a script. The script embeds
 * XPInterface.engineGagues as the JSON array engine_gauges. Once the document is ready, init_ENGN
 * shows the cell for each item's enginePosition, attaches that cell's circular gauge instance and
 * table element to the item, and wraps it in an sksc_engine kept in engine_list. The set_ENGN_*
 * and set_acf_num_engines functions then pass incoming values to the entries of engine_list,
 * filtered by engine type where a type is given.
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
    using Microsoft.EntityFrameworkCore;
    using Microsoft.AspNetCore.Http;
    using DevExtreme.AspNet;
    using DevExtreme.AspNet.Mvc;
    using DevExtreme.AspNet.Data;
    using DevExtreme.AspNet.Mvc.Builders;
    using XPlaneConnector;
    using Microsoft.AspNetCore.Identity;
#line 1 "/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Identity;

#line default
#line hidden
#line 2 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 3 "/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Razor;

#line default
#line hidden
#line 4 "/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc;

#line default
#line hidden
#line 5 "/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
#line 6 "/Views/_ViewImports.cshtml"
using WeldeNex;

#line default
#line hidden
#line 7 "/Views/_ViewImports.cshtml"

#line default
#line hidden
    /// <summary>
    /// Pairs this page class with the SHA1 checksums of the partial's .cshtml source and of the
    /// shared view imports it depends on.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"535082c9629fe978dac390473a0f1ef3c35be204", @"/Views/Partials/_efisEngineDisplayPartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__efisEngineDisplayPartial : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the markup strictly in order. Each RenderPartialAsync is awaited, so a gauge
        /// partial's output lands inside its open cell before the literal that closes that cell is
        /// written. The number in each gaugeId and tableId must match its slot number, because the
        /// script finds them as "#engineGauge" + enginePosition and "#engineTable" +
        /// enginePosition. For enginePosition 3 that is engineSlot3, engineGauge3 and engineTable3.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Cells come two per row: slots 1 and 2 share the first row, 3 and 4 the second, and 5
            // and 6 the third. Each starts with display:none, and only init_ENGN reveals it.
            WriteLiteral("<div id=\"engine-container\" class=\"noselect\">\r\n    <br />\r\n    <table id=\"engine_table\">\r\n        <tr>\r\n            <td id=\"engineSlot1\" style=\"display:none;\">\r\n");
#line 12 "/Views/Partials/_efisEngineDisplayPartial.cshtml"
                   // Each partial gets a new dictionary built from the page's ViewData plus its
                   // own gaugeId and tableId, so the ids set for one slot do not reach the page's
                   // ViewData or the next slot.
                   await Html.RenderPartialAsync("~/Views/Partials/_efisEngineGaugePartial.cshtml", new ViewDataDictionary(ViewData)
                   {
                       { "gaugeId", "engineGauge1" },
                       { "tableId", "engineTable1" }
                   });

#line default
#line hidden
            WriteLiteral("            </td>\r\n            <td id=\"engineSlot2\" style=\"display:none;\">\r\n");
#line 22 "/Views/Partials/_efisEngineDisplayPartial.cshtml"
                   await Html.RenderPartialAsync("~/Views/Partials/_efisEngineGaugePartial.cshtml", new ViewDataDictionary(ViewData)
                   {
                       { "gaugeId", "engineGauge2" },
                       { "tableId", "engineTable2"}
                   });

#line default
#line hidden
            // Closes the first row after slot 2 and opens the second row for slots 3 and 4.
            WriteLiteral("            </td>\r\n        </tr>\r\n        <tr>\r\n            <td id=\"engineSlot3\" style=\"display:none;\">\r\n");
#line 32 "/Views/Partials/_efisEngineDisplayPartial.cshtml"
                   await Html.RenderPartialAsync("~/Views/Partials/_efisEngineGaugePartial.cshtml", new ViewDataDictionary(ViewData)
                   {
                       { "gaugeId", "engineGauge3" },
                       { "tableId", "engineTable3"}
                   });

#line default
#line hidden
            WriteLiteral("            </td>\r\n\r\n            <td id=\"engineSlot4\" style=\"display:none;\">\r\n");
#line 42 "/Views/Partials/_efisEngineDisplayPartial.cshtml"
                   await Html.RenderPartialAsync("~/Views/Partials/_efisEngineGaugePartial.cshtml", new ViewDataDictionary(ViewData)
                   {
                       { "gaugeId", "engineGauge4" },
                       { "tableId", "engineTable4"}
                   });

#line default
#line hidden
            // Closes the second row and opens the last one for slots 5 and 6.
            WriteLiteral("            </td>\r\n        </tr>\r\n        <tr>\r\n            <td id=\"engineSlot5\" style=\"display:none;\">\r\n");
#line 52 "/Views/Partials/_efisEngineDisplayPartial.cshtml"
                   await Html.RenderPartialAsync("~/Views/Partials/_efisEngineGaugePartial.cshtml", new ViewDataDictionary(ViewData)
                   {
                       { "gaugeId", "engineGauge5" },
                       { "tableId", "engineTable5" }
                   });

#line default
#line hidden
            WriteLiteral("            </td>\r\n\r\n            <td id=\"engineSlot6\" style=\"display:none;\">\r\n");
#line 62 "/Views/Partials/_efisEngineDisplayPartial.cshtml"
                   await Html.RenderPartialAsync("~/Views/Partials/_efisEngineGaugePartial.cshtml", new ViewDataDictionary(ViewData)
                   {
                       { "gaugeId", "engineGauge6" },
                       { "tableId", "engineTable6"}
                   });

#line default
#line hidden
            // The literal ends mid-statement at "var engine_gauges = ". The Write that follows
            // supplies the value, and the next literal starts with the closing semicolon, so no
            // text may be written between them.
            WriteLiteral(@"            </td>
        </tr>
    </table>
</div>

<script>   
    var engine_gauges = ");
#line 77 "/Views/Partials/_efisEngineDisplayPartial.cshtml"
                   // Html.Raw keeps the serialized JSON from being HTML-encoded, so the browser
                   // reads it as a JavaScript array literal. With an empty collection, $.each
                   // never runs its callback, so the panel renders as a table whose six cells all
                   // stay hidden.
                   Write(Html.Raw(Json.Serialize(XPInterface.engineGagues)));

#line default
#line hidden
            // Setup waits for document ready, after the gauge widgets' own ready callbacks, so the
            // gauges in the slots exist before their instances are fetched. Only slots whose number matches an item's enginePosition are
            // shown, so positions must be 1 to 6. set_ENGN_value updates every engine of the given
            // type. The max, green and red setters skip any engine whose engineOverride is not 0,
            // so those engines keep the limits from the server setup. All setters do nothing until
            // init_ENGN has filled engine_list.
            WriteLiteral(@";

    var engine_list = [];

    // Ready, not window load: the panel also arrives by Get*Partial, after the page has loaded.
    $(function () {
        init_ENGN();

        //setTimeout(function () {
        //    reset_ENGN_RPM();
        //}, 2000);
    });

    function init_ENGN() {
        $.each(engine_gauges, function (index, item) {
            console.log(""engine_gauges"", item);

            $(""#engineSlot"" + item.enginePosition).show();

            var engineGauge = $(""#engineGauge"" + item.enginePosition).dxCircularGauge(""instance"");
            var engineTable = $(""#engineTable"" + item.enginePosition);

            item.engineGauge = engineGauge;
            item.engineTable = engineTable;

            var _engine = new sksc_engine(item);
            _engine.resize();
            engine_list.push(_engine);
        })               
    }

    function set_ENGN_value(engineType, value, index) {
        var i;
        for (i = 0; i < engine_list.length; i++) {
            if (engine_list[i].engineType == engineType) {
                engine_list[i].set_ENGN_value(value, index);
            }
        }
    }

    function set_ENGN_max(engineType, value) {
        var i;
        for (i = 0; i < engine_list.length; i++) {
            if (engine_list[i].engineType == engineType && engine_list[i].engineOverride == 0) {
                engine_list[i].set_ENGN_max(value);
            }
        }
    }

    function set_ENGN_green(engineType, value) {
        var i;
        for (i = 0; i < engine_list.length; i++) {
            if (engine_list[i].engineType == engineType && engine_list[i].engineOverride == 0) {
                engine_list[i].set_ENGN_green(value);
            }
        }
    }

    function set_ENGN_red(engineType, value) {
        var i;
        for (i = 0; i < engine_list.length; i++) {
            if (engine_list[i].engineType == engineType && engine_list[i].engineOverride == 0) {
                engine_list[i].set_ENGN_red(value);
            }
        }
    }

    function set_acf_num_engines(value) {
        var i;
        for (i = 0; i < engine_list.length; i++) {            
            engine_list[i].set_acf_num_engines(value);            
        }
    }

    //function reset_ENGN_RPM() {
    //    var pmax = parseFloat(stored_data[""sim/aircraft/controls/acf_RSC_redline_prp""]) * 30 / Math.PI;
    //    set_ENGN_green(engines.PROP, pmax);
    //    set_ENGN_red(engines.PROP, pmax);
    //    set_ENGN_max(engines.PROP, pmax);
    //}

    

    /*var engineInitInterval;

    setTimeout(function () {
        engineInitInterval = setInterval(function () {
            if (parseFloat(stored_data[""sim/aircraft/engine/acf_num_engines""]) > 0) {            
                $.each(engine_list, function (index, item) {
                    item.set_acf_num_engines(parseFloat(stored_data[""sim/aircraft/engine/acf_num_engines""]));
                });

                clearInterval(engineInitInterval);
            }
        }, 1000);
    }, 1000);");
    // Ends the block comment left open at the end of the previous literal, then closes the script
    // element.
    WriteLiteral("    */\r\n</script>\r\n\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are set by the framework before ExecuteAsync runs. Of
        /// these, the page's own code uses Html for the gauge partials and Json for serializing the
        /// engine collection.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
