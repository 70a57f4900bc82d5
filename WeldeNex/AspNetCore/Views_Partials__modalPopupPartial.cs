/*
 * Builds one DevExtreme popup that several panels share, plus the client script that fills it.
 * showModal(modalId) opens the popup, sets its title and fetches a partial view from a /PFD
 * endpoint with a jQuery GET. The response replaces the contents of #modal-template. Closing the
 * popup runs modalMapOnHidden, which moves the shared audio elements back to their home container,
 * empties the template and clears the custom switches global, so each opening starts from an empty
 * template. The popup instance is cached in modal_popup on document ready, so showModal and
 * hideModal need that step to have run first.
 */
namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using DevExtreme.AspNet.Mvc;
    /// <summary>
    /// Pairs SHA1 checksums with this page's source path and with the shared view imports.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a35542dbd4e1fbeca3407e6dd6e4e6d98406f54a", @"/Views/Partials/_modalPopupPartial.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__modalPopupPartial : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the handler script, the popup, the template holder and the client functions in
        /// document order. No call is awaited, so the method completes synchronously.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The popup builder binds both handlers later by name string, through OnContentReady
            // and OnHidden, so renaming a function here needs the same change there. In
            // modalMapOnHidden the audio elements are detached before the template is emptied.
            // jQuery empty removes all descendants, so if the music panel has moved them into a
            // container inside the template, emptying first would destroy them with it.
            WriteLiteral("<script>\r\n    function modalOnContentReady(args) {\r\n        var html = args.component.content();\r\n        $(html).css(\"padding\", \"1px\");\r\n    }\r\n\r\n    function modalMapOnHidden(args) {\r\n        $(\"#audio_music_elements\").detach().appendTo(\"#audio_efis_container\");\r\n\r\n        $(\"#modal-template\").empty();\r\n\r\n        if (typeof aviator_custom_switches != \"undefined\" && aviator_custom_switches != null) {\r\n            aviator_custom_switches = null;\r\n        }\r\n\r\n        console.log(\"Modal template cleared\");\r\n    }\r\n</script>\r\n\r\n<div id=\"modal-popup-settings\">\r\n    ");
