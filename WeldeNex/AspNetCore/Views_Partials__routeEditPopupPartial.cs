/*
 * Renders the route editor: a DevExtreme popup titled ROUTE EDITOR, a hidden form of read-only
 * waypoint fields with edit buttons, and the client script that connects them. ExecuteAsync writes
 * the markup in page order. The form is rendered inside a tag helper scope that opens at Begin and
 * closes at End. In the browser, the document-ready handler moves the hidden template into the
 * popup. routeEditorSetNode fills the fields from a chosen node, and the button handlers edit the
 * shared route_ActiveRoute array. Each edit ends in routeEditorRedraw, which renumbers the
 * waypoints and rebuilds the legs, the table and the map.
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
#line 1 "/Views/Partials/_routeEditPopupPartial.cshtml"
    using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc.Razor.Internal;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
#line 4 "/Views/Partials/_routeEditPopupPartial.cshtml"

#line default
#line hidden
#line 5 "/Views/Partials/_routeEditPopupPartial.cshtml"
    using DevExtreme.AspNet.Data;

#line default
#line hidden
#line 6 "/Views/Partials/_routeEditPopupPartial.cshtml"
    using DevExtreme.AspNet.Mvc;

#line default
#line hidden
    /// <summary>
    /// These attributes hold SHA1 checksums of the page source and of _ViewImports.cshtml, so the
    /// Razor runtime can tell whether this class still matches those files.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"43460257494cb9301e0d84af986c351e9ebd1cc3", @"/Views/Partials/_routeEditPopupPartial.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__routeEditPopupPartial : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// The id routeEditor_Form is attached to the form at ExecuteAsync's AddHtmlAttribute call.
        /// showRouteEditorPopup uses this id to reset the form each time the popup opens.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("routeEditor_Form"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of the element being rendered. Begin replaces it and End restores the
        /// outer one, so it is valid only between those two calls.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// The manager is created lazily on first use. It is bound to StartTagHelperWritingScope
        /// and EndTagHelperWritingScope, so a tag helper's child content is written into a buffer
        /// rather than straight into the page.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// A new instance of each form helper is created on every render by CreateTagHelper and
        /// added to the form's context.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<script>\r\n     function routeEditorOnContentReady(args) {  \r\n        var html = args.component.content();  \r\n        $(html).css(\"padding\", \"1px\");  \r\n    }  \r\n\r\n    function routeEditorOnHidden(args) {       \r\n        route_EditRouteEnd();        \r\n\r\n        sendFPLtoFMC();\r\n    }\r\n</script>\r\n\r\n<div id=\"routeEditor-popup-settings\">\r\n    ");
            // The popup starts hidden (Visible(false)) and opens only through
            // showRouteEditorPopup. OnHidden names the client function routeEditorOnHidden, which
            // is resolved in the browser. Closing the popup by any means, including the close
            // button, therefore calls route_EditRouteEnd and then sendFPLtoFMC.
            Write(Html.DevExtreme().Popup()
                  .ID("routeEditor-popup")
                  .ElementAttr("class", "popup")
                  .Width("600")
                  .Height("180")
                  .ShowTitle(true)
                  .ShowCloseButton(true)
                  .Title("ROUTE EDITOR")
                  .Visible(false)
                  .DragEnabled(false)
                  .CloseOnOutsideClick(false)
                  .Shading(false)
                  .DragEnabled(true)
                  .ResizeEnabled(true)
                  .OnHidden("routeEditorOnHidden")
                 );
            // The template sits inside a hidden layout div. The document-ready script later
            // assigns #routeEditor-template as the popup's contentTemplate, so the form is shown
            // inside the popup rather than in place.
            WriteLiteral("\r\n</div>\r\n\r\n\r\n<div id=\"routeEditor-layout\" hidden>\r\n    <div id=\"routeEditor-template\" style=\"width:100%; height:100%;\">\r\n        ");
            // The lambda writes the form's inner markup. It runs only when the content is
            // requested, either by a tag helper or by SetOutputContentAsync below.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "43460257494cb9301e0d84af986c351e9ebd1cc34992", async() => {
                WriteLiteral(@"
            <div class=""row"">
                <div class=""form-group col-sm-3"">
                    <label for=""routeEditor_Ident"" class=""text-white-50"">Identifier:</label>
                    <input type=""text"" class=""form-control"" id=""routeEditor_Ident""");
                // The value attribute is written with no parts, so every field starts empty.
                // routeEditorSetNode fills the fields in the browser.
                BeginWriteAttribute("value", " value=\"", 1312, "\"", 1320, 0);
                EndWriteAttribute();
                WriteLiteral(@" readonly>
                </div>
                <div class=""form-group col-sm-2"">
                    <label for=""routeEditor_Type"" class=""text-white-50"">Type:</label>
                    <input type=""text"" class=""form-control"" id=""routeEditor_Type""");
                BeginWriteAttribute("value", " value=\"", 1576, "\"", 1584, 0);
                EndWriteAttribute();
                WriteLiteral(@" readonly>
                </div>
                <div class=""form-group col-sm-3"">
                    <label for=""routeEditor_Altitude"" class=""text-white-50"">Altitude:</label>
                    <input type=""text"" class=""form-control"" id=""routeEditor_Altitude""");
                BeginWriteAttribute("value", " value=\"", 1852, "\"", 1860, 0);
                EndWriteAttribute();
                WriteLiteral(@" readonly>
                </div>

                <div class=""form-group col-sm-2"">
                    <label for=""routeEditor_Lat"" class=""text-white-50"">Latitude:</label>
                    <input type=""text"" class=""form-control"" id=""routeEditor_Lat""");
                BeginWriteAttribute("value", " value=\"", 2120, "\"", 2128, 0);
                EndWriteAttribute();
                WriteLiteral(@" readonly>
                </div>

                <div class=""form-group col-sm-2"">
                    <label for=""routeEditor_Lon"" class=""text-white-50"">Longitude:</label>
                    <input type=""text"" class=""form-control"" id=""routeEditor_Lon""");
                BeginWriteAttribute("value", " value=\"", 2389, "\"", 2397, 0);
                EndWriteAttribute();
                // ADD calls routeEditorAddNode with no argument and appends the node. INSERT
                // passes 1, which is truthy, and splices the node in at the active table row.
                WriteLiteral(@" readonly>
                </div>
            </div>
            <div class=""row"">
                <div class=""form-group text-center col-sm-5"">
                    <button type=""button"" class=""btn btn-sm btn-success"" onclick=""routeEditorAddNode();"">ADD</button>
                    <button type=""button"" class=""btn btn-sm btn-success"" onclick=""routeEditorAddNode(1);"">INSERT</button>
                    <button type=""button"" class=""btn btn-sm btn-success"" onclick=""routeEditorUpdateAlt();"">UPD ALT</button>
                </div>
                <div class=""form-group text-center col-sm-2"">
                    <button type=""button"" class=""btn btn-sm btn-success"" onclick=""routeEditorRemoveNode()"">DELETE</button>
                </div>

                <div class=""form-group text-center col-sm-3"">
                    <button type=""button"" class=""btn btn-sm btn-success"" onclick=""route_ClearRoute();"">CLEAR ROUTE</button>
                </div>

                <div class=""form-group text-center col-sm-2"">
                    <button type=""button"" class=""btn btn-sm btn-success"" onclick=""saveFPLas();"">SAVE FPL</button>
             ");
                WriteLiteral("   </div>\r\n            </div>\r\n        ");
            }
            );
            // The form helper and the end-of-form helper both process this form element before its
            // output is written.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no helper replaced the content, this call runs the child lambda so that the inner
            // markup still appears.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End pops this scope and returns the enclosing context, which here is the initial
            // null.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // The ready handler stores the popup instance in routeEditor_popup, which
            // hideRouteEditorPopup later uses. showRouteEditorPopup anchors the popup at the left
            // top, or at the centre top when isPFD is truthy. After showing it, the function
            // resets the form, which clears any previous altitude, and adds sk_gray to the overlay
            // content.
            WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n<div style=\"display: none;\">\r\n    <input type=\"text\" class=\"form-control\" id=\"fpl_name_keyboard\" readonly>\r\n</div>\r\n\r\n<script>\r\n    var routeEditor_popup;\r\n    var routeEditor_node;\r\n\r\n    $(document).ready(function () {\r\n        routeEditor_popup = $(\"#routeEditor-popup\").dxPopup(\"instance\");\r\n        routeEditor_popup.option(\"contentTemplate\", $(\"#routeEditor-template\"));               \r\n    });\r\n\r\n    function showRouteEditorPopup() {\r\n        var position = {\r\n             my: \"left top\",\r\n             at: 'left top',\r\n            //offset: \"50 5\"\r\n        };\r\n\r\n        if (isPFD) {\r\n            position = {\r\n                my: \"center top\",\r\n                at: 'center top',\r\n                //offset: \"50 5\"\r\n            };\r\n        }\r\n\r\n\r\n        $('#routeEditor-popup').dxPopup('instance').option('position', position);\r\n       \r\n        routeEditor_popup.show();     \r\n        $('#routeEditor_Form').trigger(\"reset\");\r\n        $('.dx-popup-wrapper > .dx-overlay-content').addClass(");
            // The altitude keyboard offers only the digits 0–9, backspace and clear, with a limit
            // of 6 characters, so values range from empty to 999999. The accepted handler does
            // nothing, so the typed value simply stays in the field for the buttons to read.
            WriteLiteral(@"'sk_gray');

        $('#routeEditor_Altitude').keyboard({
            layout: 'custom',
            customLayout: {
                'default': [
                    ""{bksp} {clear}"",
                    "" "",
                    '1 2 3 4 5',
                    ""6 7 8 9 0"",
                    "" "",
                    ""{accept} {cancel}""
                ],
            },
            display: {
                //'bugup': '&uarr;',
                //'bugdown': '&darr;',
                //'bugsync': 'SYNC',
            },
            css: {
                buttonAction: 'ui-state-active'
            },
            maxLength: 6,
            stayOpen: false,
            usePreview: true, //
            accepted: function (e, keyboard, el) {
;
            },
            canceled: function (e, keyboard, el) {

            },
            position: {
                of: $(document),
                my: 'center bottom',
                at: 'center bottom'
            },
            v");
            // Selecting the preview text on open means the first key pressed replaces the old
            // value. routeEditorSetNode rounds latitude and longitude to two decimals, for example
            // 47.4567 becomes "47.46". Altitude is written only when it is non-zero, so a
            // zero-altitude node leaves the field empty. AddNode copies the field's string into
            // routeEditor_node.altitude before copying the node. When inserting, splice at the
            // active index places the new node before the current row.
            WriteLiteral(@"isible: function (e, keyboard, el) {
                keyboard.$preview[0].select();
            }
        });
    }


    function hideRouteEditorPopup() {
        routeEditor_popup.hide();        
    }

    function routeEditorSetNode(node) {
        routeEditor_node = node;

        $(""#routeEditor_Ident"").val(node.identifier);
        $(""#routeEditor_Type"").val(route_getWaypointType(node.type));

        $(""#routeEditor_Lat"").val(parseFloat(node.latitude).toFixed(2));
        $(""#routeEditor_Lon"").val(parseFloat(node.longitude).toFixed(2));

        if (node.altitude != 0) $(""#routeEditor_Altitude"").val(node.altitude);        
    }

    function routeEditorAddNode(insert) {
        routeEditor_node.altitude = $(""#routeEditor_Altitude"").val();
        // A copy goes into the route, so each ADD is a waypoint of its own.
        var node = $.extend({}, routeEditor_node);

        if (insert) {
            route_ActiveRoute.splice(route_GetActiveTableIndex(), 0, node);
        }
        else {
            route_ActiveRoute.push(node);
        }

        routeEditorRedraw();
  ");
            // The confirmation text shows a 1-based number, index + 1. The splice re-reads the
            // active index after the user confirms and removes exactly one entry. UpdateAlt
            // overwrites the active row's altitude with the field's string. routeEditorRedraw
            // renumbers ids from 1 to n before anything reads them; after deleting the 2nd of 3
            // waypoints, the ids become 1 and 2. It then recalculates the legs and rebuilds the
            // table and the map.
            WriteLiteral(@"  }

    function routeEditorRemoveNode() {
        Swal.fire({
            title: 'Are you sure?',
            text: ""You want delete waypoint # "" + (route_GetActiveTableIndex() +1) + ""?"",
            type: 'question',
            showCancelButton: true,
            //confirmButtonColor: '#3085d6',
            //cancelButtonColor: '#d33',
            //confirmButtonText: 'Yes, delete it!'
        }).then((result) => {
            if (result.value) {
                route_ActiveRoute.splice(route_GetActiveTableIndex(), 1);
                routeEditorRedraw();
            }
        })        
    }

    function routeEditorUpdateAlt() {
        route_ActiveRoute[route_GetActiveTableIndex()].altitude = $(""#routeEditor_Altitude"").val();
        routeEditorRedraw();
    }

    function routeEditorRedraw() {
        for (var index = 0, len = route_ActiveRoute.length; index < len; index++) {
            route_ActiveRoute[index].id = index + 1;
        }

        route_CalculateRouteLegs");
            WriteLiteral("();\r\n\r\n        route_BuildWaypointTable();\r\n        restartMap();\r\n    }\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Razor sets these injected properties on activation. Html provides the DevExtreme()
        /// builder used for the popup.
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
