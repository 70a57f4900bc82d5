/*
 * Renders the autopilot panel partial as one fixed block of HTML and script, with no model data,
 * and exposes the helper properties that Razor injects into every view. The markup is a grid of
 * autopilot buttons, a PUSH/PULL toggle and a hidden read-only input that an on-screen keyboard
 * attaches to. The script keeps one pull-mode flag and the last clicked bug item as shared state.
 * Each button is matched by its id to an `activeConfiguration` item. Presses then either run
 * command arrays or write values through the `sendXP...` senders, and indicators and annunciator
 * text are redrawn from `stored_data`.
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
#line 1 "C:\Users\garvolin\source\repos\WeldeNex\SkyScoutUI\Views\_ViewImports.cshtml"
using WeldeNex;

#line default
#line hidden
#line 2 "C:\Users\garvolin\source\repos\WeldeNex\SkyScoutUI\Views\_ViewImports.cshtml"
using WeldeNex.Models;

#line default
#line hidden
#line 3 "C:\Users\garvolin\source\repos\WeldeNex\SkyScoutUI\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 4 "C:\Users\garvolin\source\repos\WeldeNex\SkyScoutUI\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 5 "C:\Users\garvolin\source\repos\WeldeNex\SkyScoutUI\Views\_ViewImports.cshtml"
using DevExtreme.AspNet.Mvc;

#line default
#line hidden
#line 6 "C:\Users\garvolin\source\repos\WeldeNex\SkyScoutUI\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 7 "C:\Users\garvolin\source\repos\WeldeNex\SkyScoutUI\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 8 "C:\Users\garvolin\source\repos\WeldeNex\SkyScoutUI\Views\_ViewImports.cshtml"

#line default
#line hidden
    /// <summary>
    /// Each attribute pairs a SHA1 checksum with a source view path: the partial itself and the
    /// shared imports file. The hosting layer can use these to check whether this class still
    /// matches its views.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"34d4c92826ea6ffd566d23a892c6d22d322a3200", @"/Views/Partials/_autopilotPartial.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__autopilotPartial : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Declared async but awaits nothing. Every part of the page is written by the WriteLiteral
        /// calls below in sequence, so the order of the calls is the order of the output. A literal
        /// may end mid-word or mid-attribute because the pieces are concatenated unchanged.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Each anchor's id is the key APFunctionClick and the long-press handlers use to find
            // an `activeConfiguration` item. Its `ind_` class is what APSetIndicator lights
            // through the item's `indicator` field. The anchors start empty because APSetALLLabels
            // fills in their captions. Renaming an id or class here means changing the matching
            // configuration entry too.
            WriteLiteral(@"<div id=""autopilot-template"" style=""width:100%; height:100%;"" oncontextmenu=""return false;"">
    <div class=""panel-column plane noselect"">
        <div class=""row nopadding"">
            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_col1d"" class=""panel-button plane apilot ind_col1d"" onclick=""APFunctionClick(this.id);""></a> 
            </div>

            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_col2d"" class=""panel-button plane apilot ind_col2d"" onclick=""APFunctionClick(this.id);""></a> 
            </div>

            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_col12d"" class=""panel-button plane apilot ind_col12d"" onclick=""APFunctionClick(this.id);""></a> 
            </div>
        </div>

        <br />

        <div class=""row nopadding"">
            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_col6d"" cl");
            // The second row continues the grid. The ids are not in numeric order, so a button's
            // position comes only from where its anchor sits in this markup.
            WriteLiteral(@"ass=""panel-button plane apilot ind_col6d"" onclick=""APFunctionClick(this.id);""></a> 
            </div>

            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_col7d"" class=""panel-button plane apilot ind_col7d"" onclick=""APFunctionClick(this.id);""></a> 
            </div>

            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_col8d"" class=""panel-button plane apilot ind_col8d"" onclick=""APFunctionClick(this.id);""></a> 
            </div>
        </div>

        <br />

        <div class=""row nopadding"">
            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_col3d"" class=""panel-button plane apilot ind_col3d"" onclick=""APFunctionClick(this.id);""></a> 
            </div>

            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_col5d"" class=""panel-button plane apilot ind_col5d"" onclick=""APFunctionClick(this.id");
            // Row of three with `ap_col5r`, `ap_col4u`, `ap_col11d` and `ap_col5u`. All of them
            // route through the same click handler, so one button differs from another only by its
            // configuration item.
            WriteLiteral(@");""></a> 
            </div>

            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_col5r"" class=""panel-button plane apilot ind_col5r"" onclick=""APFunctionClick(this.id);""></a> 
            </div>

        </div>

        <br />

        <div class=""row nopadding"">
            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_col4u"" class=""panel-button plane apilot ind_col4u"" onclick=""APFunctionClick(this.id);""></a> 
            </div>

            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_col11d"" class=""panel-button plane apilot ind_col11d"" onclick=""APFunctionClick(this.id);""></a> 
            </div>

            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_col5u"" class=""panel-button plane apilot ind_col5u"" onclick=""APFunctionClick(this.id);""></a> 
            </div>
        </div>

        <br />

        <div class=""row nopadding"">");
            // Grid rows continue. In this row the anchor `ap_col9d` carries the class `ind_row6r`,
            // so its indicator is whatever item names `ind_row6r`.
            WriteLiteral(@"
            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_col9u"" class=""panel-button plane apilot ind_col9u"" onclick=""APFunctionClick(this.id);""></a> 
            </div>

            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_col10u"" class=""panel-button plane apilot ind_col10u"" onclick=""APFunctionClick(this.id);""></a> 
            </div>

            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_col4d"" class=""panel-button plane apilot ind_col4d"" onclick=""APFunctionClick(this.id);""></a> 
            </div>
        </div>

        <br />

        <div class=""row nopadding"">
            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_col9d"" class=""panel-button plane apilot ind_row6r"" onclick=""APFunctionClick(this.id);""></a> 
            </div>

            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""ap_co");
            // `pullpush` starts with the text PUSH, matching `APPullMode = false`. `ap-keyboard`
            // is read-only so values reach it only through the on-screen keyboard. APSetALLLabels
            // runs as soon as the script is parsed, so `activeConfiguration` must already exist at
            // that point. In APSetIndicator, push data decides when not in pull mode or when the
            // item has no `pull_dataref`. For example, with `off = 0`, a stored value of 1 lights
            // the button. In pull mode with a `pull_dataref`, only the pull value is compared
            // against `pull_off`.
            WriteLiteral(@"l10d"" class=""panel-button plane apilot ind_col10d"" onclick=""APFunctionClick(this.id);""></a> 
            </div>

            <div class=""col-sm-4 nopadding"" center-block text-center>
                <a id=""pullpush"" class=""panel-button plane apilot ind_PULL"" style=""background-image: none; background: #2a2a2a"" onclick=""APPullPushToggle();"">PUSH</a>
            </div>
        </div>        
    </div>
</div>

<div id=""ap_wrap"" class=""wrap"">
    <input type=""text"" class=""form-control"" id=""ap-keyboard"" readonly>
</div>

<script>
    var APPullMode = false;

    APSetALLLabels();

    function APFunctionDataReceived(ap_funct, dato) {
        console.log(""APFunctionDataReceived"", ap_funct);

        APSetIndicator(ap_funct);

        ShowAPInfo();
    }

    function APSetIndicator(ap_funct) {
        var ind_set = ((!APPullMode || !ap_funct.pull_dataref) && stored_data[ap_funct.dataref] > ap_funct.off) || (APPullMode && stored_data[ap_funct.pull_dataref] > ap_funct.pull_off);

        var pad_device;
        var pad_controller;

        if (!APPullMode) {
            pad_device = ap_funct.pad_device;
            pad_controller = ap_funct.pad_controller;
        ");
            // A pad message is sent only when both device and controller are truthy, so a
            // controller of 0 or a missing pull device sends nothing. The indicator is found by
            // class, so every element carrying that class is switched together. APSetLabel picks
            // `pull_caption` or `caption` from the current mode.
            WriteLiteral(@"}
        else {
            pad_device = ap_funct.pull_pad_device;
            pad_controller = ap_funct.pull_pad_controller;
        }

        //console.log(""APSetIndicator pad "", ind_set, pad_device, pad_controller, ap_funct);

        if (ind_set) {
            $(""."" + ap_funct.indicator).addClass('enabled');
            if (pad_device && pad_controller) sendXP_PADSetOn(pad_device, pad_controller);
        }
        else {
            $(""."" + ap_funct.indicator).removeClass('enabled');
            if (pad_device && pad_controller) sendXP_PADSetOff(pad_device, pad_controller);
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
        active");
            // APPullPushToggle relabels before it redraws the indicators, so both reflect the new
            // mode. APFunctionClick depends on every clicked button id having an
            // `activeConfiguration` entry. APFunctionToggle uses the push fields unless pull mode
            // is on and the item has a `pull_dataref`. A stored value at or below `off` counts as
            // off, so the press turns the item on. For example, with `off = 0`, a stored 0 sends
            // `commands_on`, or writes `on` when the item has no commands.
            WriteLiteral(@"Configuration.forEach(item => APSetLabel(item));
    }

    function APPullPushToggle() {
        APPullMode = !APPullMode;

        if (APPullMode) {
            $("".ind_PULL"").addClass('enabled');
            $(""#pullpush"").text(""PULL"");
        }
        else {
            $("".ind_PULL"").removeClass('enabled');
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
                    if (ap_funct.pad_device && ap_funct.pad_controller) sendXP_PADSetOn(ap_funct.pad_device");
            // When an item has no `commands_on`, it is toggled by writing its `on` or `off` value
            // straight to its dataref. Pad feedback follows each push-side write. The pull branch
            // that starts here sends no pad messages.
            WriteLiteral(@", ap_funct.pad_controller);
                }
                else {
                    sendXPCommandArray(ap_funct.commands_off);
                    if (ap_funct.pad_device && ap_funct.pad_controller) sendXP_PADSetOff(ap_funct.pad_device, ap_funct.pad_controller);
                }
            }
            else {
                if (stored_data[ap_funct.dataref] <= ap_funct.off) {
                    sendXPSetValue(ap_funct.dataref, ap_funct.on);
                    if (ap_funct.pad_device && ap_funct.pad_controller) sendXP_PADSetOn(ap_funct.pad_device, ap_funct.pad_controller);
                }
                else {
                    sendXPSetValue(ap_funct.dataref, ap_funct.off);
                    if (ap_funct.pad_device && ap_funct.pad_controller) sendXP_PADSetOff(ap_funct.pad_device, ap_funct.pad_controller);
                }
            }
        }
        else {
            if (ap_funct.pull_commands_on) {
                if (stored_data[ap_funct.pull_dataref] <= ap_funct.");
            // APFunctionStatus returns false only on exact equality with `off`. A dataref with no
            // stored value, or any value other than `off`, reports true. This differs from the `<=
            // off` test used for toggling. The `function_...` globals are looked up by function
            // name once, when the script runs, and ShowAPInfo, the route helpers and the bug
            // handlers all read them.
            WriteLiteral(@"pull_off) {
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

    //Temporary
    var function_hsisource_value = getActiveConfItem(""autopilot/HSI_source"");
    var function_heading_status = getActiveConfItem(""autopilot/heading_status"");
    var function_heading_value = getActiveConfItem(""autopilot/heading_value"")
");
            // `function_altitude_status` and `function_alt_status` resolve the same key, as do
            // `function_altitude_value` and `function_alt_value`, so either name reaches the same
            // configuration entry.
            WriteLiteral(@"    var function_crs_value = getActiveConfItem(""autopilot/crs"")
    var function_nav_status = getActiveConfItem(""autopilot/nav"");
    var function_appr_status = getActiveConfItem(""autopilot/approach_status"");
    var function_bc_status = getActiveConfItem(""autopilot/backcourse_status"");
    var function_alt_status = getActiveConfItem(""autopilot/altitude_hold_status"");
    var function_alt_value = getActiveConfItem(""autopilot/altitude"")
    var function_vs_status = getActiveConfItem(""autopilot/vs_status"");
    var function_vs_value = getActiveConfItem(""autopilot/vertical_speed"");
    var function_flc_status = getActiveConfItem(""autopilot/speed_status"");
    var function_flc_value = getActiveConfItem(""autopilot/airspeed"")

    var function_ap_status = getActiveConfItem(""autopilot/ap"");
    var function_fd_status = getActiveConfItem(""autopilot/fd"");
    var function_yd_status = getActiveConfItem(""autopilot/yd"");

    var function_altitude_status = getActiveConfItem(""autopilot/altitude_hold_status""");
            // A negative wheel deltaY steps the bug up and a positive one steps it down.
            // autopilotSYNC's default branch sends the commands_sync of the global
            // ap_bug_function, not of its argument. Every caller here passes ap_bug_function, so
            // the two agree.
            WriteLiteral(@");
    var function_altitude_value = getActiveConfItem(""autopilot/altitude"");

    var function_athr_status = getActiveConfItem(""autopilot/autothrottle"")
    var function_vnav_status = getActiveConfItem(""autopilot/vnav"")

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

    function autopilotRes");
            // The removeClass list must name every `display_class` passed to mouseupEnable, or a
            // previous bug's style can remain on the preview. Any mouseup makes its item the
            // shared `ap_bug_function` that the keyboard keys and SYNC act on. When
            // `lastMouseButton` is 1, the keyboard opens prefilled with the rounded current value,
            // for example 271.6 shows as 272. Any other button syncs the bug instead.
            WriteLiteral(@"eBugDisplay() {
        $("".ui-keyboard-preview"").removeClass('display-vs display-hdg display-crs display-alt display-flc'); //list all possible
    }

    function mouseupEnable(ids, ap_function, display_class, title) {
        $(ids).mouseup(function (event) {
            ap_bug_function = ap_function;

            if (lastMouseButton == 1) {
                $('#ap-keyboard').val(Math.round(stored_data[ap_bug_function.dataref]));
                $('#ap-keyboard').getkeyboard().reveal();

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
        //Autopilot Keyboard

        $.keyboard.keyaction.bugup = function (base) {
            sendXPComm");
            // The keyboard keys act on whichever item `ap_bug_function` last held, not on the
            // keyboard's input. Before any bug element has had a mouseup, that global is unset.
            // SYNC closes the keyboard after syncing, while accept and cancel are handled by the
            // callbacks below.
            WriteLiteral(@"andArray(ap_bug_function.commands_up);
        };

        $.keyboard.keyaction.bugdown = function (base) {
            sendXPCommandArray(ap_bug_function.commands_down);
        };

        $.keyboard.keyaction.bugsync = function (base) {
            autopilotSYNC(ap_bug_function);
            $('#ap-keyboard').getkeyboard().close();
        };

        $('#ap-keyboard').keyboard({
            layout: 'custom',
            customLayout: {
                'default': [
                    ""{bksp} {clear} + -"",
                    "" "",
                    '{bugup} 1 2 3 4 5',
                    ""{bugdown} 6 7 8 9 0"",
                    "" "",
                    ""{accept} {cancel} {bugsync}""
                ],
            },
            display: {
                'bugup': '&uarr;',
                'bugdown': '&darr;',
                'bugsync': 'SYNC',
            },
            css: {
                buttonAction: 'ui-state-active'
            },

            stayOpen: false,
");
            // The accepted callback sends the preview text as it stands, without numeric parsing.
            // Both accept and cancel clear the display classes. Because the `visible` callback
            // selects the preview, typing replaces the prefilled value: 272 is shown selected, and
            // typing 180 sends 180.
            WriteLiteral(@"            usePreview: true,
            accepted: function (e, keyboard, el) {
                sendXPSetValue(ap_bug_function.dataref, $('#ap-keyboard').val());
                autopilotReseBugDisplay();
            },
            canceled: function (e, keyboard, el) {
                autopilotReseBugDisplay();
            },
            position: {
                of: $(document),
                my: 'center bottom',
                at: 'center bottom'
            },
            visible: function (e, keyboard, el) {
                keyboard.$preview[0].select();
            }
        });
            //// activate the typing extension
            //.addTyping({
            //    showTyping: true,
            //    delay: 50
            //});
        //---


        //HDG
        //-----------------------------------------------------------
        mousewheelEnable('#hdg_value,#hdg_value_label',function_heading_value);
        mouseupEnable('#hdg_value,#hdg_value_label', function_");
            // Each bug target gets a wheel handler and a mouseup handler for the same item. The
            // selectors are comma lists, so the value and its label behave identically. CRS sync
            // goes through `sendXP_SCRS` rather than `commands_sync`.
            WriteLiteral(@"heading_value, 'display-hdg', 'Enter HDG');

        //CRS
        //-----------------------------------------------------------
        mousewheelEnable('#crs_value,#crs_value_label',function_crs_value);
        mouseupEnable('#crs_value,#crs_value_label',function_crs_value, 'display-crs', 'Enter CRS');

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
        mouseupEnable('#selected_air_sp");
            // Barometer and clock wheels send fixed command names rather than configuration items,
            // with the same sign convention: a negative deltaY steps up and a positive one steps
            // down.
            WriteLiteral(@"eed', function_flc_value, 'display-flc', 'Enter FLC/IAS');

        //BARO
        //-----------------------------------------------------------
        $(""#barometer"").mousewheel(function (event) {
            //console.log(event.originalEvent.deltaX, event.originalEvent.deltaY, event.originalEvent.deltaFactor);

            if (event.originalEvent.deltaY < 0) sendXPCommand(""sim/instruments/barometer_up"");
            if (event.originalEvent.deltaY > 0) sendXPCommand(""sim/instruments/barometer_down"");
        });

        //Timers
        //-----------------------------------------------------------
        $(""#time-local,#time-utc"").mousewheel(function (event) {
            //console.log(event.originalEvent.deltaX, event.originalEvent.deltaY, event.originalEvent.deltaFactor);

            if (event.originalEvent.deltaY < 0) sendXPCommand(""sim/operation/time_up_lots"");
            if (event.originalEvent.deltaY > 0) sendXPCommand(""sim/operation/time_down_lots"");
        });

       ");
            // The clock elements respond to a double-click. A click on the AP info table toggles
            // pause rather than opening a form. The airspeed click tests visibility after toggling
            // the table, so the pad message follows the table's new state.
            WriteLiteral(@" $(""#time-local,#time-utc,#time-system"").dblclick(function (event) {
            showinsetDisplay();
        });
        //Timers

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

            if ($(""#vspeeds_info_table"").is("":visible"")) {
                sendXP_PADSetOn(""L"", 65);
            }
            else {
                sendXP_PADSe");
            // The altitude click uses the same toggle-then-test pattern as airspeed, for the
            // `.barotable` elements. Each toggled table has its own fixed pad controller number on
            // device `L`.
            WriteLiteral(@"tOff(""L"", 65);
            }
        });

        //-----------------------------------------------------------
        $('#altitude, #altitude_label').click(function (event) {
            $("".barotable"").toggle(); //#barometer

            if ($("".barotable"").is("":visible"")) {
                sendXP_PADSetOn(""L"", 67);
            }
            else {
                sendXP_PADSetOff(""L"", 67);
            }
        });

        //-----------------------------------------------------------
        /*$('#planename').click(function (event) {
            sendXPCommand('sim/operation/pause_toggle');
        });*/

        //-----------------------------------------------------------
        $('#vertical_speed, #vertical_speed_label').click(function (event) {
            $("".timestable"").toggle(); 

            if ($("".timestable"").is("":visible"")) {
                sendXP_PADSetOn(""L"", 68);
            }
            else {
                sendXP_PADSetOff(""L"", 68);
            }
     ");
            // The long-press handlers fire alongside the inline onclick, so a button configured
            // with both toggle fields and `commands_down` or `commands_up` does both. They read
            // only the push fields. They also send each command one at a time, while the wheel
            // handler sends the same-named arrays with sendXPCommandArray.
            WriteLiteral(@"   });

        //-----------------------------------------------------------
        $('#hsi_info, #hsi_source_label').click(function (event) {
            $(""#hsi_eta"").toggle();

            if ($(""#hsi_eta"").is("":visible"")) {
                sendXP_PADSetOn(""L"", 66);
            }
            else {
                sendXP_PADSetOff(""L"", 66);
            }
        });

        //>>long press command workarround
        //-----------------------------------------------------------
        $('.panel-button.apilot').on('mousedown touchstart', function () {
            //console.log('apilot mousedown', this);

            var ap_funct = activeConfiguration[activeConfiguration.findIndex(i => i.id == this.id)];                        

            if (ap_funct) {    
                //Pull mode missing !!!

                if (ap_funct.commands_down && ap_funct.commands_down.length > 0) {
                    $(""#"" + this.id).addClass('enabled');

                    $.each(ap_funct.com");
            // `enabled` is removed here only when the item has a non-empty `commands_up`.
            // Otherwise the class added on press stays until APSetIndicator clears it.
            WriteLiteral(@"mands_down, function (index, command) {
                        sendXPCommand(command);
                    });
                }

                //console.log('apilot mousedown', this);
            }
        });

        $('.panel-button.apilot').on('mouseup touchend', function () {
            //console.log('apilot mouseup', this);

            var ap_funct = activeConfiguration[activeConfiguration.findIndex(i => i.id == this.id)];      

            if (ap_funct) {               
                //Pull mode missing !!!

                if (ap_funct.commands_up && ap_funct.commands_up.length > 0) {
                    $(""#"" + this.id).removeClass('enabled');

                    $.each(ap_funct.commands_up, function (index, command) {
                        sendXPCommand(command);
                    });
                }

                //console.log('apilot mouseup', this);
            }
        });
        //<<long press command workarround
    });

    function ShowAPIn");
            // ShowAPInfo does nothing to the annunciators unless a global `indicator` exists. It
            // fills three lines and counts the non-empty ones. In line one, APPR takes precedence
            // over NAV and HDG is appended, so NAV on with HDG on gives "NAV | HDG".
            WriteLiteral(@"fo() {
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
        var info_count = 0;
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

            if (APFunctionStatus(function_heading_status)) {
                if (info.length > 0) info += "" | "";
                info += ""HDG"";
        ");
            // When the AP is engaged and line one is otherwise empty, it reads ROL. Line two shows
            // AP, or FD when AP is off, followed by YD, so AP on with YD on gives "AP | YD". A
            // non-empty `ils_status` takes over line three outright.
            WriteLiteral(@"    }

            //if (stored_data[function_hsisource_value.dataref] < 2) info = ""ROL"";

            if (APFunctionStatus(function_ap_status) && info.length == 0) info = ""ROL"";

            if (info.length > 0) info_count++;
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

            if (info.length > 0) info_count++;
            indicator.updateAPInfo2(info);      

            info = """";

            //ilsStatus();

            if (ils_status != """") {
                info = ils_status;
            }
            else {
                if (APFunctionStatus(function_ap_status) || APFun");
            // With AP or FD on, line three defaults to ALTS, and the first true status among ALT,
            // VS and FLC replaces it. The AP table is shown only when at least one of the three
            // lines is non-empty.
            WriteLiteral(@"ctionStatus(function_fd_status)) {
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
            }

            if (info.length > 0) info_count++;
            indicator.updateAPInfo3(info);                

            if (info_count > 0) {
                $("".ap_table"").toggle(true);
            }
            else {
                $("".ap_table"").toggle(false);
            }
        }
    } 

    //Altitude for routes
    //-----------------------");
            // A `key` selects that route waypoint, and without one the active waypoint is used. If
            // no data is found, an alert is shown and nothing is sent. Action 0 writes the
            // altitude and 1 syncs it. Action 2 engages altitude hold first when its status is
            // below `on`, then writes the altitude.
            WriteLiteral(@"----------------------------------------------------------------------------------------------

    function routeSetAlt(action, key) {
        var data;
        if (key) data = route_getWaypointData(key); else data = getActiveWaypointData();

        if (data) {
            console.log(""routeSetAlt"", data);

            autopilotSetAltitude(data.altitude, action);
        }
        else {
            Swal.fire(""Select waypoint first!"");
        }
    }

    function autopilotSetAltitude(alt, action) {
        console.log('autopilotSetAltitude', alt, action);

        if (action == 0) sendXPSetValue(function_altitude_value.dataref, alt);

        if (action == 1) sendXPCommandArray(function_altitude_value.commands_sync);

        if (action == 2) {

            if (stored_data[function_altitude_status.dataref] < function_altitude_status.on)
                sendXPCommandArray(function_altitude_status.commands_on);

            sendXPSetValue(function_altitude_value.dataref, alt);
 ");
            // Action 3 derives the vertical speed from a third of the altitude gap, floored to
            // tens and capped at 2100. For example, 3000 to 9500 gives 6500 / 3 = 2166.7, which
            // floors to 2160 and is capped to 2100. The cap applies only to climbs: 9500 to 3000
            // gives -2170. autopilotSetVS writes the speed before engaging VS mode, and does so
            // only when the status is below 2.
            WriteLiteral(@"       }

        if (action == 3) {
            var curAlt = stored_data[""sim/flightmodel/misc/h_ind""];
            var difAlt = alt - curAlt;
            var vs = Math.min(2100, altitudeRound(difAlt / 3));

            console.log(curAlt, difAlt, vs);

            sendXPSetValue(function_altitude_value.dataref, alt);

            autopilotSetVS(vs);
        }
    }

    function altitudeRound(alt) {
        //return Math.floor(alt / 100) * 100;
        return Math.floor(alt / 10) * 10;
    }

    function autopilotSetVS(hvalue) {
        sendXPSetValue(function_vs_value.dataref, hvalue);

        if (stored_data[function_vs_status.dataref] < 2)
            sendXPCommandArray(function_vs_status.commands_on);
    }

    function routeSetHdg(key) {
        var data;
        if (key) data = route_getWaypointData(key); else data = getActiveWaypointData();

        if (data) {
            var heading = route_getWaypointHeading(data.latitude, data.longitude);

            autopilo");
            // routeSetHdg always uses action 2 without a course copy. In routeSetCrs, action 1
            // syncs the course and does not use the computed bearing. In autopilotSetHeading,
            // actions 0 and 2 step the bug toward the target rather than writing it in one go, and
            // action 2 also engages heading mode when the status is below `on`.
            WriteLiteral(@"tSetHeading(heading, 2, false);
        }
        else {
            Swal.fire(""Select waypoint first!"");
        }
    }

    function routeSetCrs(action, key) {
        var data;
        if (key) data = route_getWaypointData(key); else data = getActiveWaypointData();

        if (data) {
            var heading = route_getWaypointHeading(data.latitude, data.longitude);

            if (action == 0) autopilotSetCrs(heading);

            if (action == 1) sendXP_SCRS();
        }
        else {
            Swal.fire(""Select waypoint first!"");
        }
    }

    function autopilotSetHeading(hvalue, action, crs_too) {
        if (action == 0) setHeadingArray(hvalue);

        if (action == 1) sendXPCommandArray(function_heading_value.commands_sync);

        if (action == 2) {
            setHeadingArray(hvalue);

            if (stored_data[function_heading_status.dataref] < function_heading_status.on) {
                sendXPCommandArray(function_heading_status.commands_on);");
            // After one second, `crs_too` copies whatever heading `stored_data` holds into the
            // course, so it picks up a sync or step result only if that has arrived by then.
            // setHeadingArray splits the absolute difference with `getIntDividedIntoMultiple` and
            // applies the sign separately, so each step moves the bug the same way.
            WriteLiteral(@"
            }
        }

        //Sync crs with heading.
        if (crs_too) {
            //Wait in case of sync
            setTimeout(function () {
                autopilotSetCrs(parseFloat(stored_data[function_heading_value.dataref]));
            }, 1000);
        }
    }

    function autopilotSetCrs(hvalue) {
        sendXPSetValue(function_crs_value.dataref, hvalue);
    }

    function setHeadingArray(hvalue) {
        var curr_h = parseFloat(stored_data[function_heading_value.dataref]);
        var diff_h = GetHeadingDiff(curr_h, hvalue);
        var sign_h = diff_h >= 0 ? 1 : -1;
        var steps_h = getIntDividedIntoMultiple(Math.abs(diff_h), 5, 1);


        console.log(""setHeadingArray"", hvalue, curr_h, diff_h, sign_h, steps_h, steps_h.reduce((a, b) => a + b, 0));

        setHeadingLoop(curr_h, steps_h, 0, sign_h); //Start the loop.
    }

    function setHeadingLoop(curr_h, steps_h, index, sign_h) {

        setTimeout(function () {

            curr_h += (");
            // Each 100 ms tick adds one step times the sign and sends the absolute heading, then
            // schedules the next tick until the steps run out. No wrap to 0–360 is applied here.
            // With steps [5, 5, 2] and sign -1, a start of 10 sends 5, 0 and then -2.
            WriteLiteral("steps_h[index] * sign_h);\r\n            console.log(\"setHeadingArray setHeadingLoop\", steps_h, index, sign_h, curr_h);\r\n\r\n            sendXPSetValue(function_heading_value.dataref, curr_h);\r\n            index++;\r\n\r\n            if (index < steps_h.length) {\r\n                setHeadingLoop(curr_h, steps_h, index, sign_h);\r\n            }\r\n        }, 100);\r\n    }\r\n\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Razor sets each `RazorInject` property when the page is activated, and the private
        /// setters keep it fixed after that.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// URL helper for the current request, set by injection.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        /// <summary>
        /// View component invoker, set by injection.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// JSON helper, set by injection.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// HTML helper typed to `dynamic`, matching this page's `RazorPage&lt;dynamic&gt;` base.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
