/*
 * Renders the autopilot popup partial: a DevExtreme popup, a hidden grid of autopilot buttons that
 * becomes the popup's content, and the script that drives them. The page writes literal markup and
 * script around a single popup builder call. The script keeps the pull/push mode, lights each
 * button from `stored_data`, and turns clicks into `sendXPCommandArray` or `sendXPSetValue` calls.
 * `ShowAPInfo` builds the three mode-annunciator strings from the same status items. All of this
 * depends on globals defined elsewhere on the page: `activeConfiguration`, `stored_data`,
 * `getActiveConfItem` and the send helpers.
 */
#pragma checksum "/Views/Partials/_autopilotPopupPartial - Copy.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "71d66ea97b89b4f2572d8ab91123644214ed562f"
#pragma warning disable 1591
namespace AspNetCore {                     
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using DevExtreme.AspNet.Mvc;
    /// <summary>
    /// The two attributes record SHA1 hashes of this view and of `_ViewImports`, so the runtime can
    /// match the page class to its source files. The page is typed as `RazorPage&lt;dynamic&gt;`,
    /// so it has no typed model and reads only client-side state.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"71d66ea97b89b4f2572d8ab91123644214ed562f", @"/Views/Partials/_autopilotPopupPartial - Copy.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__autopilotPopupPartial___Copy : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        /// <summary>
        /// Each `RazorInject` property is set by the view activator before `ExecuteAsync` runs, so
        /// it is not yet set in a constructor.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// `Html` is the helper whose `DevExtreme()` extension builds the popup widget below.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole partial in order: the first literal, then the popup widget, then the
        /// large literal with the button template and the script. That order matters because the
        /// script looks up `#autopilot-popup` and the `ap_*` buttons, which must already be in the
        /// output above it.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // `BeginContext` takes the offset and length of the span in the `.cshtml` source and
            // whether it is literal markup. Here 28 + 292 = 320, so the next span starts at 321.
            BeginContext(28, 292, true);
            // `autopilotOnContentReady` sets 1px padding on the popup's content element each time
            // that content is ready. The `insetmap-popup-settings` div opened here is closed by
            // the literal after the widget, so the popup ends up nested inside it.
            WriteLiteral(@"<script>
     function autopilotOnContentReady(args) {  
        var html = args.component.content();  
        $(html).css(""padding"", ""1px"");  
    }  

    function autopilotOnHidden(args) {
        
    }
</script>

<div id=""insetmap-popup-settings"">
    ");
            // Each `EndContext` closes the span opened by the `BeginContext` before it. Every
            // write in this method is bracketed this way.
            EndContext();
            // This span is not literal (`false`), because it holds a C# expression. It covers 874
            // characters, 321 through 1195.
            BeginContext(321, 874, false);
#line 16 "/Views/Partials/_autopilotPopupPartial - Copy.cshtml"
// Builds the popup hidden (`Visible(false)`), 15vw wide with automatic height, with a title and
// close button, no shading, and no closing on an outside click, so only the close button or
// `hideAutopilot` dismisses it. `OnContentReady` and `OnHidden` take JavaScript function names as
// strings, so they must match the functions declared in the script above.
Write(Html.DevExtreme().Popup()
.ID("autopilot-popup")
.ElementAttr("class", "popup")
.Width("15vw")
.Height("auto")
.ShowTitle(true)
.ShowCloseButton(true)
.Title("AUTOPILOT")
.Visible(false)
.DragEnabled(false)
.CloseOnOutsideClick(false)
.Shading(false)
.DragEnabled(true)
.ResizeEnabled(true)
.OnContentReady("autopilotOnContentReady")
.OnHidden("autopilotOnHidden")
);

#line default
#line hidden
            // Ends the widget span. The next literal starts at 1196, right after 321 + 874 = 1195.
            EndContext();
            // A single literal span of 12048 characters follows. It is written through several
            // `WriteLiteral` calls in a row.
            BeginContext(1196, 12048, true);
            // The buttons sit inside `#autopilot-layout`, which is hidden, until the ready handler
            // sets `#autopilot-template` as the popup's content template. Each anchor's id is the
            // key `APFunctionClick` looks up in `activeConfiguration`. Its `ind_` class is what
            // `APSetIndicator` adds or removes `enabled` on.
            WriteLiteral(@"
</div>

<div id=""autopilot-layout"" hidden>
    <div id=""autopilot-template"" style=""width:100%; height:100%;"" oncontextmenu=""return false;"">
        <div class=""panel-column plane noselect"">
            <div class=""row nopadding"">
                <div class=""col-sm-4 nopadding"" center-block text-center>
                    <a id=""ap_col1d"" class=""panel-button plane ind_col1d"" onclick=""APFunctionClick(this.id);""></a>                                     
                </div>

                <div class=""col-sm-4 nopadding"" center-block text-center>
                    <a id=""ap_col2d"" class=""panel-button plane ind_col2d"" onclick=""APFunctionClick(this.id);""></a>                                        
                </div>

                <div class=""col-sm-4 nopadding"" center-block text-center>
                    <a id=""ap_col12d"" class=""panel-button plane ind_col12d"" onclick=""APFunctionClick(this.id);""></a>                                        
                </div>
            </div>

            <br />

            <div class=""row nopadding"">
                <div class=""col-sm-4 nopadding"" center-bloc");
            // The literal is split mid-word (`center-bloc` and `k`), but each chunk goes to the
            // same output stream in sequence, so the browser receives the joined text.
            WriteLiteral(@"k text-center>
                    <a id=""ap_col6d"" class=""panel-button plane ind_col6d"" onclick=""APFunctionClick(this.id);""></a>                                        
                </div>

                <div class=""col-sm-4 nopadding"" center-block text-center>
                    <a id=""ap_col7d"" class=""panel-button plane ind_col7d"" onclick=""APFunctionClick(this.id);""></a>                                        
                </div>

                <div class=""col-sm-4 nopadding"" center-block text-center>
                    <a id=""ap_col8d"" class=""panel-button plane ind_col8d"" onclick=""APFunctionClick(this.id);""></a>                                        
                </div>
            </div>

            <br />

            <div class=""row nopadding"">
                <div class=""col-sm-4 nopadding"" center-block text-center>
                    <a id=""ap_col3d"" class=""panel-button plane ind_col3d"" onclick=""APFunctionClick(this.id);""></a>                                        
                </div>

                <div class=""col-sm-4 nop");
            // The third row holds only two buttons. The third column is left out, so the row is
            // shorter than the others.
            WriteLiteral(@"adding"" center-block text-center>
                    <a id=""ap_col5d"" class=""panel-button plane ind_col5d"" onclick=""APFunctionClick(this.id);""></a>                                        
                </div>

                <div class=""col-sm-4 nopadding"" center-block text-center>
                    <a id=""ap_col5r"" class=""panel-button plane ind_col5r"" onclick=""APFunctionClick(this.id);""></a>                                        
                </div>

            </div>

            <br />

            <div class=""row nopadding"">
                <div class=""col-sm-4 nopadding"" center-block text-center>
                    <a id=""ap_col4u"" class=""panel-button plane ind_col4u"" onclick=""APFunctionClick(this.id);""></a>                                        
                </div>

                <div class=""col-sm-4 nopadding"" center-block text-center>
                    <a id=""ap_col11d"" class=""panel-button plane ind_col11d"" onclick=""APFunctionClick(this.id);""></a> ");
            // This chunk only continues the whitespace and closing tag of `ap_col11d`'s cell from
            // the previous write.
            WriteLiteral(@"                       
                </div>

                <div class=""col-sm-4 nopadding"" center-block text-center>
                    <a id=""ap_col5u"" class=""panel-button plane ind_col5u"" onclick=""APFunctionClick(this.id);""></a>                                        
                </div>
            </div>

            <br />

            <div class=""row nopadding"">
                <div class=""col-sm-4 nopadding"" center-block text-center>
                    <a id=""ap_col9u"" class=""panel-button plane ind_col9u"" onclick=""APFunctionClick(this.id);""></a>                                        
                </div>

                <div class=""col-sm-4 nopadding"" center-block text-center>
                    <a id=""ap_col10u"" class=""panel-button plane ind_col10u"" onclick=""APFunctionClick(this.id);""></a>                                        
                </div>

                <div class=""col-sm-4 nopadding"" center-block text-center>
                ");
            // The `pullpush` anchor shows `PUSH` at first, matching `APPullMode = false`.
            // `APPullPushToggle` rewrites its text on every switch, and its `ind_PULL` class gets
            // `enabled` in pull mode.
            WriteLiteral(@"    <a id=""ap_col4d"" class=""panel-button plane ind_col4d"" onclick=""APFunctionClick(this.id);""></a>                                        
                </div>
            </div>

            <br />

            <div class=""row nopadding"">
                <div class=""col-sm-4 nopadding"" center-block text-center>
                    <a id=""ap_col9d"" class=""panel-button plane ind_row6r"" onclick=""APFunctionClick(this.id);""></a>                                        
                </div>

                <div class=""col-sm-4 nopadding"" center-block text-center>
                    <a id=""ap_col10d"" class=""panel-button plane ind_col10d"" onclick=""APFunctionClick(this.id);""></a>                                        
                </div>

                <div class=""col-sm-4 nopadding"" center-block text-center>
                    <a id=""pullpush"" class=""panel-button plane ind_PULL"" style=""background-image: none; background: #2a2a2a"" onclick=""APPullPushToggle();"">PUSH</a>
                </div>
            </div>        
      ");
            // On document ready, the popup instance is fetched and given `#autopilot-template` as
            // its content, then `ShowAPInfo` runs once. `showAutopilot` places the popup at the
            // top left with a 30-pixel vertical offset. It then adds the gray skin classes to
            // every `.dx-popup-wrapper` overlay present, not only this popup's.
            WriteLiteral(@"  </div>
    </div>
</div>

<script>
    var autopilot_popup;

    $(document).ready(function () {
        autopilot_popup = $(""#autopilot-popup"").dxPopup(""instance"");
        autopilot_popup.option(""contentTemplate"", $(""#autopilot-template""));            

        ShowAPInfo();
    });

    function showAutopilot() {
         var position = {
            my: ""left top"",
            at: 'left top',
            offset: '0 30 0 0', //alt_offset.left + "" "" + (alt_offset.top + top_offset)
        };

        $('#autopilot-popup').dxPopup('instance').option('position', position); 
       
        autopilot_popup.show();
        
        //$('.dx-popup-wrapper > .dx-overlay-content:has(.ap_popclass)').addClass('ap_popup');
        $('.dx-popup-wrapper > .dx-overlay-content').addClass('sk_gray_t');        
        $('.dx-popup-wrapper > .dx-overlay-content > .dx-popup-title').addClass('sk_gray');    

        /*$(""#autopilot-template"").mousedown(function (event) {
            startDownEven");
            // `.off` drops earlier handlers, so repeated `showAutopilot` calls do not stack them.
            // The mousedown handler stores `event.which` in the shared `lastMouseButton` (1 =
            // left). Any other button flips pull/push on mousedown and replays a click on mouseup.
            // For example, a right-click on `ap_col1d` switches the mode and then fires that
            // button in the new mode. `APSetALLLabels` runs as soon as the script is parsed, so
            // `activeConfiguration` must exist by then.
            WriteLiteral(@"t(event);
        }).mouseup(function (event) {
            startUpEvent(event)
        });*/

        $(""#autopilot-template"").off(""mousedown mouseup"").mousedown(function (event) {
            lastMouseButton = event.which;

            if (lastMouseButton > 1 && typeof APPullPushToggle == ""function"") {
                APPullPushToggle();
            }
        }).mouseup(function (event) {
            if (lastMouseButton > 1) {
                $(event.target).click();
            }
        });
    }

    function hideAutopilot() {
        autopilot_popup.hide();        
    }

    //----------------------

    var APPullMode = false;

    APSetALLLabels();

    function APFunctionDataReceived(ap_funct, dato) {
        console.log(""APFunctionDataReceived"", ap_funct);

        APSetIndicator(ap_funct);

        ShowAPInfo();


    }

    function APSetIndicator(ap_funct) {
      ");
            // Uses the push dataref when not in pull mode or when the item has no `pull_dataref`;
            // otherwise it uses the pull dataref. The light is on when the stored value is above
            // the item's off value. For example, with `off` 0, a stored value of 1 lights it and 0
            // clears it. Selection is by class, so every element carrying that indicator class
            // changes together.
            WriteLiteral(@"  var ind_set = ((!APPullMode || !ap_funct.pull_dataref) && stored_data[ap_funct.dataref] > ap_funct.off) || (APPullMode && stored_data[ap_funct.pull_dataref] > ap_funct.pull_off);

        if (ind_set) {
            $(""."" + ap_funct.indicator).addClass('enabled');
        }
        else {
            $(""."" + ap_funct.indicator).removeClass('enabled');
        }
    }

    function APSetALLIndicators() {
        activeConfiguration.forEach(item => APSetIndicator(item));
    }

    function APSetLabel(ap_funct) {
        if (APPullMode) {
            $(""#"" + ap_funct.id).text(ap_funct.pull_caption);
        }
        else {
            $(""#"" + ap_funct.id).text(ap_funct.caption);
        }        
    }

    function APSetALLLabels() {
        activeConfiguration.forEach(item => APSetLabel(item));
    }

    function APPullPushToggle() {
        APPullMode = !APPullMode;

        if (APPullMode) {
            $("".ind_PULL"").addClass('enabled');
            $(""#pullpush"").text(""PULL"");
        }
        else {
            $("".ind_PULL"").removeC");
            // After a switch, all labels and lights are redone, because both depend on the mode.
            // `APFunctionClick` expects `button_id` to match the `id` of an item in
            // `activeConfiguration`. `APFunctionToggle` uses the same mode choice as
            // `APSetIndicator`. A stored value at or below `off` counts as off, so the "on" action
            // is sent. Items with command lists are toggled by commands; others have their dataref
            // written directly.
            WriteLiteral(@"lass('enabled');
            $(""#pullpush"").text(""PUSH"");
        }

        APSetALLLabels();
        APSetALLIndicators();
    }

    function APFunctionClick(button_id) {
        var ap_funct = activeConfiguration[activeConfiguration.findIndex(i => i.id == button_id)];
        APFunctionToggle(ap_funct);
    }

    function APFunctionToggle(ap_funct) {
        if (!APPullMode || !ap_funct.pull_dataref) {
            if (ap_funct.commands_on) {
                if (stored_data[ap_funct.dataref] <= ap_funct.off) {
                    sendXPCommandArray(ap_funct.commands_on);
                }
                else {
                    sendXPCommandArray(ap_funct.commands_off);
                }
            }
            else {
                if (stored_data[ap_funct.dataref] <= ap_funct.off) {
                    sendXPSetValue(ap_funct.dataref, ap_funct.on);
                }
                else {
                    sendXPSetValue(ap_funct.dataref, ap_funct.off);
    ");
            // The pull branch mirrors the push branch with the `pull_` fields. For example, with
            // `pull_off` 0 and a stored pull value of 0, it sends `pull_commands_on` if present,
            // or otherwise writes `pull_on`. `APFunctionStatus` is false only when the stored
            // value equals `off` loosely (`==`). A dataref with no stored value is `undefined`,
            // which does not equal a number, so it reports on.
            WriteLiteral(@"            }
            }
        }
        else {
            if (ap_funct.pull_commands_on) {
                if (stored_data[ap_funct.pull_dataref] <= ap_funct.pull_off) {
                    sendXPCommandArray(ap_funct.pull_commands_on);
                }
                else {
                    sendXPCommandArray(ap_funct.pull_commands_off);
                }
            }
            else {
                if (stored_data[ap_funct.pull_dataref] <= ap_funct.pull_off) {
                    sendXPSetValue(ap_funct.pull_dataref, ap_funct.pull_on);
                }
                else {
                    sendXPSetValue(ap_funct.pull_dataref, ap_funct.pull_off);
                }
            }
        }        
    }

    function APFunctionStatus(ap_funct) {

        if (stored_data[ap_funct.dataref] == ap_funct.off) {
            return false;
        }

        return true;
    }
");
            // These items are looked up once, when the script is parsed, and kept for `ShowAPInfo`
            // and the wheel and mouseup handlers. Each key names an entry that `getActiveConfItem`
            // resolves from the active configuration.
            WriteLiteral(@"
    //Temporary
    var function_hsisource_value = getActiveConfItem(""autopilot/HSI_source"");
    var function_heading_status = getActiveConfItem(""autopilot/heading_status"");
    var function_heading_value = getActiveConfItem(""autopilot/heading_value"")
    var function_crs_value = getActiveConfItem(""autopilot/crs"")
    var function_nav_status = getActiveConfItem(""autopilot/nav"");
    var function_appr_status = getActiveConfItem(""autopilot/approach_status"");
    var function_alt_status = getActiveConfItem(""autopilot/altitude_hold_status"");
    var function_alt_value = getActiveConfItem(""autopilot/altitude"")
    var function_vs_status = getActiveConfItem(""autopilot/vs_status"");
    var function_vs_value = getActiveConfItem(""autopilot/vertical_speed"");
    var function_flc_status = getActiveConfItem(""autopilot/speed_status"");
    var function_flc_value = getActiveConfItem(""autopilot/airspeed"")

    var function_ap_status = getActiveConfItem(""autopilot/ap"");
    var function_fd_status = getActiveConfItem(""autopilot/fd"");
    var function_yd_status = ge");
            // `ap_bug_function` holds the value item last clicked through `mouseupEnable`.
            // `autopilotSYNC` reads its `commands_sync` for every function except `crs`, which
            // goes through `sendXP_SCRS`. In the wheel handler, a negative `deltaY` sends
            // `commands_up`, a positive one sends `commands_down`, and zero sends nothing.
            // `autopilotReseBugDisplay` strips all five display classes, so that only one is added
            // afterwards.
            WriteLiteral(@"tActiveConfItem(""autopilot/yd"");

    var ap_bug_function;

    function mousewheelEnable(ids, ap_function) {
        $(ids).mousewheel(function (event) {
            //console.log(event.originalEvent.deltaX, event.originalEvent.deltaY, event.originalEvent.deltaFactor);

            if (event.originalEvent.deltaY < 0) sendXPCommandArray(ap_function.commands_up); 
            if (event.originalEvent.deltaY > 0) sendXPCommandArray(ap_function.commands_down);
        });
    }

    function autopilotSYNC(ap_function) {
        switch (ap_function.function) {
            case ""autopilot/crs"":
                sendXP_SCRS();

                break;
            default:
                sendXPCommandArray(ap_bug_function.commands_sync);
                break;
        }
    }

    function autopilotReseBugDisplay() {
        $("".ui-keyboard-preview"").removeClass('display-vs display-hdg display-crs display-alt display-flc'); //list all possible
    }

    function mouseupEnable(ids, ap_");
            // A left button, as recorded in `lastMouseButton`, opens the on-screen keyboard
            // preloaded with the rounded current value (123.6 shows as 124). It puts the title
            // above the keyboard and tags the preview with the display class. Any other button
            // syncs the bug instead. `ap_bug_function` is set before either branch, so
            // `autopilotSYNC` sees the clicked item.
            WriteLiteral(@"function, display_class, title) {
        $(ids).mouseup(function (event) {
            ap_bug_function = ap_function;

            if (lastMouseButton == 1) {
                $('#keyboard').val(Math.round(stored_data[ap_bug_function.dataref]));
                $('#keyboard').getkeyboard().reveal();

                $("".ui-keyboard"").prepend(""<h5 style='color:white;'>"" + title + ""</h5>"");

                autopilotReseBugDisplay();
                
                $("".ui-keyboard-preview"").addClass(display_class);            
            }
            else {
                    autopilotSYNC(ap_bug_function);
            }

        });
    }

    $(document).ready(function () {        
        //HDG
        //-----------------------------------------------------------
        mousewheelEnable('#hdg_value,#hdg_value_label',function_heading_value);
        mouseupEnable('#hdg_value,#hdg_value_label', function_heading_value, 'display-hdg', 'Enter HDG');

        //CRS
        //-----------------------------------------------------------
        mousewheelEnable('#crs_value,#crs_value_label',function_crs_value);
        mouseupEnable('#crs_value,#crs_");
            // VS, altitude and FLC each get one element with the same wheel and mouseup pattern as
            // HDG and CRS. Each passes its own display class and prompt.
            WriteLiteral(@"value_label',function_crs_value, 'display-crs', 'Enter CRS');

        //VS
        //-----------------------------------------------------------
        mousewheelEnable('#selected_vertical_speed',function_vs_value);
        mouseupEnable('#selected_vertical_speed',function_vs_value, 'display-vs', 'Enter VS');

        //Altitude
        //-----------------------------------------------------------
        mousewheelEnable('#selected_altitude',function_alt_value);
        mouseupEnable('#selected_altitude', function_alt_value, 'display-alt', 'Enter ALTITUDE');

        //FLC
        //-----------------------------------------------------------
        mousewheelEnable('#selected_air_speed',function_flc_value);
        mouseupEnable('#selected_air_speed', function_flc_value, 'display-flc', 'Enter FLC/IAS');

        //BARO
        //-----------------------------------------------------------
        $(""#barometer"").mousewheel(function (event) {
            //console.log(event.originalEvent.deltaX, event.originalEvent.deltaY, event.origina");
            // The barometer uses fixed simulator commands rather than a configuration item. A
            // wheel-up sends `barometer_up` and a wheel-down sends `barometer_down`. A click on it
            // or on the HSI source element opens the matching form.
            WriteLiteral(@"lEvent.deltaFactor);

            if (event.originalEvent.deltaY < 0) sendXPCommand(""sim/instruments/barometer_up"");
            if (event.originalEvent.deltaY > 0) sendXPCommand(""sim/instruments/barometer_down"");
        });

        $(""#barometer"").click(function (event) {
            showBaroForm();
        });


        //-----------------------------------------------------------
        $('#hsi_source').click(function (event) {            
            showHsiSourceForm();
        });

        //-----------------------------------------------------------
        $('#ap_info_table').click(function (event) {            
            //showAutopilot();
            sendXPCommand('sim/operation/pause_toggle');
        });

        //-----------------------------------------------------------
        $('#air_speed, #air_speed_label').click(function (event) {            
            $(""#vspeeds_info_table"").toggle();
        });

        //-----------------------------------------------------------
        $('#altitude, #altitude_label').click(function (event) {
            $("".barotable"").tog");
            // A click on the plane name sends the pause toggle, the same command as the info
            // table. `ShowAPInfo` does nothing when no global `indicator` exists. Otherwise it
            // first shows or hides the flight director from the FD status item.
            WriteLiteral(@"gle(); //#barometer
        });

        //-----------------------------------------------------------
        $('#planename').click(function (event) {
            sendXPCommand('sim/operation/pause_toggle');
        });

        
    });

    function ShowAPInfo() {
        if (typeof indicator != ""undefined"") {
            if (APFunctionStatus(function_fd_status)) {
                //$(""#fd_node"").show();
                indicator.updateFDVisible(true);
            }
            else {
                //$(""#fd_node"").hide();
                indicator.updateFDVisible(false);
            }
        }

        var info = """";
        //var nav = function_hsisource_value.labels[stored_data[function_hsisource_value.dataref]];

        if (typeof indicator != ""undefined"") {           
            info = """";            

            if (APFunctionStatus(function_appr_status)) {
                info = ""APPR"";
            }
            else
                if (APFunctionStatus(function_nav_status)) {
                    info = ""NAV"";
                };
");
            // The first line is lateral: `APPR` takes priority over `NAV`, then `HDG` is appended
            // with a separator. With NAV and HDG both on, the text is `NAV | HDG`. If AP is on and
            // nothing is set, it shows `ROL`. The second line shows `AP`, or else `FD`, followed
            // by `YD`. With AP off and FD and YD on, it reads `FD | YD`.
            WriteLiteral(@"
            if (APFunctionStatus(function_heading_status)) {
                if (info.length > 0) info += "" | "";
                info += ""HDG"";
            }

            //if (stored_data[function_hsisource_value.dataref] < 2) info = ""ROL"";

            if (APFunctionStatus(function_ap_status) && info.length == 0) info = ""ROL"";

            indicator.updateAPInfo1(info);

            info = """";

            if (APFunctionStatus(function_ap_status)) {
                info += ""AP"";
            }
            else {
                if (APFunctionStatus(function_fd_status)) info += ""FD"";
            };

            if (APFunctionStatus(function_yd_status)) {
                if (info.length > 0) info += "" | "";

                info += ""YD"";
            }               

            indicator.updateAPInfo2(info);      
");
            // The third line is vertical and is filled only when AP or FD is on. It defaults to
            // `ALTS`, which is replaced by the first active mode in the order `ALT`, `VS`, `FLC`.
            // With both AP and FD off, it is cleared to an empty string.
            WriteLiteral(@"
            if (APFunctionStatus(function_ap_status) || APFunctionStatus(function_fd_status)) {
                info = ""ALTS"";

                if (APFunctionStatus(function_alt_status)) {
                    info = ""ALT"";
                }
                else
                    if (APFunctionStatus(function_vs_status)) {
                        info = ""VS"";
                    }
                    else
                        if (APFunctionStatus(function_flc_status)) {
                            info = ""FLC"";
                        }
            }
            else {
                info = """";
            }

            indicator.updateAPInfo3(info);      
        }
    }

</script>");
            // Closes the last literal span, which began at 1196 and ran 12048 characters.
            EndContext();
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
