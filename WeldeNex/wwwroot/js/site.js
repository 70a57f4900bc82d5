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
function sendXPSetStrValue(dataref, value) { sendSocket({ type: "xpsetstrvalue", dataref: dataref, value: value }); }
function sendXP_PLANEVIEW(name) { sendSocket({ type: "PLANEVIEW", view_name: name }); }
function sendXP_PRELAPT(icao) { sendSocket({ type: "PRELAPT", airport: icao }); }
function sendXP_PREL(posId) { sendSocket({ type: "PREL", pos_id: posId }); }
function sendXP_PRELXY(lat, lon, heading, altitudeFt, speedKts) {
    sendSocket({ type: "PRELXY", pos_lat: lat, pos_lon: lon, pos_heading: heading, pos_altitude: altitudeFt, pos_speed: speedKts });
}
function sendXP_ACFN(acfId) { sendSocket({ type: "ACFN", acf_id: acfId }); }
function sendXP_ACPR(acfId, posId) { sendSocket({ type: "ACPR", acf_id: acfId, pos_id: posId }); }
function sendXP_FPOS(position) { sendSocket($.extend({ type: "FPOS" }, position)); }
function sendXP_SLIV() { sendSocket({ type: "SLIV" }); }
function sendXP_SCRS() { sendSocket({ type: "SCRS" }); }
function sendXPStart() { sendSocket({ type: "XPSTART" }); }
function sendXP_PADSetOn(device, controller) { sendSocket({ type: "SETPADON", device: device, controller: controller }); }
function sendXP_PADSetOff(device, controller) { sendSocket({ type: "SETPADOFF", device: device, controller: controller }); }

// The entry of the aircraft's configuration (config, controls and autopilot .data files) with that id.
function getActiveConfItem(id) {
    return (window.activeConfiguration || []).find(function (i) { return i.id == id; });
}

$(openSocket);
