// Shared page script: the websocket to the server (SocketHandler on /ws), the latest value of
// every dataref it pushes (stored_data), and one sender for each message type EchoLoop reads.
var stored_data = {};
var isPFD = /^\/pfd/i.test(location.pathname);
var isMFD = /^\/mfd/i.test(location.pathname);
var datarefListeners = [];
var socket = null;

// f(element) runs for every element the server pushes, after stored_data is updated.
function onDataref(f) {
    datarefListeners.push(f);
}

function openSocket() {
    socket = new WebSocket((location.protocol === "https:" ? "wss://" : "ws://") + location.host + "/ws");
    socket.onmessage = function (e) {
        var element = JSON.parse(e.data);
        // strings (and the server's own aviator/... values) travel in Data, numbers in Value
        stored_data[element.DataRef] = element.Data !== null && element.Data !== undefined ? element.Data : element.Value;
        datarefListeners.forEach(function (f) { f(element); });
    };
    socket.onclose = function () { setTimeout(openSocket, 2000); };
}

function sendSocket(message) {
    if (socket && socket.readyState === WebSocket.OPEN) {
        socket.send(JSON.stringify(message));
    }
}

function sendXPCommand(cmd) { sendSocket({ type: "xpcommand", text: cmd }); }
function sendXPCommandArray(list) { (list || []).forEach(sendXPCommand); }
function sendXPSetValue(dataref, value) { sendSocket({ type: "xpsetvalue", dataref: dataref, value: value }); }
function sendXP_PLANEVIEW(name) { sendSocket({ type: "PLANEVIEW", view_name: name }); }
function sendXP_PRELAPT(icao) { sendSocket({ type: "PRELAPT", airport: icao }); }
function sendXP_PREL(posId) { sendSocket({ type: "PREL", pos_id: posId }); }
function sendXP_PRELXY(lat, lon, heading, altitudeFt, speedKts) {
    sendSocket({ type: "PRELXY", pos_lat: lat, pos_lon: lon, pos_heading: heading, pos_altitude: altitudeFt, pos_speed: speedKts });
}
function sendXP_ACFN(acfId) { sendSocket({ type: "ACFN", acf_id: acfId }); }
function sendXP_FPOS(position) { sendSocket($.extend({ type: "FPOS" }, position)); }
function sendXP_SLIV() { sendSocket({ type: "SLIV" }); }
function sendXP_SCRS() { sendSocket({ type: "SCRS" }); }
function sendXPStart() { sendSocket({ type: "XPSTART" }); }
function sendXP_PADSetOn(device, controller) { sendSocket({ type: "SETPADON", device: device, controller: controller }); }
function sendXP_PADSetOff(device, controller) { sendSocket({ type: "SETPADOFF", device: device, controller: controller }); }

// The entry of the aircraft's configuration (config, controls and autopilot .data files) with that
// name; the autopilot buttons' entries are keyed by id, the id of their button.
function getActiveConfItem(name) {
    return (window.activeConfiguration || []).find(function (i) { return i.name == name; });
}

$(openSocket);

// ---- page functions the panels call ----

// after a panel (named by its Get*Partial action) is put in the page: its switches and radios show
// the present values, and the music panel gets the page's player
function panelLoaded(action) {
    if (action === "Switches" && typeof refreshAllSwitches === "function") setTimeout(refreshAllSwitches, 500);
    if (action === "Radio" && typeof refreshAllRadios === "function") setTimeout(refreshAllRadios, 500);
    if (action === "Music") $("#audio_music_elements").detach().appendTo("#audio_music_container");
}

String.prototype.pad = function (size) {
    var s = String(this);
    while (s.length < size) s = "0" + s;
    return s;
};

// seconds of the day as HH:MM
function formatTimeSlider(sec) {
    sec = Math.floor(Number(sec) || 0) % 86400;
    return String(Math.floor(sec / 3600)).pad(2) + ":" + String(Math.floor(sec / 60) % 60).pad(2);
}

// day of the year (0 = 1 January) <-> date, for the date box of the view panel
function setXPDay() {
    var box = $("#xp_day").data("dxDateBox");
    var days = stored_data["sim/time/local_date_days"];
    if (box && days !== undefined) box.option("value", new Date(new Date().getFullYear(), 0, 1 + Number(days)));
}

function dateBox_valueChanged(e) {
    if (!e.event) return;   // set by setXPDay, not by the user
    var start = new Date(e.value.getFullYear(), 0, 1);
    sendXPSetValue("sim/time/local_date_days", Math.round((e.value - start) / 86400000));
}

// signed difference from one heading to another, -180..180
function GetHeadingDiff(from, to) {
    var d = ((Number(to) - Number(from)) % 360 + 540) % 360 - 180;
    return d === -180 ? 180 : d;
}

