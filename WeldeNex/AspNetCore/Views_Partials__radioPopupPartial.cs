/*
 * Builds the markup and browser script for a radio popup: a hidden 800 by 450 DevExtreme popup
 * with a title and a close button, an empty container for its content, and jQuery functions that
 * control it. When the page is ready, the script takes the popup instance and sets the container
 * as its content template. showradioForm shows the popup, fetches /PFD/GetRadioPartial and puts
 * the returned HTML into the container. radioOnHidden empties the container again, so each opening
 * loads its content fresh. No model is read, so every render writes the same output.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line default
    using Microsoft.AspNetCore.Mvc.Razor;

    #line 1 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\Partials\_radioPopupPartial.cshtml"
    using DevExtreme.AspNet.Mvc;

    #line default
    #line 3 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\Partials\_radioPopupPartial.cshtml"
    using DevExtreme.AspNet.Mvc.Builders;

    #line default
    #line 4 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\Partials\_radioPopupPartial.cshtml"
    using DevExtreme.AspNet.Mvc.Factories;

    #line default
    #line 5 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\Partials\_radioPopupPartial.cshtml"

    #line default
    #line 6 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\Partials\_radioPopupPartial.cshtml"
    using Microsoft.EntityFrameworkCore;

    #line default
    #line 7 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\Partials\_radioPopupPartial.cshtml"
    using WeldeNex.Models;

    #line default
    #line 3 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\_ViewImports.cshtml"

    #line default
    #line 4 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\_ViewImports.cshtml"

    #line default
    #line 5 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Identity;

    #line default
    
    #line 6 "C:\Dev_Projects\DX-SkyScout-Server\DX-SkyScout-Server\Views\_ViewImports.cshtml"
    using DevExtreme.AspNet.Mvc;

    #line default
    /// <summary>
    /// Records a SHA1 checksum for each source path, here the page source and the shared imports
    /// file; the hash strings are only compared, never read for meaning.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a8af9390b7f6f4fc0c1a4eb3dd79fb0cb0444aa6", @"/Views/Partials/_radioPopupPartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__radioPopupPartial : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {

        #line hidden
        /// <summary>
        /// Properties marked RazorInject are set from the request's services when the page is
        /// activated, and the private setters leave that as the only way to set them; this page
        /// uses only Html, for the DevExtreme helper.
        /// </summary>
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
        #pragma warning disable 1998
        /// <summary>
        /// Writes its output in a fixed order: the two event handlers, then the popup widget, then
        /// the hidden layout and the script that opens the popup. The handlers come before the
        /// popup, which refers to them by name.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            // radioOnContentReady gives the popup's content element 1px of padding. radioOnHidden
            // clears the container, so the radio markup from one opening does not remain for the
            // next.
            WriteLiteral(@"<script>
    function radioOnContentReady(args) {
        var html = args.component.content();
        $(html).css(""padding"", ""1px"");
    }

    function radioOnHidden(args) {
        $(""#mini-radio-container"").empty();
    }
</script>

<div id=""radio-popup-settings"">
    ");
            // The popup starts hidden and opens only through showradioForm. Clicks outside it do
            // not close it, and with shading off the page behind it is not dimmed. The event
            // options are the names of the script functions written above.
            Write(Html.DevExtreme().Popup()
            .ID("radio-popup")
            .ElementAttr("class", "popup")
            .Width(800)
            .Height(450)
            .ShowTitle(true)
            .ShowCloseButton(true)
            .Title("Radio")
            .Visible(false)
            .DragEnabled(false)
            .CloseOnOutsideClick(false)
            .Shading(false)
            .DragEnabled(true)
            .OnContentReady("radioOnContentReady")
            .OnHidden("radioOnHidden")
);
            // radio_popup is a page-level variable that is set on document ready, and
            // showradioForm depends on it being set first. The container div starts inside a
            // hidden wrapper and is handed to the popup as its contentTemplate, so it is shown
            // only inside the popup.
            WriteLiteral(@"
</div>

<div id=""radio-layout"" hidden>
    <div id=""mini-radio-container"" style=""width:100%; height:100%;"">
    </div>
</div>

<script>
    var radio_popup;

    $(document).ready(function () {
        radio_popup = $(""#radio-popup"").dxPopup(""instance"");
        radio_popup.option(""contentTemplate"", $(""#mini-radio-container""));        
    });

    function showradioForm()
    {
        /*var alt_offset = $(""#radiometer"").offset();

        var left_offset = $(""#radiometer"").width()+ 10;        

        var position = {
            my: ""left top"",
            at: 'left top',
            offset: alt_offset.left + left_offset + "" "" + (alt_offset.top)
        };

        $('#radio-popup').dxPopup('instance').option('position', position);*/

        radio_popup.show();       
        $('.dx-popup-wrapper > .dx-overlay-content').addClass('sk_gray');        

        $.get(""/PFD/GetRadioPartial"", function (data) {
            $(""#mini-radio-container"").html(data);

            ");
            // After the fetched HTML is inserted, showRadio_mode runs at once and refreshAllRadios
            // runs 500 ms later. Both are called by their global names, so they must exist by
            // then. If the GET fails, this success callback does not run and the container stays
            // empty.
            WriteLiteral("showRadio_mode();\r\n\r\n            setTimeout(function () {\r\n                refreshAllRadios();\r\n            }, 500);\r\n        });\r\n    }  \r\n</script>\r\n");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
