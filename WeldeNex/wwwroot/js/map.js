// The moving map (Leaflet): the base map chosen among loadedMaps, the aircraft at its streamed
// position, the airports, runways, ILS, VOR/DME and fixes the Map actions return for the bounds in
// view (the server sends each only once a session, so layers are kept), the active route, and the
// airport grids filled from Map/GetFullAirportData.
var map = null;
var basemap = null;
var mapSufix = "";
var mapLayers = {};
var mapPlane = null;
var mapRefreshTimer = null;
var url_GetFullAirportData = "/Map/GetFullAirportData";

// fills the airport tabs' grids and form with an airport of Map/GetFullAirportData
function try2PopulateGrids(data) {
    if (!data || !data.airport) return;
    var grids = { RadioGrid: JSON.parse(data.airport.Frequencies || "[]"), RunwayGrid: data.runways, IlsGrid: data.ils, VorGrid: data.vordme };
    $.each(grids, function (id, items) {
        var grid = $("#" + id).data("dxDataGrid");
        if (grid) grid.option("dataSource", items || []);
    });
    var form = $("#routeFormAirport").data("dxForm");
    if (form) form.option("formData", data.airport);
}

function mapSetBase(index) {
    var m = (window.loadedMaps || [])[index];
    if (!map || !m) return;
    if (basemap) map.removeLayer(basemap);
    basemap = L.tileLayer(m.mapURL, { attribution: m.attribution, noWrap: true }).addTo(map);
}

// the map in #map, centred on the aircraft; sufix names the page's choice of base map
function mapInit(sufix) {
    mapSufix = sufix || "";
    var lat = stored_data["sim/flightmodel/position/latitude"] || 0, lon = stored_data["sim/flightmodel/position/longitude"] || 0;
    map = L.map("map").setView([lat, lon], 11);
    ["boundary", "runways", "airports", "ils", "vordme", "fixes", "route"].forEach(function (name) { mapLayers[name] = L.layerGroup().addTo(map); });
    mapSetBase(window.selectedMap || 0);
    mapPlane = L.marker([lat, lon], { icon: L.divIcon({ className: "map-plane", html: '<img src="/img/plane.png" style="width:40px;height:40px;">', iconSize: [40, 40], iconAnchor: [20, 20] }) }).addTo(map);
    map.on("moveend", function () { refreshMapIn(300); });
    onDataref(function (e) {
        if (e.DataRef === "sim/flightmodel/position/latitude" || e.DataRef === "sim/flightmodel/position/longitude" || e.DataRef === "sim/flightmodel/position/true_psi") mapMovePlane();
    });
    if (window.route_ActiveRoute === null) route_Reload(); else restartMap();
    if (!lat && !lon) setTimeout(centerPlane, 1500);
}

function mapMovePlane() {
    if (!mapPlane || stored_data["sim/flightmodel/position/latitude"] === undefined || stored_data["sim/flightmodel/position/longitude"] === undefined) return;
    mapPlane.setLatLng([stored_data["sim/flightmodel/position/latitude"], stored_data["sim/flightmodel/position/longitude"]]);
    $(mapPlane.getElement()).find("img").css("transform", "rotate(" + (stored_data["sim/flightmodel/position/true_psi"] || 0) + "deg)");
}

function centerPlane() {
    if (!map) return;
    mapMovePlane();
    map.setView([stored_data["sim/flightmodel/position/latitude"] || 0, stored_data["sim/flightmodel/position/longitude"] || 0]);
}

function refreshMapIn(ms) {
    clearTimeout(mapRefreshTimer);
    mapRefreshTimer = setTimeout(mapLoadOverlays, ms);
}

// asks each Map action for what lies in the bounds in view
function mapLoadOverlays() {
    if (!map) return;
    var dato = JSON.stringify(map.getBounds());
    $.getJSON("/Map/GetAirports", { dato: dato }, function (list) {
        (list || []).forEach(function (a) {
            L.circleMarker([a.Latitude, a.Longitude], { radius: 6, color: "#00bfff" }).bindTooltip(a.Icao)
                .bindPopup($("#airportPopupTemplate").render({ airport: a })).addTo(mapLayers.airports);
        });
    });
    $.getJSON("/Map/GetRunways", { dato: dato }, function (list) {
        (list || []).forEach(function (r) {
            L.polyline([[r.LatitudeA, r.LongitudeA], [r.LatitudeB, r.LongitudeB]], { color: "#ffffff", weight: 4 })
                .bindPopup($("#runwayPopupTemplate").render({ airport: { Icao: r.Airport, Name: "", Elevation: "" }, currentRunway: r })).addTo(mapLayers.runways);
        });
    });
    $.getJSON("/Map/GetIls", { dato: dato }, function (list) {
        (list || []).forEach(function (n) {
            L.circleMarker([n.Latitude, n.Longitude], { radius: 3, color: "#ff00ff" }).bindTooltip(n.Identifier)
                .bindPopup($("#ilsPopupTemplate").render({ currentIls: n, airport: { Elevation: n.Elevation }, currentRunway: {} })).addTo(mapLayers.ils);
        });
    });
    $.getJSON("/Map/GetVorDme", { dato: dato }, function (list) {
        (list || []).forEach(function (n) {
            L.circleMarker([n.Latitude, n.Longitude], { radius: 7, color: "#00ff7f" }).bindTooltip(n.Identifier)
                .bindPopup($("#vordmePopupTemplate").render(n)).addTo(mapLayers.vordme);
        });
    });
    $.getJSON("/Map/GetFixes", { dato: dato }, function (list) {
        (list || []).forEach(function (f) {
            L.marker([f.Latitude, f.Longitude], { icon: L.divIcon({ className: "fix-icon", html: "&#9650;" + f.Identifier, iconSize: [0, 0] }) }).addTo(mapLayers.fixes);
        });
    });
}

// draws the active route again and asks for what is in view
function restartMap() {
    if (!map) return;
    mapLayers.route.clearLayers();
    var route = window.route_ActiveRoute || [];
    if (route.length) {
        L.polyline(route.map(function (w) { return [w.latitude, w.longitude]; }), { color: "#ff00ff", weight: 3 }).addTo(mapLayers.route);
        route.forEach(function (w) {
            L.circleMarker([w.latitude, w.longitude], { radius: 4, color: "#ff00ff" }).bindPopup($("#waypointPopupTemplate").render(w)).addTo(mapLayers.route);
        });
    }
    refreshMapIn(100);
}

// the outline of an airport, from Map/GetBoundary
function boundaryGet(icao) {
    $.getJSON("/Map/GetBoundary/" + encodeURIComponent(icao), function (points) {
        if (!map) return;
        mapLayers.boundary.clearLayers();
        if (points && points.length) L.polygon(points.map(function (p) { return [p.Item1, p.Item2]; }), { color: "#ffff00" }).addTo(mapLayers.boundary);
    });
}
