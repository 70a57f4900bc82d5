/*
 * Renders a music panel as one HTML fragment: an inline script, a grouped station select box, a
 * station URL field, a volume slider and a multi-select file manager. ExecuteAsync writes the
 * literal script and markup in order, with two DevExtreme widget builders in between whose client
 * events name functions defined earlier in the script. The script keeps page-level state: the file
 * manager instance, the current item and the selected items, which the file-open handler, the
 * audio ended handler and the Play next button all read and replace. Every playback change goes
 * through setMusicURL, which points the element with id "music" at a new source, reloads it and
 * plays it.
 */
namespace AspNetCore
{
    #line 2 "/Views/Partials/_musicPartial.cshtml"
    using System;

    #line default
    #line hidden
    #line 12 "/Views/Partials/_musicPartial.cshtml"

    #line default
    #line hidden
    #line 5 "/Views/Partials/_musicPartial.cshtml"

    #line default
    #line hidden
    #line 6 "/Views/Partials/_musicPartial.cshtml"
    using System.Threading.Tasks;

    #line default
    #line hidden
    #line 7 "/Views/Partials/_musicPartial.cshtml"
    using Microsoft.AspNetCore.Mvc;

    #line default
    #line hidden
    #line 8 "/Views/Partials/_musicPartial.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;

    #line default
    #line hidden
    #line 9 "/Views/Partials/_musicPartial.cshtml"
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

    #line default
    #line hidden
    #line 11 "/Views/Partials/_musicPartial.cshtml"
    using DevExtreme.AspNet.Mvc;

    #line default
    #line hidden
    #line 12 "/Views/Partials/_musicPartial.cshtml"
    using DevExtreme.AspNet.Mvc.Builders;

    #line default
    #line hidden
    #line 13 "/Views/Partials/_musicPartial.cshtml"
    using DevExtreme.AspNet.Mvc.Factories;

    #line default
    #line hidden
    #line 1 "/Views/_ViewImports.cshtml"
    using WeldeNex;

    #line default
    #line hidden
    #line 2 "/Views/_ViewImports.cshtml"
    using WeldeNex.Models;

    #line default
    #line hidden
    #line 3 "/Views/_ViewImports.cshtml"
    using DevExtreme.AspNet.Data.ResponseModel;

    #line default
    #line hidden
    /// <summary>
    /// Each attribute records a SHA1 hash of one source view, the partial and the shared imports,
    /// so the hosting layer can tell whether a view file still matches this class.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"e85fe858af67870bb5e9d04862579e379d99ea6b", @"/Views/Partials/_musicPartial.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"150034fa56430be0b2377e8b0596d22ede8bb91a", @"/Views/_ViewImports.cshtml")]
    public class Views_Partials__musicPartial : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Output order equals document order: script first, then the select box column, then the
        /// file manager column. The method has no await, which is why warning 1998 is switched off
        /// around it.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The ready handler looks up #FileManager, which is written later in this same output.
            // This works because ready fires only after the whole fragment has been parsed, so the
            // widget instance exists by then. This literal ends inside a JavaScript block comment
            // that the next literal closes with "';", so the two literals must stay next to each
            // other.
            WriteLiteral("<script>\r\n    var lastTransmission = new Date().getTime();\r\n    //var musicStations = [{name:\"Magic 80s Florida\", url:\"http://144.217.158.59:5113/stream\"},{ name: \"Jazzgroove\", url: \"http://199.180.75.116:80/stream\" }, { name: \"Big Kickin Country\", url: \"http://75.126.5.154:80/1715_128\" }];\r\n\r\n    var musicFileManager; //= $(\"#FileManager\").dxFileManager(\"instance\");\r\n    var musicSelectedItem;\r\n    var musicSelectedItems;\r\n\r\n    $(document).ready(function () {\r\n        musicFileManager = $(\"#FileManager\").dxFileManager(\"instance\");\r\n\r\n        /*$(\"#musicStation\").dxSelectBox({\r\n            dataSource: musicStations\r\n        });*/\r\n\r\n\r\n        /*var url = \'Url.Action(\"Music\", \"Data\")");
            // musicSelectNext only advances when at least two files are selected. It wraps from
            // the last file back to the first and skips entries whose relativeName is "" or "..".
            // musicSelectMusic replaces every "/" with "|", so "rock/live/a.mp3" is requested as
            // "rock|live|a.mp3". An empty server reply leaves the player paused,
            // because OnSelectedFileOpened already stopped it and rewound it to 0. A non-empty
            // reply plays from "\music\" plus that reply. The slider's 0–100 is divided by 100, so
            // 75 sends 0.75 to the master, interior and exterior ratios alike.
            WriteLiteral(@"';

        $.get(url, function (data) {
            console.log(""data"", data);

            $(""#musicStation"").dxSelectBox({
                dataSource: data
            });
        });*/