// The popup starts hidden with the title MODAL and covers 98vw by 90vh. Dragging and outside
// clicks are disabled, so it closes through its close button or from script.
Write(Html.DevExtreme().Popup()
              .ID("modal-popup")
              .ElementAttr("class", "popup")
              .Width("98vw")
              .Height("90vh")
              .ShowTitle(true)
              .ShowCloseButton(true)
              .Title("MODAL")
              .Visible(false)
              .DragEnabled(false)
              .CloseOnOutsideClick(false)
              .OnContentReady("modalOnContentReady")
              .OnHidden("modalMapOnHidden"));

            // #modal-template sits in a hidden wrapper and becomes the popup's contentTemplate on
            // document ready. showModal shows the popup before the switch, and each $.get is
            // asynchronous, so the previous content stays visible until the response arrives. An
            // unmatched modalId shows the popup but loads nothing and leaves the title unchanged.
            // The panels and radio cases wait 500 ms after inserting the markup before refreshing
            // it. Radio also hides .radio-sel and shows .radio first.
            WriteLiteral(@"
</div>


<div id=""modal-layout"" hidden>
    <div id=""modal-template"" style=""width:100%; height:100%;"">
        
    </div>
</div>

<script>
    var modal_popup;

    $(document).ready(function () {
        modal_popup = $(""#modal-popup"").dxPopup(""instance"");
        modal_popup.option(""contentTemplate"", $(""#modal-template""));       
    });

    function showModal(modalId) {
         /*var position = {
            my: ""left bottom"",
            at: 'left bottom',
            //offset: alt_offset.left + "" "" + (alt_offset.top + top_offset)
        };*/

        //var popupOptions = {
        //    width: ""80%"",
        //    height: ""auto"",
        //    showCloseButton: true,
        //};

        //$('#insetmap-popup').dxPopup('instance').option('position', position);
        //$('#insetmap-popup').dxPopup('instance').option('options', popupOptions);
       
        modal_popup.show();
        //$(""#map-container"").detach().appendTo(""#insetmap-template"");

        switch (modalId) {
            case ""panels"":
                $('#modal-popup').dxPopup('instance').option('title', ""Panels"");

                $.get(""/PFD/GetSwitchesPartial"", function (data) {
                    $(""#modal-template"").html(data);

                    setTimeout(function () {
                        refreshAllSwitches();                        
                    }, 500);
                });
                break;

            case ""radio"":
                $('#modal-popup').dxPopup('instance').option('title', ""Radio"");

                $.get(""/PFD/GetRadioPartial"", function (data) {
                    $(""#modal-template"").html(data);

                    //Normal panel layout
                    $("".radio-sel"").hide();
                    $("".radio"").show();

                    setTimeout(function () {
                        refreshAllRadios();                        
                    }, 500);
                });
                break;

            case ""fuel"":
                $('#modal-popup').dxPopup('instance').option('title', ""Fuel"");

                $.get(""/PFD/GetFuelPartial"", function (data) {
                    $(""#modal-template"").html(data);

                    //setTimeout(function () {
                    //    refreshAllRadios();
                    //}, 500);
                });
                break;

            case ""views"":
                $('#modal-popup').dxPopup('instance').option('title', ""Views"");

                $.get(""/PFD/GetViewPartial"", function (data) {
                    $(""#modal-template"").html(data);

                    //setTimeout(function () {
                    //    refreshAllRadios();
                    //}, 500);
                });
                break;

            case ""weather"":
                $('#modal-popup').dxPopup('instance').option('title', ""Weather"");

                $.get(""/PFD/GetWeatherPartial"", function (data) {
                    $(""#modal-template"").html(data);

        ");
            // The sim and music cases follow the same load-and-replace pattern. Music then moves
            // #audio_music_elements into #audio_music_container, and the hide handler later
            // reverses that move.
            WriteLiteral(@"            //setTimeout(function () {
                    //    refreshAllRadios();
                    //}, 500);
                });
                break;

            case ""sim"":
                $('#modal-popup').dxPopup('instance').option('title', ""SIM"");

                $.get(""/PFD/GetSIMPartial"", function (data) {
                    $(""#modal-template"").html(data);

                    //setTimeout(function () {
                    //    refreshAllRadios();
                    //}, 500);
                });
                break;

            case ""music"":
                $('#modal-popup').dxPopup('instance').option('title', ""Music"");

                $.get(""/PFD/GetMusicPartial"", function (data) {
                    $(""#modal-template"").html(data);

                    $(""#audio_music_elements"").detach().appendTo(""#audio_music_container"");

                    //setTimeout(function () {
                    //    refreshAllRadios();
                    //}, 500);
      ");
            // Route requests the partial with a fixed trailing 0 segment and calls
            // fplTabsContent_ready one second after inserting it. The script text continues across
            // consecutive WriteLiteral calls, so a call boundary may fall inside a statement, as
            // it does in the WebFMC URL. Only the joined output matters.
            WriteLiteral(@"          });
                break;

            case ""route"":
                $('#modal-popup').dxPopup('instance').option('title', ""Route"");

                $.get(""/PFD/GetRoutePartial/0"", function (data) {
                    $(""#modal-template"").html(data);
                    
                    setTimeout(function () {
                        fplTabsContent_ready()
                    }, 1000)  
                });
                break;

            case ""route"":
                $('#modal-popup').dxPopup('instance').option('title', ""Route"");

                $.get(""/PFD/GetRoutePartial/0"", function (data) {
                    $(""#modal-template"").html(data);

                    setTimeout(function () {
                        fplTabsContent_ready()
                    }, 1000)
                });
                break;

            case ""webfmc"":
                $('#modal-popup').dxPopup('instance').option('title', ""WebFMC"");
                

                $.get(""");
            // The sk_gray class is added right after the switch, before any GET completes, and
            // goes on every popup overlay content element that matches the selector. hideModal
            // only hides the popup; the cleanup happens in the OnHidden handler.
            WriteLiteral(@"/PFD/GetWebFMCPartial"", function (data) {
                    $(""#modal-template"").html(data);
                });

                break;

            case ""viewmanager"":
                $('#modal-popup').dxPopup('instance').option('title', ""View Manager"");


                $.get(""/PFD/GetViewManagerPartial"", function (data) {
                    $(""#modal-template"").html(data);
                });

                break;
        }


        //$('.dx-popup-wrapper > .dx-overlay-content:has(.ap_popclass)').addClass('ap_popup');
        $('.dx-popup-wrapper > .dx-overlay-content').addClass('sk_gray');
    }

    function hideModal() {
        modal_popup.hide();      
        
    }
</script>
");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The Razor view activator fills these before ExecuteAsync runs. Only Html is referenced,
        /// through its DevExtreme() extension.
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
