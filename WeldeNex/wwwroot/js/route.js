// The active route of the cockpit pages (the route panel, its editor and popups): the waypoints of
// Data/GetRouteWaypoints (Data/route/route.fms), their legs, editing kept in the page and saved
// through the Fpl actions, and the plan exchange with the aircraft's FMC.
var route_ActiveRoute = null;   // null until loaded
var route_ActiveIndex = 0;
var route_VsTimer = null;

var route_WaypointTypes = { 1: "Airport", 2: "NDB", 3: "VOR", 11: "FIX", 12: "DME", 13: "DME", 28: "Position" };

function route_getWaypointType(type) {
    return route_WaypointTypes[type] || "";
}

function route_Radians(d) { return d * Math.PI / 180; }

// great-circle distance in nautical miles and initial true course
function route_Distance(lat1, lon1, lat2, lon2) {
    var dLat = route_Radians(lat2 - lat1), dLon = route_Radians(lon2 - lon1);
    var a = Math.sin(dLat / 2) * Math.sin(dLat / 2) + Math.cos(route_Radians(lat1)) * Math.cos(route_Radians(lat2)) * Math.sin(dLon / 2) * Math.sin(dLon / 2);
    return 2 * 3440.065 * Math.atan2(Math.sqrt(a), Math.sqrt(1 - a));
}

function route_Course(lat1, lon1, lat2, lon2) {
    var p1 = route_Radians(lat1), p2 = route_Radians(lat2), dLon = route_Radians(lon2 - lon1);
    var y = Math.sin(dLon) * Math.cos(p2), x = Math.cos(p1) * Math.sin(p2) - Math.sin(p1) * Math.cos(p2) * Math.cos(dLon);
    return (Math.atan2(y, x) * 180 / Math.PI + 360) % 360;
}

// course from the aircraft to a point
function route_getWaypointHeading(lat, lon) {
    return Math.round(route_Course(stored_data["sim/flightmodel/position/latitude"], stored_data["sim/flightmodel/position/longitude"], lat, lon));
}

// heading and length of each leg, the distance flown to each waypoint and the time to it at the
// present ground speed
function route_CalculateRouteLegs() {
    var total = 0, knots = (stored_data["sim/flightmodel/position/groundspeed"] || 0) * 1.94384;
    (route_ActiveRoute || []).forEach(function (w, i) {
        w.id = i + 1;
        if (i === 0) {
            w.heading = 0; w.leg = 0;
        } else {
            var p = route_ActiveRoute[i - 1];
            w.heading = Math.round(route_Course(p.latitude, p.longitude, w.latitude, w.longitude));
            w.leg = route_Distance(p.latitude, p.longitude, w.latitude, w.longitude);
        }
        total += w.leg;
        w.distance = total;
        w.eta = knots > 30 ? formatTimeSlider(total / knots * 3600) : "";
        w.current = i === route_ActiveIndex ? ">" : "";
    });
}

function route_Reload(callback) {
    $.getJSON("/Data/GetRouteWaypoints", function (data) {
        route_ActiveRoute = data || [];
        route_ActiveIndex = 0;
        route_BuildWaypointTable();   // which works out the legs
        restartMap();
        if (callback) callback();
    });
}

function route_BuildWaypointTable() {
    if (route_ActiveRoute === null) { route_Reload(); return; }
    route_CalculateRouteLegs();
    var body = $("#routeTableBody").empty();
    route_ActiveRoute.forEach(function (w, i) {
        var cells = [w.id, route_getWaypointType(w.type), w.current, w.identifier, w.via, Math.round(w.altitude || 0),
            i ? w.heading : "", i ? w.leg.toFixed(1) : "", w.distance.toFixed(1), w.eta];
        var row = $("<tr>").toggleClass("table-active", i === route_ActiveIndex).on("click", function () { route_SelectWaypoint(i); });
        cells.forEach(function (c, n) { row.append($("<td>").addClass("rtcol" + (n + 1)).text(c === undefined || c === null ? "" : c)); });
        body.append(row);
    });
}

function route_GetActiveTableIndex() {
    return route_ActiveIndex;
}