        $('#music').on('ended', function (e) {
            onAudioEnded();
        });

        //setInterval(function () {
        //    if (document.getElementById(""muteMusic"").checked && document.getElementById('music').muted) {
        //        var t = new Date().getTime();

        //        if ((t - lastTransmission) > 5000 && stored_data[""sim/atc/com1_active""] == 0 && stored_data[""sim/atc/com2_active""] == 0) {
        //            document.getElementById('music').muted = false;
        //        }
        //    }
        //}, 5000);

        $(""#musicURL"").change(function () {
            setMusicURL($(""#musicURL"").val());

            $(""#nowplaying"").text(""Now playing "" + $(""#musicURL"").val());
        });

        $(document).on('input', '.interiorVolume', function () {
            //console.log($(this).val());

            var _value = $(this).val() / 100;

            sendXPSetValue(""sim/operation/sound/master_volume_ratio"", _value);
            sendXPSetValue(""sim/operation/sound/interior_volume_ratio"", _value);
            sendXPSetValue(""sim/operation/sound/exterior_volume_ratio"", _value);
        });
    });

    function selectBox_valueChanged(data) {
        console.log(""selectBox_valueChanged"", data);
        $(""#nowplaying"").text(""Now playing "" + data.value.Name);
        setMusicURL(data.value.url);
    }

    function setMusicURL(url) {
        document.getElementById('music').src = url;
        document.getElementById('music').load();
        document.getElementById('music').play();
    }    

    function OnSelectedFileOpened(e, s) {        
        document.getElementById('music').pause();
        document.getElementById('music').currentTime = 0;

        //musicSelectedItem = e.fileItem;
        musicSelectedItem = e.file; //latest changes
        musicSelectedItems = musicFileManager.getSelectedItems();

        console.log(musicSelectedItem.relativeName);

        $(""#nowplaying"").text(""Now playing "" + musicSelectedItem.relativeName);

        musicSelectMusic(musicSelectedItem.relativeName);
    }

    function musicSelectMusic(musicFile) {
        var url = ""\\Music\\SelectMusic\\"" + musicFile.replace(/\//g, ""|"");

        $.get(url, function (data) {
            console.log(""OnSelectedFileOpened "" + data);

            if (data) {
                setMusicURL(""\\music\\"" + data);
            }
        });
    }

    function onAudioEnded() {
        console.log(""onAudioEnded "" + document.getElementById('music').src);

        $(""#nowplaying"").text("""");

        musicSelectNext();
    }

    function musicSelectNext() {
        var idx = -1;
        var newItem;

        if (musicSelectedItems && musicSelectedItems.length > 1) {

            if (musicSelectedItem) {
                idx = musicSelectedItems.findIndex(x => x.relativeName === musicSelectedItem.relativeName);
            }
            else {
                idx = -1;
            }

            console.log(""musicSelectNext "" + idx);

            do {
                idx++;
                if (idx >= musicSelectedItems.length) idx = 0;
                newItem = musicSelectedItems[idx]
            }
            while (newItem.relativeName == """" || newItem.relativeName == "".."");

            musicSelectedItem = newItem;

            console.log(""musicSelectNext "", idx, musicSelectedItem.relativeName);

            $(""#nowplaying"").text(""Now playing "" + musicSelectedItem.relativeName);

            musicSelectMusic(musicSelectedItem.relativeName);
        }
    }

    function onOptionClick(args) {
        console.log(""onOptionClick "", args);

        musicSelectedItems = musicFileManager.getSelectedItems();

        if (musicSelectedItems && musicSelectedItems.length > 0) {

            musicSelectNext();
        }
        else {
            swal.fire(""Select music files first!"")
        }
    }
</script>


<div class=""text-white"" style=""padding: 0px 20px 0 20px;"">
    <br />
    <div class=""row"">
        <div class=""col"" style=""min-width: 30vw;"">
            <div class=""row"">
                <div class=""col"">
                    <label for=""musicStation"">Select music station:</label>
                    ");
#line 156 "/Views/Partials/_musicPartial.cshtml"
               // Stations load from the Data controller's Music action through DevExtreme's MVC
               // data source, keyed on "index" and grouped by "Category". The false passed to
               // Group means not descending. Grouped(true) is needed so the list shows the group
               // headers. No ValueExpr is set, so the value passed to selectBox_valueChanged is
               // the whole item. That handler reads data.value.Name and data.value.url, so each
               // item must carry both fields.
               Write(Html.DevExtreme().SelectBox()
                        .ID("musicStation")
                        .DataSource(d => d.Mvc()
                            .Controller("Data")
                            .LoadAction("Music")
                            .Key("index")
                        )
                        .DataSourceOptions(o => o.Group("Category", false))
                        .Grouped(true)
                        .DisplayExpr("Name")
                        .SearchExpr("Name")
                        .SearchEnabled(true)
                        .OnValueChanged("selectBox_valueChanged")
                    );

#line default
#line hidden
            // The text input's change handler sends its raw text to setMusicURL and writes "Now
            // playing" plus that text into the nowplaying label. The range slider carries the
            // interiorVolume class that the delegated input handler listens on. Because that
            // handler is bound on document, it works even though the slider is written after the
            // script. It starts at 100, which maps to a ratio of 1.
            WriteLiteral(@"                    
                </div>
                <div class=""col"">
                    <div class=""form-group"">
                        <label for=""musicURL"">or enter station URL:</label>
                        <input type=""text"" class=""form-control"" id=""musicURL"">
                    </div>
                </div>
            </div>
            <hr />
            <label id=""nowplaying"" for=""music""></label>

            <div id=""audio_music_container"">
            </div>

            <br />
            <div class=""form-group"">
                <label for=""musicURL"">X-Plane volume:</label>
                <input type=""range"" class=""nice-range interiorVolume"" min=""0"" max=""100"" value=""100"" step=""1"" style=""width:100%;"" id=""interiorVolume1"">
                <small>Volume may not work in all planes</small>
            </div>
        </div>
        <div class=""col"">
            <label for=""musicStation"">Select music files:</label>

            ");
#line 193 "/Views/Partials/_musicPartial.cshtml"
       // The file manager browses a remote file system served at \Music\MusicContent. Multiple
       // selection is what lets getSelectedItems return the list that musicSelectNext cycles
       // through. The empty permissions lambda grants nothing beyond the widget's defaults. Only
       // .mp3 and .wav files are listed. Opening a file calls OnSelectedFileOpened, which reads
       // the opened item from e.file.
       Write(Html.DevExtreme().FileManager()
                .ID("FileManager")
                .FileSystemProvider(provider => provider.Remote()
                    .Url(@"\Music\MusicContent")
                )
                .SelectionMode(FileManagerSelectionMode.Multiple)
                .Permissions(permissions => {})
                .AllowedFileExtensions(new string[] {".mp3", ".wav"})
                .OnSelectedFileOpened("OnSelectedFileOpened")
                .Toolbar(toolbar => {
                    // The toolbar gets one custom item placed at the After position.
                    toolbar.Items(items => {
                        // Play next calls onOptionClick, which first refreshes musicSelectedItems
                        // from the file manager. With nothing selected it shows a swal alert
                        // instead of playing. With exactly one file selected the check passes, but
                        // musicSelectNext changes nothing.
                        items.Add()
                            .Widget(widget => widget.Button()
                                .Text("Play next")
                                .Icon("music")
                                .OnClick("onOptionClick")
                            )
                            .Location(ToolbarItemLocation.After);
                    });
                })
            );

#line default
#line hidden
            // Closes the file manager column, the outer row and the padded container opened in the
            // previous literal.
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The RazorInject properties are filled when the page is activated, before ExecuteAsync
        /// runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Url is available to the page as an IUrlHelper, but the route strings in this fragment
        /// are written out by hand.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is the helper whose DevExtreme() extension builds both the select box and the file
        /// manager above.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