// value as steps of big, then small: 23, 5, 1 -> [5, 5, 5, 5, 1, 1, 1]
function getIntDividedIntoMultiple(value, big, small) {
    var steps = [], rest = Math.round(value);
    while (rest >= big) { steps.push(big); rest -= big; }
    while (rest >= small) { steps.push(small); rest -= small; }
    return steps;
}

// a radio frequency typed on the radio panel's keyboard goes to this dataref
var radio_selected_dataref = "";

function radioEditEnable(selector, dataref, infoId, title, maxLength) {
    $(selector).off("click.radioedit").on("click.radioedit", function () {
        radio_selected_dataref = dataref;
        $("#" + infoId).text(title);
        var keyboard = $("#radio-keyboard").getkeyboard();
        if (keyboard) {
            keyboard.options.maxLength = maxLength;
            keyboard.reveal();
        }
    });
}

function radioReseBugDisplay() {
    radio_selected_dataref = "";
    $("#radio-keyboard").val("");
    if (typeof refreshAllRadios === "function") refreshAllRadios();
}

// frequency column of the navaid grids: VOR/ILS/DME in 10 kHz units, NDB in kHz
function checkFrequencySize(row) {
    var f = Number(row.Frequency);
    return f >= 10000 ? (f / 100).toFixed(2) : String(f);
}

// METAR and TAF of the airport shown in the waypoint tabs
var metartaf = { metarTR: "", tafTR: "" };

function showinsetDisplay() {
    $(".timers").toggle();
}

function showBaroForm() {
    Swal.fire({ title: "Barometer (inHg)", input: "number", inputValue: stored_data["sim/cockpit/misc/barometer_setting"], showCancelButton: true })
        .then(function (r) { if (r.isConfirmed) sendXPSetValue("sim/cockpit/misc/barometer_setting", parseFloat(r.value)); });
}

function showHsiSourceForm() {
    var source = getActiveConfItem("autopilot/HSI_source");
    if (!source) return;
    Swal.fire({ title: "HSI source", input: "select", inputOptions: { 0: "NAV 1", 1: "NAV 2", 2: "GPS" }, showCancelButton: true })
        .then(function (r) { if (r.isConfirmed) sendXPSetValue(source.dataref, parseInt(r.value)); });
}

// One gauge of the engine panel (an entry of the aircraft's engine.data): a circular gauge with
// the first engine's value in percent of max, the other engines as sub-values, and a table of
// every engine's value. Values arrive for the entry's dataref, name[engine].
function sksc_engine(item) {
    var self = this;
    self.item = item;
    self.engineType = item.engineType || item.id;
    self.engineOverride = item.engineOverride || 0;
    self.max = Number(item.max) || 100;
    self.green = Number(item.green) || self.max;
    self.red = Number(item.red) || self.max;
    self.engines = 1;
    self.values = [];

    self.percent = function (v) { return Math.max(0, Math.min(100, v / self.max * 100)); };
    self.refresh = function () {
        var cells = item.engineTable.find("td");
        cells.each(function (i) { $(this).text(i < self.engines && self.values[i] !== undefined ? Math.round(self.values[i] * 10) / 10 : ""); });
        if (item.engineGauge) {
            item.engineGauge.value(self.percent(self.values[0] || 0));
            item.engineGauge.subvalues(self.values.slice(1, self.engines).map(self.percent));
            item.engineGauge.option("rangeContainer.ranges", [
                { startValue: 0, endValue: self.percent(self.green), color: "SpringGreen" },
                { startValue: self.percent(self.green), endValue: self.percent(self.red), color: "gold" },
                { startValue: self.percent(self.red), endValue: 100, color: "orangered" }]);
        }
    };
    self.set_ENGN_value = function (value, index) { self.values[index || 0] = Number(value); self.refresh(); };
    self.set_ENGN_max = function (value) { self.max = Number(value) || self.max; self.refresh(); };
    self.set_ENGN_green = function (value) { self.green = Number(value); self.refresh(); };
    self.set_ENGN_red = function (value) { self.red = Number(value); self.refresh(); };
    self.set_acf_num_engines = function (value) { self.engines = Math.max(1, Number(value) || 1); self.refresh(); };
    self.resize = function () { if (item.engineGauge) item.engineGauge.render(); };

    self.set_acf_num_engines(stored_data["sim/aircraft/engine/acf_num_engines"]);
    for (var i = 0; i < 8; i++) {
        if (stored_data[item.dataref + "[" + i + "]"] !== undefined) self.values[i] = Number(stored_data[item.dataref + "[" + i + "]"]);
    }
    self.refresh();
    onDataref(function (e) {
        var m = e.DataRef.match(/^(.*)\[(\d+)\]$/);
        if (m && m[1] === item.dataref) self.set_ENGN_value(e.Value, parseInt(m[2]));
        if (e.DataRef === "sim/aircraft/engine/acf_num_engines") self.set_acf_num_engines(e.Value);
    });
}