function getActiveWaypointData() {
    return route_ActiveRoute ? route_ActiveRoute[route_ActiveIndex] : null;
}

function route_getWaypointData(key) {
    return (route_ActiveRoute || []).find(function (w) { return w.id == key; });
}

function route_Widget(selector, name) {
    return $(selector).data(name);
}

// shows the waypoint's information: the airport, VOR or NDB page of the waypoint tabs
function route_SelectWaypoint(index) {
    route_ActiveIndex = index;
    route_BuildWaypointTable();
    var w = getActiveWaypointData(), tabs = route_Widget("#waypointTabs", "dxTabPanel");
    if (!w) return;
    var page = !w.metadata ? 0 : w.type == 1 ? 1 : (w.type == 3 || w.type == 12 || w.type == 13) ? 2 : w.type == 2 ? 3 : 0;
    if (tabs) tabs.option("selectedIndex", page);
    if (page === 1) {
        var form = route_Widget("#routeFormAirport", "dxForm");
        if (form) form.option("formData", w.metadata.airport);
        try2PopulateGrids(w.metadata);
    }
    if (page === 2 && route_Widget("#routeFormVor", "dxForm")) route_Widget("#routeFormVor", "dxForm").option("formData", w.metadata);
    if (page === 3 && route_Widget("#routeFormNdb", "dxForm")) route_Widget("#routeFormNdb", "dxForm").option("formData", w.metadata);
}

function setFocusedRouteRow() {
    var row = $("#routeTableBody tr").eq(route_ActiveIndex);
    if (row.length) row[0].scrollIntoView({ block: "nearest" });
}

// the route grid's focused row is the active waypoint
function onFocusedWaypointChanged(e) {
    if (e.row && e.row.data) route_ActiveIndex = Math.max(0, route_ActiveRoute.indexOf(e.row.data));
}

function RouteGrid_OnOptionChanged(e) {
    if (e.name === "focusedRowIndex" && e.value >= 0) route_ActiveIndex = e.value;
}

function route_Save() {
    $.post("/Fpl/SaveActiveRoute", { route_ActiveRoute_str: JSON.stringify(route_ActiveRoute || []) });
}

function route_EditRoute() {
    showRouteEditorPopup();
    var w = getActiveWaypointData();
    if (w) routeEditorSetNode($.extend({}, w));
}

function route_EditRouteEnd() {
    route_Save();
}

function route_ClearRoute() {
    Swal.fire({ title: "Are you sure?", text: "You want to clear the active route", showCancelButton: true }).then(function (result) {
        if (result.value) {
            $.getJSON("/Fpl/ClearRoute", function () {
                route_ActiveRoute = [];
                route_ActiveIndex = 0;
                route_BuildWaypointTable();
                restartMap();
            });
        }
    });
}

function route_Scan4Fpl() {
    $.getJSON("/Fpl/Scan4Fpl", function () {
        var grid = route_Widget("#FplGrid", "dxDataGrid");
        if (grid) grid.refresh();
    });
}

// an airport of Map/GetFullAirportData as a route waypoint, ready for the route editor
function route_AddAPT(data) {
    var apt = data.airport || data;
    routeEditor_node = { type: 1, identifier: apt.Icao, via: "", altitude: apt.Elevation || 0, latitude: apt.Latitude, longitude: apt.Longitude, metadata: data.airport ? data : null };
    return routeEditor_node;
}

// flies from the present position direct to the airport, keeping the waypoints after it
function route_DirectTo(airport) {
    var node = route_AddAPT({ airport: airport });
    var route = route_ActiveRoute || [];
    var at = route.findIndex(function (w) { return w.identifier === airport.Icao; });
    route = at >= 0 ? route.slice(at) : [node];
    route.unshift({ type: 28, identifier: "PPOS", via: "DRCT", altitude: Math.round(stored_data["sim/flightmodel/misc/h_ind"] || 0),
        latitude: stored_data["sim/flightmodel/position/latitude"], longitude: stored_data["sim/flightmodel/position/longitude"], metadata: null });
    route_ActiveRoute = route;
    route_ActiveIndex = 1;
    route_BuildWaypointTable();
    route_Save();
    restartMap();
}

