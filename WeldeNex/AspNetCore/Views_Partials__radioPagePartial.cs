/*
 * Renders the radio panel partial. A single literal write emits the HTML for the COM, NAV, ADF and
 * DME frequency cards, a transponder row, an on-screen keyboard host and the client script that
 * drives them. In the browser, a jsRender template is filled once per radio when the document is
 * ready. Spinner changes are scaled to whole-number dataref values and sent with sendXPSetValue,
 * while the buttons send simulator commands through sendXPCommand. refreshAllRadios works the
 * other way: it reads stored_data, scales each value back down for display and sets up keyboard
 * editing again through radioEditEnable. The C# class keeps no state of its own beyond the helper
 * properties that the view engine injects.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;

namespace AspNetCore
{
    #line 1 "/Views/Partials/_radioPagePartial.cshtml"
    
    
    #line default
    #line hidden
    /// <summary>
    /// SHA1 checksums pair this class with the partial's own .cshtml source and with the shared
    /// _ViewImports file whose directives apply to it. The hex values only identify file content
    /// and carry no other meaning here.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"fead7190b133c75d499a46cf88ab5fe8954b86de", @"/Views/Partials/_radioPagePartial.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__radioPagePartial : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Runs when the view engine renders the partial. It never awaits, so it finishes
        /// synchronously after one WriteLiteral call, and that is why warning 1998 is disabled
        /// around it. The RazorPage&lt;dynamic&gt; base class supplies WriteLiteral and the output
        /// writer, and this method never reads the dynamic model.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Everything the partial outputs is this one verbatim string, so every quote inside it
            // is doubled. Each radio card is radioTemplate rendered with DataPre decimals and a
            // DataFac scale. A COM spinner at 121.5 becomes 121.500 × 1000 = 121500, which is sent
            // to its dataref, and refreshAllRadios divides 121500 by 1000 to show 121.500 again.
            // NAV and DME use 2 and 100, and ADF uses 1 and 1. The standby input takes the same Id
            // with S appended. showRadio_mode hides every .radio element, then shows only the
            // group for knob value 0 COM, 1 NAV, 2 ADF or 3 DME.
            WriteLiteral(@"
<div id=""radio-panel"" style=""padding: 0px 20px 0 20px;"">
    <div class="""" style=""color:white"">
        <br />
        <div class=""row"">
            <div class=""col radio radio-com"">
                <div id=""radioCOM1placeholder""></div>
            </div>
            <div class=""col radio radio-com"">
                <div id=""radioCOM2placeholder""></div>
            </div>
        </div>
        <br class=""radio radio-com"" />
        <div class=""row"">
            <div class=""col radio radio-nav"">
                <div id=""radioNAV1placeholder""></div>
            </div>
            <div class=""col radio radio-nav"">
                <div id=""radioNAV2placeholder""></div>
            </div>
        </div>
        <br class=""radio radio-nav""/>
        <div class=""row"">
            <div class=""col radio radio-adf"">
                <div id=""radioADF1placeholder""></div>
            </div>
            <div class=""col radio radio-adf"">
                <div id=""radioADF2placeholder""></div>
            </div>
        </div>
        <br class=""radio radio-adf""/>
        <div class=""row"">
            <div class=""col"">
                <div class=""card bg-dark text-center noselect"" style=""min-width: 35vw;"">
                    <div class=""card-body customize"" style=""padding: .5rem;"">                        
                        <div class=""row"">
                            <div class=""col text-center radio-sel"" style=""max-width:90px; display:none;"">
                                <input id=""radio_mode"" class=""preset1"" type=""range"" data-width=""75"" data-height=""75"" data-angleOffset=""270"" data-angleRange=""180"" data-labels=""COM,NAV,ADF"" />
                            </div>
                            <div class=""col text-center"" style=""max-width:70px;"">
                                <label class=""col-form-label float-right"">ATC</label>
                            </div>
                            <div class=""col"" > 
                                <div class=""text-center"">
                                    <div class=""input-group"">
                                        <button class=""btn btn-sm btn-secondary rounded"" onclick=""sendXPCommand('sim/transponder/transponder_thousands_up');""><i class=""fa fa-refresh""></i></button>
                                        <button class=""btn btn-sm btn-secondary rounded"" onclick=""sendXPCommand('sim/transponder/transponder_hundreds_up');""><i class=""fa fa-refresh""></i></button>
                                        <input id=""transponder_code"" type=""text"" class=""form-control radio_text text-center noselect"" value=""0000"" min=""0"" max=""7777"" readonly>
                                        <button class=""btn btn-sm btn-secondary rounded"" onclick=""sendXPCommand('sim/transponder/transponder_tens_up');""><i class=""fa fa-refresh""></i></button>
                                        <button class=""btn btn-sm btn-secondary rounded"" onclick=""sendXPCommand('sim/transponder/transponder_ones_up');""><i class=""fa fa-refresh""></i></button>
                                    </div>
                                </div>
                            </div>
                            <div class=""col"" style=""max-width:90px; zoom: 50%; top:50px;"">
                                <a id=""transponder_id"" class=""panel-button plane switches"" >IDENT</a>
                            </div>
                            <div class=""col text-center"" style=""max-width:120px;"">
                                <input id=""transponder_mode"" class=""preset1"" type=""range"" data-width=""75"" data-height=""75"" data-angleOffset=""270"" data-angleRange=""180"" data-labels=""OFF,STDBY,ON,ALT"" />
                            </div>
                        </div>
                    </div>
                </div>
            </div>

            <div class=""col radio radio-dme"">
                <div id=""radioDMEplaceholder""></div>
            </div>
        </div>
    </div>
</div>

<div id=""radio_wrap"" class=""wrap"">
    <input type=""text"" class=""form-control"" id=""radio-keyboard"" readonly>
</div>

<script id=""radioTemplate"" type=""text/x-jsrender"">
    <div class=""card bg-dark text-center"">
        <div class=""card-body"">
            <label class=""col-form-label float-left"">{{>Name}}</label>
            <div class=""btn-group"">
                <div class=""input-group spinner"" data-trigger=""spinner"" style=""width:15vw;"">
                    <div class=""input-group-addon"">
                        <button type=""button"" class=""spin-up rounded-left {{>RadioStepL}}"" data-spin=""up"" style=""width:24px;height:24px;""><i class=""fa fa-caret-up""></i></button>
                        <button type=""button"" class=""spin-down rounded-left {{>RadioStepL}}"" data-spin=""down"" style=""width:24px;height:24px;""><i class=""fa fa-caret-down""></i></button>
                    </div>
                    <input id=""{{>Id}}"" type=""text"" class=""form-control radio_text text-center noselect"" value=""000.000"" data-rule=""{{>RadioType}}"" data-ref=""{{>DataRef}}"" data-pre=""{{>DataPre}}"" data-fac=""{{>DataFac}}"" readonly>
                    <div class=""input-group-addon"">
                        <button type=""button"" class=""spin-up rounded-right {{>RadioStepR}}"" data-spin=""up"" style=""width:24px;height:24px;""><span class=""fa fa-caret-up""></span></button>
                        <button type=""button"" class=""spin-down rounded-right {{>RadioStepR}}"" data-spin=""down""style=""width:24px;height:24px;""><span class=""fa fa-caret-down""></span></button>
                    </div>
                </div>
                <div class=""text-center"" style=""width:75px;"">
                    <button class=""btn btn-secondary rounded"" onclick=""sendXPCommand('{{>FlipCommand}}');""><i class=""fa fa-arrows-h""></i></button>
                </div>
                <div class=""input-group spinner"" data-trigger=""spinner"" style=""        width: 15vw;
"">
                    <div class=""input-group-addon"">
                        <button type=""button"" class=""spin-up rounded-left {{>RadioStepL}}"" data-spin=""up"" style=""width:24px;height:24px;""><i class=""fa fa-caret-up""></i></button>
                        <button type=""button"" class=""spin-down rounded-left {{>RadioStepL}}"" data-spin=""down"" style=""width:24px;height:24px;""><i class=""fa fa-caret-down""></i></button>
                    </div>
                    <input id=""{{>Id}}S"" type=""text"" class=""form-control radio_text text-center noselect"" value=""000.000"" data-rule=""{{>RadioType}}"" data-ref=""{{>DataRefS}}"" data-pre=""{{>DataPre}}"" data-fac=""{{>DataFac}}"" readonly>
                    <div class=""input-group-addon"">
                        <button type=""button"" class=""spin-up rounded-right {{>RadioStepR}}"" data-spin=""up"" style=""width:24px;height:24px;""><span class=""fa fa-caret-up""></span></button>
                        <button type=""button"" class=""spin-down rounded-right {{>RadioStepR}}"" data-spin=""down"" style=""width:24px;height:24px;""><span class=""fa fa-caret-down""></span></button>
                    </div>
                </div>
            </div>
            <label class=""col-form-label float-right"">STBY</label>
        </div>
    </div>
</script>

<script>
    //Transponder
    var trans_mode;
  
    trans_mode = new Knob(document.getElementById('transponder_mode'), new Ui.P1());
    trans_mode.update(0);

    document.getElementById('transponder_mode').addEventListener('change', function () {
        //console.log(this.value);
        sendXPSetValue('sim/cockpit/radios/transponder_mode', this.value);
    })  

    $('#transponder_id').on('click', function () {
        //var _this = this;       
        
        var isOn = $(this).hasClass('enabled'); 
        console.log(""transponder_id"", isOn, isOn ? 0 : 1);

        //sendXPSetValue(""sim/cockpit/radios/transponder_id"", isOn ? 0 : 1);        

        sendXPCommand(""sim/transponder/transponder_ident"");
    });
   
    function setTransponder_mode(value) {
        if (trans_mode) {
            //var cv = parseInt(trans_mode.value);
            //var nv = value - cv;

            //trans_mode.changed(nv);

            trans_mode.update(value);
        }
    }

    //Radio mode for mini-panel
    var radio_mode;
    radio_mode = new Knob(document.getElementById('radio_mode'), new Ui.P1({}));
    radio_mode.update(1);

    document.getElementById('radio_mode').addEventListener('change', function () {
        showRadio_mode();
    })   

    //Not used yet... prepared for tabled finger touch.
    function nextRadio_mode() {
        radio_mode.update(radio_mode.value + 1);
    };

    function showRadio_mode() {
        $("".radio"").hide();
        $("".radio-sel"").show();

        switch (parseInt(radio_mode.value)) {
            case 0:
                $("".radio-com"").show();
                break;
            case 1:
                $("".radio-nav"").show();
                break;
            case 2:
                $("".radio-adf"").show();
                break;
            case 3:
                $("".radio-dme"").show();
                break;
        }
    }

    $(document).ready(function () {          
        $(""#radioCOM1placeholder"").html($(""#radioTemplate"").render({
            Id: ""radioCOM1"", Name: ""COM1"", Value: ""000.000"",
            FlipCommand: ""sim/radios/com1_standy_flip"",
            DataRef: ""sim/cockpit2/radios/actuators/com1_frequency_hz_833"",
            DataRefS: ""sim/cockpit2/radios/actuators/com1_standby_frequency_hz_833"",
            DataPre: 3, DataFac: 1000, RadioType: ""radio_com"", RadioStepL: ""spn_step_normal"", RadioStepR: ""spn_step_005""
        }));

        $(""#radioCOM2placeholder"").html($(""#radioTemplate"").render({
            Id: ""radioCOM2"", Name: ""COM2"", Value: ""000.000"",
            FlipCommand: ""sim/radios/com2_standy_flip"",
            DataRef: ""sim/cockpit2/radios/actuators/com2_frequency_hz_833"",
            DataRefS: ""sim/cockpit2/radios/actuators/com2_standby_frequency_hz_833"",
            DataPre: 3, DataFac: 1000, RadioType: ""radio_com"", RadioStepL: ""spn_step_normal"", RadioStepR: ""spn_step_005""
        }));

        $(""#radioNAV1placeholder"").html($(""#radioTemplate"").render({
            Id: ""radioNAV1"", Name: ""NAV1"", Value: ""000.000"",
            FlipCommand: ""sim/radios/nav1_standy_flip"",
            DataRef: ""sim/cockpit/radios/nav1_freq_hz"",
            DataRefS: ""sim/cockpit/radios/nav1_stdby_freq_hz"",
            DataPre: 2, DataFac: 100, RadioType: ""radio_nav"", RadioStepL: ""spn_step_normal"", RadioStepR: ""spn_step_05""
        }));

        $(""#radioNAV2placeholder"").html($(""#radioTemplate"").render({
            Id: ""radioNAV2"", Name: ""NAV2"", Value: ""000.000"",
            FlipCommand: ""sim/radios/nav2_standy_flip"",
            DataRef: ""sim/cockpit/radios/nav2_freq_hz"",
            DataRefS: ""sim/cockpit/radios/nav2_stdby_freq_hz"",
            DataPre: 2, DataFac: 100, RadioType: ""radio_nav"", RadioStepL: ""spn_step_normal"", RadioStepR: ""spn_step_05""
        }));

        $(""#radioADF1placeholder"").html($(""#radioTemplate"").render({
            Id: ""radioADF1"", Name: ""ADF1"", Value: ""000.000"",
            FlipCommand: ""sim/radios/adf1_standy_flip"",
            DataRef: ""sim/cockpit/radios/adf1_freq_hz"",
            DataRefS: ""sim/cockpit/radios/adf1_stdby_freq_hz"",
            DataPre: 1, DataFac: 1, RadioType: ""radio_adf"", RadioStepL: ""spn_step_100"", RadioStepR: ""spn_step_normal""
        }));

        $(""#radioADF2placeholder"").html($(""#radioTemplate"").render({
            Id: ""radioADF2"", Name: ""ADF2"", Value: ""000.000"",
            FlipCommand: ""sim/radios/adf2_standy_flip"",
            DataRef: ""sim/cockpit/radios/adf2_freq_hz"",
            DataRefS: ""sim/cockpit/radios/adf2_stdby_freq_hz"",
            DataPre: 1, DataFac: 1, RadioType: ""radio_adf"", RadioStepL: ""spn_step_100"", RadioStepR: ""spn_step_normal""
        }));

        $(""#radioDMEplaceholder"").html($(""#radioTemplate"").render({
            Id: ""radioDME"", Name: ""DME"", Value: ""000.000"",
            FlipCommand: ""sim/radios/dme_standby_flip"",
            DataRef: ""sim/cockpit/radios/dme_freq_hz"",
            DataRefS: ""sim/cockpit/radios/dme_stdby_freq_hz"",
            DataPre: 2, DataFac: 100, RadioType: ""radio_nav"", RadioStepL: ""spn_step_normal"", RadioStepR: ""spn_step_05""
        }));

        $('.spinner').spinner('changed', function (e, newVal, oldVal) {
            var id = $(this).attr('id');
            var ref = $(this).attr('data-ref');
            var pre = $(this).attr('data-pre');
            var fac = $(this).attr('data-fac');

            var refv = (newVal.toFixed(pre) * fac);

            console.log(id, newVal, oldVal, ref, refv);

            sendXPSetValue(ref, refv);
        });


        $("".spn_step_normal"").click(function (e) {
            //console.log(""spn_step_normal"");
            btn = $(this);
            input = btn.closest('.spinner'); //.find('input');
            $(input).spinner(""step"", 1);
        });

        $("".spn_step_005"").click(function (e) {
            //console.log(""spn_step_005"");
            btn = $(this);
            input = btn.closest('.spinner'); //.find('input');
            $($(input)).spinner(""step"", 0.005)
        });

        $("".spn_step_05"").click(function (e) {
            //console.log(""spn_step_05"");
            btn = $(this);
            input = btn.closest('.spinner'); //.find('input');
            $($(input)).spinner(""step"", 0.05)
        });

        $("".spn_step_01"").click(function (e) {
            //console.log(""spn_step_05"");
            btn = $(this);
            input = btn.closest('.spinner'); //.find('input');
            $($(input)).spinner(""step"", 0.01)
        });

        $("".spn_step_100"").click(function (e) {
            //console.log(""spn_step_05"");
            btn = $(this);
            input = btn.closest('.spinner'); //.find('input');
            $($(input)).spinner(""step"", 100)
        });

        $('#radio-keyboard').keyboard({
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
                //sendXPSetValue(ap_bug_function.dataref, $('#ap-keyboard').val());

                console.log(radio_selected_dataref, $('#radio-keyboard').val());

                sendXPSetValue(radio_selected_dataref, $('#radio-keyboard').val());

                radioReseBugDisplay();
            },
            canceled: function (e, keyboard, el) {
                radioReseBugDisplay();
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
    });

    function refreshAllRadios() {
        $(""#radioCOM1"").val((stored_data[""sim/cockpit2/radios/actuators/com1_frequency_hz_833""] / 1000).toFixed(3).pad(7));
        $(""#radioCOM1S"").val((stored_data[""sim/cockpit2/radios/actuators/com1_standby_frequency_hz_833""] / 1000).toFixed(3).pad(7));
        $(""#radioCOM2"").val((stored_data[""sim/cockpit2/radios/actuators/com2_frequency_hz_833""] / 1000).toFixed(3).pad(7));
        $(""#radioCOM2S"").val((stored_data[""sim/cockpit2/radios/actuators/com2_standby_frequency_hz_833""] / 1000).toFixed(3).pad(7));

        $(""#radioNAV1"").val((stored_data[""sim/cockpit/radios/nav1_freq_hz""] / 100).toFixed(2).pad(6));
        $(""#radioNAV1S"").val((stored_data[""sim/cockpit/radios/nav1_stdby_freq_hz""] / 100).toFixed(2).pad(6));
        $(""#radioNAV2"").val((stored_data[""sim/cockpit/radios/nav2_freq_hz""] / 100).toFixed(2).pad(6));
        $(""#radioNAV2S"").val((stored_data[""sim/cockpit/radios/nav2_stdby_freq_hz""] / 100).toFixed(2).pad(6));

        $(""#radioADF1"").val((stored_data[""sim/cockpit/radios/adf1_freq_hz""]).toFixed(1).pad(6));
        $(""#radioADF1S"").val((stored_data[""sim/cockpit/radios/adf1_stdby_freq_hz""]).toFixed(1).pad(6));
        $(""#radioADF2"").val((stored_data[""sim/cockpit/radios/adf2_freq_hz""]).toFixed(1).pad(6));
        $(""#radioADF2S"").val((stored_data[""sim/cockpit/radios/adf2_stdby_freq_hz""]).toFixed(1).pad(6));

        $(""#radioDME"").val((stored_data[""sim/cockpit/radios/dme_freq_hz""] / 100).toFixed(2).pad(6));
        $(""#radioDMES"").val((stored_data[""sim/cockpit/radios/dme_stdby_freq_hz""] / 100).toFixed(2).pad(6));

        $(""#transponder_code"").val(stored_data[""sim/cockpit/radios/transponder_code""]);
       
        setTransponder_mode(stored_data[""sim/cockpit/radios/transponder_mode""]);

        if (stored_data[""sim/cockpit/radios/transponder_id""] > 0) {
            $(""#transponder_id"").addClass('enabled');
        }
        else {
            $(""#transponder_id"").removeClass('enabled');
        }        

        //COM1
        radioEditEnable('#radioCOM1', ""sim/cockpit2/radios/actuators/com1_frequency_hz_833"", 'com1_info', 'Enter COM1 frequency', 6);
        radioEditEnable('#radioCOM1S', ""sim/cockpit2/radios/actuators/com1_standby_frequency_hz_833"", 'com1s_info', 'Enter COM1 STBY frequency', 6);

        //COM2
        radioEditEnable('#radioCOM2', ""sim/cockpit2/radios/actuators/com2_frequency_hz_833"", 'com2_info', 'Enter COM2 frequency', 6);
        radioEditEnable('#radioCOM2S', ""sim/cockpit2/radios/actuators/com2_standby_frequency_hz_833"", 'com2s_info', 'Enter COM2 STBY frequency', 6);

        //NAV1
        radioEditEnable('#radioNAV1', ""sim/cockpit/radios/nav1_freq_hz"", 'nav1_info', 'Enter NAV1 frequency', 5);
        radioEditEnable('#radioNAV1S', ""sim/cockpit/radios/nav1_stdby_freq_hz"", 'nav1s_info', 'Enter NAV1 STBY frequency', 5);

        //NAV2
        radioEditEnable('#radioNAV2', ""sim/cockpit/radios/nav2_freq_hz"", 'nav2_info', 'Enter NAV2 frequency', 5);
        radioEditEnable('#radioNAV2S', ""sim/cockpit/radios/nav2_stdby_freq_hz"", 'nav2s_info', 'Enter NAV2 STBY frequency', 5);

        //ADF1
        radioEditEnable('#radioADF1', ""sim/cockpit/radios/adf1_freq_hz"", 'nav2_info', 'Enter ADF1 frequency', 3);
        radioEditEnable('#radioADF1S', ""sim/cockpit/radios/adf1_stdby_freq_hz"", 'nav2s_info', 'Enter ADF1 STBY frequency', 3);

        //ADF2
        radioEditEnable('#radioADF2', ""sim/cockpit/radios/adf2_freq_hz"", 'nav2_info', 'Enter ADF2 frequency', 3);
        radioEditEnable('#radioADF2S', ""sim/cockpit/radios/adf2_stdby_freq_hz"", 'nav2s_info', 'Enter ADF2 STBY frequency', 3);

        //DME
        radioEditEnable('#radioDME', ""sim/cockpit/radios/dme_freq_hz"", 'nav2_info', 'Enter DME frequency', 5);
        radioEditEnable('#radioDMES', ""sim/cockpit/radios/dme_stdby_freq_hz"", 'nav2s_info', 'Enter DME STBY frequency', 5);

        //ATC
        radioEditEnable('#transponder_code', ""sim/cockpit/radios/transponder_code"", 'xpdr_info', 'Enter ATC/XPRF code', 4);
    }

</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected by the view engine through the private setter when the page is activated, so it
        /// stays null until then. It turns lambda model expressions into ModelExpression objects,
        /// which tag helpers consume.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Injected on activation like the other RazorInject properties. It builds URLs from
        /// routes, actions or content paths for use in markup.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        /// <summary>
        /// Injected on activation. It invokes view components by name or type and returns their
        /// rendered content for inclusion in the page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// Injected on activation. It serializes values to JSON so they can be written into inline
        /// script blocks.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Injected on activation and typed against dynamic to match the RazorPage&lt;dynamic&gt;
        /// base class, so expressions passed to its helpers are not checked against a model type at
        /// compile time.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
