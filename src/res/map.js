// The map page that the player drives through its browser (initSmallMap, UpdateMapPostion and
// MediaPlayer_TimeChanged). Provider tiles need the providers' servers and keys, so the page draws
// the track itself on a plain canvas: the driven line, the two ends and the current position,
// centred on the mapinitialize point, at the Web-Mercator scale of the zoom.
var canvas = document.getElementById('map');
var map = { lat: 0, lon: 0, zoom: 14, line: [], start: null, end: null, current: null };

// The Baidu page gets a fourth argument, 1 inside China and 0 outside; the plain canvas has no
// use for it.
function mapinitialize(lat, lon, zoom) {
    map = { lat: lat, lon: lon, zoom: zoom, line: [], start: null, end: null, current: null };
    draw();
}

function setStartPoint(lat, lon) {
    map.start = [lat, lon];
    draw();
}

function setEndPoint(lat, lon) {
    map.end = [lat, lon];
    draw();
}

function gotoNextPoint(lat, lon) {
    map.current = [lat, lon];
    draw();
}

function setLineNewPoint(lat, lon) {
    map.line.push([lat, lon]);
    draw();
}

// The player reads this back and uses it at its next mapinitialize.
function GetMapZoomSize() {
    return map.zoom;
}

// Web-Mercator pixel position at the current zoom: the world is 256 * 2^zoom pixels wide.
function project(point) {
    var size = 256 * Math.pow(2, map.zoom);
    var sin = Math.sin(point[0] * Math.PI / 180);
    return [(point[1] + 180) / 360 * size, (0.5 - Math.log((1 + sin) / (1 - sin)) / (4 * Math.PI)) * size];
}

function draw() {
    var width = canvas.width = canvas.clientWidth;
    var height = canvas.height = canvas.clientHeight;
    var context = canvas.getContext('2d');
    var centre = project([map.lat, map.lon]);
    function toCanvas(point) {
        var p = project(point);
        return [p[0] - centre[0] + width / 2, p[1] - centre[1] + height / 2];
    }
    function marker(point, colour) {
        if (point === null) return;
        var p = toCanvas(point);
        context.beginPath();
        context.arc(p[0], p[1], 6, 0, 2 * Math.PI);
        context.fillStyle = colour;
        context.fill();
    }
    context.clearRect(0, 0, width, height);
    // The driven line runs from the start point through every point it was extended to.
    var line = (map.start === null ? [] : [map.start]).concat(map.line);
    context.beginPath();
    line.forEach(function (point) {
        var p = toCanvas(point);
        context.lineTo(p[0], p[1]);
    });
    context.strokeStyle = '#1565c0';
    context.lineWidth = 3;
    context.stroke();
    marker(map.start, 'green');
    marker(map.end, 'red');
    marker(map.current, 'blue');
}

// The mouse wheel zooms in and out, one level a notch.
canvas.addEventListener('wheel', function (event) {
    event.preventDefault();
    map.zoom = Math.max(1, Math.min(19, map.zoom + (event.deltaY < 0 ? 1 : -1)));
    draw();
});
window.addEventListener('resize', draw);
draw();