function route_DirectToId(icao) {
    $.post(url_GetFullAirportData, { id: icao }, function (data) { if (data) route_DirectTo(data.airport); }, "json");
}

// the selected waypoint becomes the destination: the waypoints after it are dropped
function routeSetDestination() {
    if (!getActiveWaypointData()) return Swal.fire("Select waypoint first!");
    route_ActiveRoute = route_ActiveRoute.slice(0, route_ActiveIndex + 1);
    route_BuildWaypointTable();
    route_Save();
    restartMap();
}

function routeShowWpOnMap() {
    var w = getActiveWaypointData();
    if (w && window.map) map.setView([w.latitude, w.longitude], 12);
}

// puts the aircraft at the selected waypoint: on an airport's runway, or in the air at the
// waypoint's altitude on the course of its leg
function routeGoTo() {
    var w = getActiveWaypointData();
    if (!w) return Swal.fire("Select waypoint first!");
    if (w.type == 1) return performPRELAPT(w.identifier);
    sendXP_PRELXY(w.latitude, w.longitude, w.heading || 0, Number(w.altitude) || stored_data["sim/flightmodel/misc/h_ind"] || 3000,
        stored_data["sim/cockpit2/gauges/indicators/airspeed_kts_pilot"] || 120);
}

function saveFPLas() {
    Swal.fire({ title: "Save flight plan as", input: "text", inputValue: route_ActiveRoute && route_ActiveRoute.length ? route_ActiveRoute[0].identifier + "-" + route_ActiveRoute[route_ActiveRoute.length - 1].identifier : "", showCancelButton: true })
        .then(function (r) {
            if (r.isConfirmed && r.value) {
                $.post("/Fpl/SaveFPLTo", { id: r.value, route_ActiveRoute_str: JSON.stringify(route_ActiveRoute || []) }, route_Scan4Fpl);
            }
        });
}

// activates a flight plan of the list as the route
function loadFPL(id, mode, file) {
    $.getJSON("/Fpl/ActivateFPL", { id: id, mode: mode }, function () {
        route_Reload(function () {
            var tabs = route_Widget("#fplTabs", "dxTabPanel");
            if (tabs) tabs.option("selectedIndex", 0);
        });
    });
}

// the FMC's plan, written by the FlyWithLua script (Aviator4FWL/FMS/saveAllFmsEntries), becomes the route
function loadFPLfromFMC() {
    $.getJSON("/Fpl/GetFPLfromFMC", function () { route_Reload(); });
}

// the route goes to X-Plane's FMS plans as _aviator_active_route.fms and the script is told it changed
function sendFPLtoFMC() {
    if (!route_ActiveRoute || !route_ActiveRoute.length) return;
    $.post("/Fpl/SaveFPLTo", { id: "_aviator_active_route", route_ActiveRoute_str: JSON.stringify(route_ActiveRoute) }, function () {
        sendXPSetValue("Aviator4FWL/FMS/Interface/FMSChanged", 1);
    });
}

// holds the vertical speed that reaches the selected waypoint's altitude at the present ground speed
function experimental_vs_descend(on) {
    experimental_vs_descend_off();
    if (!on) return;
    route_VsTimer = setInterval(function () {
        var w = getActiveWaypointData();
        var knots = (stored_data["sim/flightmodel/position/groundspeed"] || 0) * 1.94384;
        if (!w || knots < 30) return;
        var miles = route_Distance(stored_data["sim/flightmodel/position/latitude"], stored_data["sim/flightmodel/position/longitude"], w.latitude, w.longitude);
        var feet = Number(w.altitude) - (stored_data["sim/flightmodel/misc/h_ind"] || 0);
        sendXPSetValue("sim/cockpit/autopilot/altitude", Number(w.altitude));
        sendXPSetValue("sim/cockpit/autopilot/vertical_velocity", Math.round(feet / Math.max(1, miles / knots * 60)));
    }, 5000);
}

function experimental_vs_descend_off() {
    clearInterval(route_VsTimer);
    route_VsTimer = null;
}
