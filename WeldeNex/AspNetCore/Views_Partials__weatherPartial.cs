/*
 * Renders the weather panel as HTML plus inline script: a DevExtreme tab panel with a preset list
 * and four tabs whose bodies come from other partial views, buttons to regenerate weather and to
 * save or delete presets, and a popup that hosts a hidden form. Data moves two ways in the script.
 * Input on sliders, switches and selects is converted to simulator units and passed to
 * sendXPSetValue. refreshWeatherTabs reads the page's stored_data map, converts the values back
 * and fills the controls of the selected tab. The shared weather_init flag stays true while
 * controls are being filled, so the cloud range-slider handlers do not send those values back.
 * Presets load from the Data controller's WeatherPresets action, are applied by sending every sim/
 * key of a clicked item, and are saved or deleted by a GET to the WeatherPreset action followed by
 * a list reload.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using DevExtreme.AspNet.Mvc;
    
    /// <summary>
    /// Each attribute stores a SHA1 checksum for one of the two view paths it names, which Razor
    /// hosting can compare to tell whether those files changed.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"3af061fba651d58c1e7ec1ee01f5dba1731d88c2", @"/Views/Partials/_weatherPartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__weatherPartial : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Static attribute for the hidden form's id; the document-ready script looks up
        /// #saveweather_form to use it as the popup's content template, so renaming it breaks the
        /// popup.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("saveweather_form"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// onsubmit returning false keeps the OK, DELETE and CANCEL submit buttons from posting the
        /// page, so only their onclick handlers run.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("onsubmit", new global::Microsoft.AspNetCore.Html.HtmlString("return false;"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of the one tag-helper element being rendered, between the scope
        /// manager's Begin and End calls.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing field for the lazily created scope manager below; null until first use.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first access and then reused, so every Begin and End in ExecuteAsync works on
        /// the same scope stack.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // The manager gets the page's start and end writing-scope callbacks so it can
                    // capture a tag helper's child content into a buffer instead of the page
                    // output.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Set once per render in ExecuteAsync and attached to the form element's execution
        /// context.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        /// <summary>
        /// Added to the same form context as the FormTagHelper, so content registered to render at
        /// the end of a form can be appended inside it.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole panel in document order: the early script, the tab panel, the buttons
        /// and popup, the form built through tag helpers, then the main script. That order counts
        /// because the later script's document-ready code looks up the popup and the form by id.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The handlers in this first script are named by string in the widget options below
            // (OnSelectionChanged, OnItemClick), so they must be global functions with exactly
            // these names. weatherList_ItemClick sends every property whose name contains "sim/";
            // for an item {name: "A", "sim/weather/rain_percent": 0.2} it makes one call, and
            // "name" is skipped.
            WriteLiteral(@"<script>
    function weatherTabsSelection_changed(e) {
        //console.log(e);
        refreshWeatherTabs();
    }

    function weatherList_ItemClick(e) {
        //console.log(e.itemData);

        Object.getOwnPropertyNames(e.itemData).forEach(function (val, idx, array) {
            if (val.indexOf(""sim/"") >= 0) {
                //console.log(val + "" -> "" + e.itemData[val]);
                sendXPSetValue(val, e.itemData[val]);
            }
        });
    }

    //-----------------------

    //This has to be here. In partial async desnt work.
    function Wetness_valueChanged(e) {
        //console.log(e.value ? 1 : 0);
        //var v = $(""#Wetness"").dxSwitch(""instance"").option(""value"");

        sendXPSetValue(""sim/weather/runway_is_patchy"", e.value ? 1 : 0);
    }

    //This has to be here. In partial async desnt work.
    function Real_Weather_valueChanged(e) {
        //console.log(e.value ? 1 : 0);
        //var v = $(""#Wetness"").dxSwitch(""instance"").option(""val");
            // The switch handlers send 1 for on and 0 for off, because e.value is a boolean.
            WriteLiteral(@"ue"");

        sendXPSetValue(""sim/weather/use_real_weather_bool"", e.value ? 1 : 0);
    }
</script>
");
            // Opens the padded wrapper div that encloses everything down to the closing script of
            // this panel.
            WriteLiteral("\r\n<div style=\"padding: 0px 10px 0 10px;min-width: 50vw !important;\">\r\n    <br />\r\n    ");
            // Swiping is disabled, so tabs change only through the headers. Each change calls
            // weatherTabsSelection_changed, which refreshes the controls of the newly selected
            // tab.
            Write(
 Html.DevExtreme().TabPanel()
        .ID("weatherTabs")
        .SwipeEnabled(false)
        .OnSelectionChanged("weatherTabsSelection_changed")
        .Items(items => {
            // The tab titles set here are the exact strings refreshWeatherTabs switches on, so
            // renaming a title without changing the matching case leaves that tab unfilled.
            items.Add()
                .Title("Weather presets")
                .Icon("fa fa-list-ul")
                .Template(new RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                    // PushWriter sends everything written in this template to the template's own
                    // writer rather than the page, and the PopWriter at the end restores the page
                    // writer; the two calls must stay paired.
                    PushWriter(__razor_template_writer);
                    WriteLiteral("\r\n                    <div class=\"card bg-dark\">\r\n                        <div class=\"card-body\">\r\n                            ");
                    // Loads presets from the Data controller's WeatherPresets action with paging
                    // off, so the whole list comes in one request. Items are keyed by name and
                    // display only their name field.
                    Write(Html.DevExtreme().List()
                                .ID("weatherList")
                                .Height("100%")
                                .DataSource(d => d.Mvc()
                                    .Controller("Data")
                                    .LoadAction("WeatherPresets")
                                    .Key("name")
                                ).DataSourceOptions(o => o.Paginate(false).PageSize(10000))
                                .AllowItemDeleting(false)
                                .FocusStateEnabled(true)
                                .OnItemClick("weatherList_ItemClick")
                                .ItemTemplate("<%= name %>")
                            );
                    WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n                ");
                    // Restores the page writer pushed at the start of this template.
                    PopWriter();
                })));

            // Fills its body by rendering the atmospheric-conditions partial into the template
            // writer pushed just below.
            items.Add()
                .Title("Atmospheric Conditions")
                .Icon("fa fa-umbrella")
                .Template(new RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                    PushWriter(__razor_template_writer);
                    WriteLiteral("\r\n");
                    // Awaited inside the template, so the partial's output lands between the
                    // surrounding literals in the template writer.
                    await Html.RenderPartialAsync("~/Views/Partials/_weatherConditionsPartial.cshtml");
                    WriteLiteral("                ");
                    PopWriter();
                })));

            // Same push, render partial, pop pattern as the other tabs, this time for the clouds
            // partial.
            items.Add()
                .Title("Clouds")
                .Icon("fa fa-cloud")
                .Template(new RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                    PushWriter(__razor_template_writer);
                    WriteLiteral("\r\n");
                    await Html.RenderPartialAsync("~/Views/Partials/_weatherCloudsPartial.cshtml");
                    WriteLiteral("                ");
                    PopWriter();
                })));

            // Tab whose partial holds the wind controls; refreshWeatherTabs fills three wind
            // layers, indexed 0 to 2, when this tab is selected.
            items.Add()
                .Title("Wind")
                .Icon("fa fa-random")
                .Template(new RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                    PushWriter(__razor_template_writer);
                    WriteLiteral("\r\n");
                    await Html.RenderPartialAsync("~/Views/Partials/_weatherWindPartial.cshtml");
                    WriteLiteral("                ");
                    PopWriter();
                })));

            // Its body is filled by the real-weather partial; refreshWeatherTabs only sets the
            // Real_Weather switch for this tab.
            items.Add()
               .Title("Real Weather")
               .Icon("globe")
               .Template(new RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                    PushWriter(__razor_template_writer);
                    WriteLiteral("\r\n");
                    await Html.RenderPartialAsync("~/Views/Partials/_weatherRealPartial.cshtml");
                    WriteLiteral("                ");
                    PopWriter();
                })));
        })
); 
            // Regenerate passes a command path to sendXPCommand. Save opens the form with no name.
            // Delete passes an empty name and true, which switches the form into delete mode.
            WriteLiteral("\r\n    <br />\r\n    <div class=\"text-center\">\r\n        <button type=\"submit\" class=\"btn btn-primary\" onclick=\"sendXPCommand(\'sim/operation/regen_weather\');\">Regenerate weather</button>\r\n\r\n        <button type=\"submit\" class=\"btn btn-outline-success pull-left\" onclick=\"showSaveWeatherForm()\">Save weather preset</button>\r\n        <button type=\"submit\" class=\"btn btn-outline-warning pull-right\" onclick=\"showSaveWeatherForm(\'\', true)\">Delete weather preset</button>\r\n    </div>\r\n    \r\n    <div id=\"saveweather-popup-settings\">\r\n        ");
            // Starts hidden, 400 by 250, with no drag and no closing on outside click, so it
            // closes only through the close button or the form's buttons. Its content is set later
            // in document-ready.
            Write(
   Html.DevExtreme().Popup()
       .ID("saveweather-popup")
       .ElementAttr("class", "popup")
       .Width(400)
       .Height(250)
       .ShowTitle(true)
       .ShowCloseButton(true)
       .Title("Confirmation!")
       .Visible(false)
       .DragEnabled(false)
       .CloseOnOutsideClick(false)
); 
            // The wrapper div is hidden, so the form stays invisible until document-ready moves it
            // into the popup as its content template.
            WriteLiteral("\r\n    </div>\r\n\r\n    <div id=\"saveweather-form-layout\" hidden>\r\n        ");
            // Begins the form element's tag-helper scope. The lambda writes the form's child
            // markup and runs only when the content is asked for. The hidden saveweather_todelete
            // input starts at 0, and the buttons pass 0 (save), 2 (delete) or 1 (cancel) to
            // submitSaveWeatherForm.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "3af061fba651d58c1e7ec1ee01f5dba1731d88c211393", async() => {
                WriteLiteral(@"
            <div class=""row"">
                <div class=""col-sm-12"">
                    <div class=""form-group"">
                        <label id=""saveweather_label"">Save weather preset as:</label>
                        <input type=""text"" class=""form-control"" id=""saveweather_name"" autofocus>
                        <input type=""hidden"" class=""form-control"" id=""saveweather_todelete"" value=""0"">
                    </div>

                    <button id=""saveweather_button_ok"" type=""submit"" class=""btn btn-outline-info"" style=""width:75px;"" onclick=""submitSaveWeatherForm(0);"">OK</button>
                    <button id=""saveweather_button_delete"" type=""submit"" class=""btn btn-outline-info"" style=""width:75px; display:none"" onclick=""submitSaveWeatherForm(2);"">DELETE</button>
                    <button type=""submit"" class=""btn btn-outline-info"" style=""width:75px;"" onclick=""submitSaveWeatherForm(1);"">CANCEL</button>
                </div>
            </div>
        ");
            }
            );
            // Both form helpers must be added to the context before RunAsync, or they never
            // process the element.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // The static id and onsubmit attributes are added as plain HTML attributes, so they
            // reach the output unchanged.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            // Runs every helper attached to the context, in order, against the shared output.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When no helper has replaced the content, the child lambda is run now so the form's
            // inner markup is produced.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished form, with its attributes and content, to the page.
            Write(__tagHelperExecutionContext.Output);
            // Ends the scope started by Begin; skipping it would leave the form's context on the
            // scope stack.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // weather_init starts true, so the cloud handlers send nothing until a refresh runs
            // while the tabs are visible and clears it. showSaveWeatherForm always resets to save
            // mode first, then switches to delete mode only when todelete is truthy.
            // submitSaveWeatherForm hides the popup for every action, then saves for 0 and deletes
            // for 2; 1 only closes.
            WriteLiteral("\r\n    </div>    \r\n</div>\r\n\r\n<script>\r\n    var weather_init = true;\r\n\r\n    var saveweather_popup;\r\n\r\n    function showSaveWeatherForm(name, todelete) {\r\n        saveweather_popup.show();\r\n        $(\"#saveweather_label\").html(\"Save weather preset as:\");\r\n        $(\"#saveweather_button_ok\").show();\r\n        $(\"#saveweather_button_delete\").hide();\r\n\r\n        if (todelete) {\r\n            $(\"#saveweather_button_ok\").hide();\r\n            $(\"#saveweather_button_delete\").show();\r\n            $(\"#saveweather_todelete\").val(todelete);\r\n            $(\"#saveweather_label\").html(\"Delete weather preset named:\");\r\n        }\r\n\r\n        $(\"#saveweather_name\").val(name);\r\n        $(\"#saveweather_name\").focus();\r\n    }\r\n\r\n    function submitSaveWeatherForm(action) {\r\n        console.log(\'submitSaveWeatherForm \' + action);\r\n        saveweather_popup.hide();\r\n\r\n        if (action == 0) {\r\n            WeatherPreset($(\'#saveweather_name\').val());\r\n        }\r\n\r\n        if (action == 2) {\r\n            WeatherPreset($(\'#saveweather_nam");
            // Document-ready binds the popup's content to the form. The slider handlers are
            // delegated from document and convert units: 10 statute miles times 1609.34 gives
            // 16093.4 meters, and a precipitation or storm value of 35 is sent as 0.35.
            WriteLiteral(@"e').val(), true);
        }
    }

    $(document).ready(function () {
        saveweather_popup = $(""#saveweather-popup"").dxPopup(""instance"");
        saveweather_popup.option(""contentTemplate"", $(""#saveweather_form""));

        $(document).on('input', '#weatherVisibilitySlider', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/visibility_reported_m"", $(this).val() * 1609.34);
            $(""#weatherVisibilityValue"").text($(this).val() + "" sm"");
        });

        $(document).on('input', '#weatherPrecipitationSlider', function () {
            var v = $(this).val();

            sendXPSetValue(""sim/weather/rain_percent"", v / 100);

            $(""#weatherPrecipitationValue"").text(v + ""%"");
        });

        $(document).on('input', '#weatherStormSlider', function () {
            var v = $(this).val();

            sendXPSetValue(""sim/weather/thunderstorm_percent"", v / 100);

            $(""#weatherStormValue"").text(v + ""%");
            // Runway friction is delegated like the sliders, so it also attaches to the select
            // rendered later inside its tab template.
            WriteLiteral(@""");
        });


        $(document).on('change', '#runway_friction', function () {
            //console.log(this.value);
            sendXPSetValue(""sim/weather/runway_friction"", this.value);
        });

        //$(document).on('input', '#weatherTurbulenceSlider', function () {
        //    var v = $(this).val();

        //    sendXPSetValue(""sim/weather/wind_turbulence_percent"", v / 100);

        //    $(""#weatherTurbulenceValue"").text(v + ""%"");
        //});

        

        //Wind
        //----------------------------------------------------------------------------------------
        $(document).on('input', '#wind_altitude_msl_m_0', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/wind_altitude_msl_m[0]"", $(this).val() * 0.3048); //ft to meter
        });

        $(document).on('change', '#wind_direction_degt_0', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/wind_direction_deg");
            // Each wind layer gets the same handler set. Altitude goes from feet to meters, so
            // 3000 times 0.3048 gives 914.4. Direction listens to change, the other controls to
            // input.
            WriteLiteral(@"t[0]"", $(this).val());
        });

        $(document).on('input', '#wind_speed_kt_0', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/wind_speed_kt[0]"", $(this).val());
        });

        $(document).on('input', '#turbulence_0', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/turbulence[0]"", $(this).val() / 10);
        });

        $(document).on('input', '#shear_speed_kt_0', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/shear_speed_kt[0]"", $(this).val());
        });

        $(document).on('input', '#shear_direction_degt_0', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/shear_direction_degt[0]"", $(this).val());
        });

        //
        $(document).on('input', '#wind_altitude_msl_m_1', function () {
            //console.log($(this).val());

            sendXPSetValue(""");
            // Layer 1 handlers mirror layer 0, with index 1 in both the element ids and the paths.
            WriteLiteral(@"sim/weather/wind_altitude_msl_m[1]"", $(this).val() * 0.3048); //ft to meter
        });

        $(document).on('change', '#wind_direction_degt_1', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/wind_direction_degt[1]"", $(this).val());
        });

        $(document).on('input', '#wind_speed_kt_1', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/wind_speed_kt[1]"", $(this).val());
        });

        $(document).on('input', '#turbulence_1', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/turbulence[1]"", $(this).val() / 10);
        });

        $(document).on('input', '#shear_speed_kt_1', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/shear_speed_kt[1]"", $(this).val());
        });

        $(document).on('input', '#shear_direction_degt_1', function () {
            //console.log($(this");
            // Turbulence values are divided by 10, so a slider value of 50 is sent as 5;
            // refreshWeatherTabs multiplies by 10 to fill the slider back.
            WriteLiteral(@").val());

            sendXPSetValue(""sim/weather/shear_direction_degt[1]"", $(this).val());
        });

        //
        $(document).on('input', '#wind_altitude_msl_m_2', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/wind_altitude_msl_m[2]"", $(this).val() * 0.3048); //ft to meter
        });

        $(document).on('change', '#wind_direction_degt_2', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/wind_direction_degt[2]"", $(this).val());
        });

        $(document).on('input', '#wind_speed_kt_2', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/wind_speed_kt[2]"", $(this).val());
        });

        $(document).on('input', '#turbulence_2', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/turbulence[2]"", $(this).val() / 10);
        });

        $(document).on('input', '#shear_sp");
            // Layer 2 handlers close the set, and the closing braces here end the document-ready
            // callback.
            WriteLiteral(@"eed_kt_2', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/shear_speed_kt[2]"", $(this).val());
        });

        $(document).on('input', '#shear_direction_degt_2', function () {
            //console.log($(this).val());

            sendXPSetValue(""sim/weather/shear_direction_degt[2]"", $(this).val());
        });

    });

");
            // refreshWeatherTabs does nothing while #weatherTabs is hidden, except recolor the
            // slider bars. Otherwise it sets weather_init, fills the selected tab from stored_data
            // and clears the flag. Visibility goes from meters to miles, so 16093.4 times
            // 0.000621371 rounds to 10.
            WriteLiteral("\r\n    function formatAltitudeLabel(value) {\r\n        return value + \"Ft\";\r\n    }\r\n\r\n    function refreshWeatherTabs() {\r\n        $(\'.dx-slider-bar\').css({ \'background\': \'lightblue\' });\r\n\r\n        if ($(\"#weatherTabs\").is(\":visible\")) {\r\n            weather_init = true;\r\n\r\n            switch ($(\"#weatherTabs\").dxTabPanel(\"instance\").option(\"selectedItem\").title) {\r\n                case \"Weather presets\":\r\n                    $(\"#weatherList\").dxList(\"instance\").reload();\r\n                    break;\r\n\r\n                case \"Atmospheric Conditions\":\r\n                    var visibility_reported_m = Math.round(stored_data[\"sim/weather/visibility_reported_m\"] * 0.000621371);\r\n                    $(\"#weatherVisibilitySlider\").val(visibility_reported_m);\r\n                    $(\"#weatherVisibilityValue\").text(visibility_reported_m + \" sm\");\r\n\r\n\r\n                    var rain_percent = Math.round(stored_data[\"sim/weather/rain_percent\"] * 100);\r\n                    $(\"#weatherPrecipitationSlider\").val(rain_percent);\r\n   ");
            // The storm value is multiplied by 100 and rounded, so 0.35 shows as 35. Runway
            // friction and wetness are copied from stored_data unchanged.
            WriteLiteral(@"                 $(""#weatherPrecipitationValue"").text(rain_percent + ""%"");

                    var thunderstorm_percent = Math.round(stored_data[""sim/weather/thunderstorm_percent""] * 100);
                    $(""#weatherStormSlider"").val(thunderstorm_percent);
                    $(""#weatherStormValue"").text(thunderstorm_percent + ""%"");

                    $(""#runway_friction"").val(stored_data[""sim/weather/runway_friction""]);

                    $(""#Wetness"").dxSwitch(""instance"").option(""value"", stored_data[""sim/weather/runway_is_patchy""]);

                    break;

                case ""Clouds"":
                    //Init layer 1
                    $('#cloud_type_0').val(stored_data[""sim/weather/cloud_type[0]""]);
                    $('#cloud_coverage_0').val(stored_data[""sim/weather/cloud_coverage[0]""]);

                    $(""#cloud_msl_0"").dxRangeSlider(""instance"").option(""start"", Math.round(stored_data[""sim/weather/cloud_base_msl_m[0]""] * 3.28084));
                    $(""#cloud");
            // Setting the range slider's start and end here fires cloud_msl_N_valueChanged.
            // weather_init is still true at this point, so those calls send nothing. Heights go
            // from meters to feet, so 914.4 times 3.28084 rounds to 3000.
            WriteLiteral(@"_msl_0"").dxRangeSlider(""instance"").option(""end"", Math.round(stored_data[""sim/weather/cloud_tops_msl_m[0]""] * 3.28084));

                    $(""#cloud_msl_0"").dxRangeSlider(""instance"")._refresh();

                    $('#cloud_type_0').on('change', function () {
                        //console.log(this.value);
                        sendXPSetValue(""sim/weather/cloud_type[0]"", this.value);
                    });

                    $('#cloud_coverage_0').bind('keyup change click', function (e) {
                        //console.log(this.value);
                        sendXPSetValue(""sim/weather/cloud_coverage[0]"", this.value);
                    });

                    //Init layer 2
                    $('#cloud_type_1').val(stored_data[""sim/weather/cloud_type[1]""]);
                    $('#cloud_coverage_1').val(stored_data[""sim/weather/cloud_coverage[1]""]);

                    $(""#cloud_msl_1"").dxRangeSlider(""instance"").option(""start"", Math.round(stored_data[""sim/weather/cloud_b");
            // Layer 1 is filled the same way, and its type and coverage controls also get direct
            // handlers that send any change.
            WriteLiteral(@"ase_msl_m[1]""] * 3.28084));
                    $(""#cloud_msl_1"").dxRangeSlider(""instance"").option(""end"", Math.round(stored_data[""sim/weather/cloud_tops_msl_m[1]""] * 3.28084));

                    $(""#cloud_msl_1"").dxRangeSlider(""instance"")._refresh();

                    $('#cloud_type_1').on('change', function () {
                        //console.log(this.value);
                        sendXPSetValue(""sim/weather/cloud_type[1]"", this.value);
                    });

                    $('#cloud_coverage_1').bind('keyup change click', function (e) {
                        //console.log(this.value);
                        sendXPSetValue(""sim/weather/cloud_coverage[1]"", this.value);
                    });

                    //Init layer 3
                    $('#cloud_type_2').val(stored_data[""sim/weather/cloud_type[2]""]);
                    $('#cloud_coverage_2').val(stored_data[""sim/weather/cloud_coverage[2]""]);

                    $(""#cloud_msl_2"").dxRangeSlider(""instance"").o");
            // Layer 2 is filled the same way; coverage sends on keyup, change and click, so typing
            // and spinning both reach the simulator.
            WriteLiteral(@"ption(""start"", Math.round(stored_data[""sim/weather/cloud_base_msl_m[2]""] * 3.28084));
                    $(""#cloud_msl_2"").dxRangeSlider(""instance"").option(""end"", Math.round(stored_data[""sim/weather/cloud_tops_msl_m[2]""] * 3.28084));


                    $(""#cloud_msl_2"").dxRangeSlider(""instance"")._refresh();

                    $('#cloud_type_2').on('change', function () {
                        //console.log(this.value);
                        sendXPSetValue(""sim/weather/cloud_type[2]"", this.value);
                    });

                    $('#cloud_coverage_2').bind('keyup change click', function (e) {
                        //console.log(this.value);
                        sendXPSetValue(""sim/weather/cloud_coverage[2]"", this.value);
                    });
                    break;

                case ""Wind"":
                    var vs = Math.round(stored_data[""sim/weather/wind_altitude_msl_m[0]""] * 3.28084);
                    $(""#wind_altitude_msl_m_0"").val(vs);
      ");
            // Each wind layer's values are rounded before they go into the controls, and the
            // labels are rebuilt from the same rounded number, so slider and label agree.
            WriteLiteral(@"              $(""#wind_altitude_label_0"").text(""Altitude "" + vs + "" ft"");

                    $(""#wind_direction_degt_0"").val(Math.round(stored_data[""sim/weather/wind_direction_degt[0]""]));

                    vs = Math.round(stored_data[""sim/weather/wind_speed_kt[0]""]);
                    $(""#wind_speed_kt_0"").val(vs);
                    $(""#wind_speed_label_0"").text(""Speed "" + vs + "" kts"");

                    vs = Math.round(stored_data[""sim/weather/turbulence[0]""] * 10);
                    $(""#turbulence_0"").val(vs);
                    $(""#turbulence_label_0"").text(""Turbulence "" + vs + ""%"");

                    vs = Math.round(stored_data[""sim/weather/shear_speed_kt[0]""]);
                    $(""#shear_speed_kt_0"").val(vs);
                    $(""#shear_speed_label_0"").text(""Gust Increase "" + vs + "" kts"");

                    vs = Math.round(stored_data[""sim/weather/shear_direction_degt[0]""]);
                    $(""#shear_direction_degt_0"").val(vs);
                    $(""#shea");
            // Layer 1 is filled with the same conversions as layer 0: altitude from meters to
            // feet, turbulence times 10.
            WriteLiteral(@"r_direction_label_0"").text(""Total Shear "" + vs + "" deg"");

                    //
                    var vs = Math.round(stored_data[""sim/weather/wind_altitude_msl_m[1]""] * 3.28084);
                    $(""#wind_altitude_msl_m_1"").val(vs);
                    $(""#wind_altitude_label_1"").text(""Altitude "" + vs + "" ft"");

                    $(""#wind_direction_degt_1"").val(Math.round(stored_data[""sim/weather/wind_direction_degt[1]""]));

                    vs = Math.round(stored_data[""sim/weather/wind_speed_kt[1]""]);
                    $(""#wind_speed_kt_1"").val(vs);
                    $(""#wind_speed_label_1"").text(""Speed "" + vs + "" kts"");

                    vs = Math.round(stored_data[""sim/weather/turbulence[1]""] * 10);
                    $(""#turbulence_1"").val(vs);
                    $(""#turbulence_label_1"").text(""Turbulence "" + vs + ""%"");

                    vs = Math.round(stored_data[""sim/weather/shear_speed_kt[1]""]);
                    $(""#shear_speed_kt_1"").val(vs);
            ");
            // Layer 2 is filled last, after the remaining layer 1 shear labels.
            WriteLiteral(@"        $(""#shear_speed_label_1"").text(""Gust Increase "" + vs + "" kts"");

                    vs = Math.round(stored_data[""sim/weather/shear_direction_degt[1]""]);
                    $(""#shear_direction_degt_1"").val(vs);
                    $(""#shear_direction_label_1"").text(""Total Shear "" + vs + "" deg"");

                    //
                    var vs = Math.round(stored_data[""sim/weather/wind_altitude_msl_m[2]""] * 3.28084);
                    $(""#wind_altitude_msl_m_2"").val(vs);
                    $(""#wind_altitude_label_2"").text(""Altitude "" + vs + "" ft"");

                    $(""#wind_direction_degt_2"").val(Math.round(stored_data[""sim/weather/wind_direction_degt[2]""]));

                    vs = Math.round(stored_data[""sim/weather/wind_speed_kt[2]""]);
                    $(""#wind_speed_kt_2"").val(vs);
                    $(""#wind_speed_label_2"").text(""Speed "" + vs + "" kts"");

                    vs = Math.round(stored_data[""sim/weather/turbulence[2]""] * 10);
                    $(""#tu");
            // For Real Weather, the switch takes the stored value as is. The flag is cleared after
            // the switch, so every case above ran with weather_init true.
            WriteLiteral(@"rbulence_2"").val(vs);
                    $(""#turbulence_label_2"").text(""Turbulence "" + vs + ""%"");

                    vs = Math.round(stored_data[""sim/weather/shear_speed_kt[2]""]);
                    $(""#shear_speed_kt_2"").val(vs);
                    $(""#shear_speed_label_2"").text(""Gust Increase "" + vs + "" kts"");

                    vs = Math.round(stored_data[""sim/weather/shear_direction_degt[2]""]);
                    $(""#shear_direction_degt_2"").val(vs);
                    $(""#shear_direction_label_2"").text(""Total Shear "" + vs + "" deg"");

                    break;

                case ""Real Weather"":

                    $(""#Real_Weather"").dxSwitch(""instance"").option(""value"", stored_data[""sim/weather/use_real_weather_bool""]);

                    break;
            }

            weather_init = false;
        }
    }

    function cloud_msl_0_valueChanged(data) {
        //console.log(data, weather_init);

        if (!weather_init) {
            sendXPSetValue(""sim/weat");
            // Both cloud edges are sent from feet to meters only when weather_init is false, tops
            // before base; a range of 1000 to 5000 ft becomes 304.8 and 1524 meters.
            WriteLiteral(@"her/cloud_tops_msl_m[0]"", data.end * 0.3048);
            sendXPSetValue(""sim/weather/cloud_base_msl_m[0]"", data.start * 0.3048);
        }
    }

    function cloud_msl_1_valueChanged(data) {
        //console.log(data);

        if (!weather_init) {
            sendXPSetValue(""sim/weather/cloud_tops_msl_m[1]"", data.end * 0.3048);
            sendXPSetValue(""sim/weather/cloud_base_msl_m[1]"", data.start * 0.3048);
        }
    }

    function cloud_msl_2_valueChanged(data) {
        //console.log(data);

        if (!weather_init) {
            sendXPSetValue(""sim/weather/cloud_tops_msl_m[2]"", data.end * 0.3048);
            sendXPSetValue(""sim/weather/cloud_base_msl_m[2]"", data.start * 0.3048);
        }
    }

    function WeatherPreset(name, todelete) {
        var url = '");
             // Builds the WeatherPreset URL with the placeholder id VARID. The script below
             // replaces the first VARID with the preset name.
             Write(Url.Action("WeatherPreset", "Data", new{ id="VARID" }));

            // Deleting appends deletePreset=true as a query string. After either request answers,
            // the preset list reloads so saved or removed presets show at once.
            WriteLiteral("\';\r\n        url = url.replace(\"VARID\", name);\r\n\r\n        if (todelete) url += \"?deletePreset=true\";\r\n\r\n        $.get(url, function (data) {\r\n            //console.log(\"WeatherPreset \" + data);\r\n\r\n            $(\"#weatherList\").dxList(\"instance\").reload();\r\n        });\r\n    } \r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Each RazorInject property is set by the view activator before ExecuteAsync runs; the
        /// private setters keep page code from replacing them.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Url builds the WeatherPreset link written into the script.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html drives the DevExtreme builders and the partial renders in the tab templates.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
