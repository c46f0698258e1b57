// The web-based visual editor page: it draws the elements written to VisualizationData.bin on a
// canvas and passes mouse, key and context-menu events back to the editor through its host objects.
var VisuEdAccessItf = (function () {
    var canvas = null, ctx = null, elements = [], snapLines = null;
    var host = (window.chrome && chrome.webview) ? chrome.webview.hostObjects : null;

    function key(ids) { return ids.join('.'); }
    function isIn(e, ids) { return key(e.ids) === key(ids) || key(e.ids).indexOf(key(ids) + '.') === 0; }
    function find(ids) { return elements.filter(function (e) { return key(e.ids) === key(ids); })[0]; }

    // One record: id count, ids, selection flags, scaling flags (and two factors when set), then
    // the paint block when the element was painted: bounds, angle, centre, points and commands.
    function read(buffer) {
        var view = new DataView(buffer), pos = 0, list = [];
        function int() { var v = view.getInt32(pos, true); pos += 4; return v; }
        function dbl() { var v = view.getFloat64(pos, true); pos += 8; return v; }
        function flt() { var v = view.getFloat32(pos, true); pos += 4; return v; }
        function hasPaint() {
            if (pos + 24 > view.byteLength) return false;
            var flag = view.getInt32(pos + 20, true);
            return (flag === 0 || flag === 1) && view.getInt32(pos + 8, true) >= 0 && view.getInt32(pos + 12, true) >= 0;
        }
        while (pos < view.byteLength) {
            var e = { ids: [], sx: 1, sy: 1, paint: null };
            for (var n = int(); n > 0; n--) e.ids.push(int());
            e.selected = (int() & 1) !== 0;
            e.scaleFlags = int();
            if (e.scaleFlags !== 0) { e.sx = dbl(); e.sy = dbl(); }
            if (hasPaint()) {
                var p = { x: int(), y: int(), w: int(), h: int(), angle: flt(), points: [] };
                if (int() === 1) p.center = [int(), int()];
                for (var k = int(); k > 0; k--) p.points.push([int(), int()]);
                p.commandCount = int();
                var length = int();
                pos += length;
                e.paint = p;
            }
            list.push(e);
        }
        return list;
    }

    function draw() {
        if (!ctx) return;
        ctx.clearRect(0, 0, canvas.width, canvas.height);
        elements.forEach(function (e) {
            if (!e.paint) return;
            var p = e.paint;
            ctx.save();
            ctx.translate(p.x + p.w / 2, p.y + p.h / 2);
            ctx.rotate(p.angle * Math.PI / 180);
            ctx.strokeStyle = '#404040';
            ctx.strokeRect(-p.w / 2, -p.h / 2, p.w, p.h);
            if (e.selected) {
                ctx.setLineDash([4, 2]);
                ctx.strokeStyle = '#0060c0';
                ctx.strokeRect(-p.w / 2 - 3, -p.h / 2 - 3, p.w + 6, p.h + 6);
            }
            ctx.restore();
        });
        if (snapLines) {
            snapLines.lines.forEach(function (l, i) {
                ctx.strokeStyle = i === 0 ? snapLines.first : snapLines.second;
                ctx.beginPath(); ctx.moveTo(l[0], l[1]); ctx.lineTo(l[2], l[3]); ctx.stroke();
            });
        }
    }

    function reload() { loadVisualizationData(); }

    function loadVisualizationData() {
        return fetch('VisualizationData.bin', { cache: 'no-store' })
            .then(function (r) { return r.arrayBuffer(); })
            .then(function (b) { elements = read(b); draw(); });
    }

    function start() {
        canvas = document.getElementById('editor');
        ctx = canvas.getContext('2d');
        function fit() { canvas.width = window.innerWidth; canvas.height = window.innerHeight; draw(); }
        window.addEventListener('resize', fit);
        fit();
        ['mousedown', 'mouseup', 'mousemove'].forEach(function (type) {
            canvas.addEventListener(type, function (ev) { if (host) host.mouseHandler.onMouseEvent(type, ev.offsetX, ev.offsetY); });
        });
        ['keydown', 'keyup'].forEach(function (type) {
            document.addEventListener(type, function (ev) { if (host) host.keyboardHandler.onKeyboardEvent(type, ev.keyCode); });
        });
        document.addEventListener('contextmenu', function (ev) { ev.preventDefault(); if (host) host.commonHandler.onContextMenu(); });
    }
    document.addEventListener('DOMContentLoaded', start);

    return {
        clear: function () { elements = []; snapLines = null; draw(); },
        loadVisualizationData: loadVisualizationData,
        addElementVisu: reload,
        addElementHtml: reload,
        updateElement: reload,
        addElementToGroup: reload,
        removeElementFromGroup: reload,
        removeElement: function (ids) { elements = elements.filter(function (e) { return !isIn(e, ids); }); draw(); },
        moveElement: function (ids, dx, dy) {
            elements.filter(function (e) { return isIn(e, ids) && e.paint; }).forEach(function (e) { e.paint.x += dx; e.paint.y += dy; });
            draw();
        },
        updateGroupScale: function (ids, flags, h, v) { var e = find(ids); if (e) { e.scaleFlags = flags; e.sx = h; e.sy = v; } draw(); },
        snapLinesRender: function (lines, first, second, type) { snapLines = { lines: lines, first: first, second: second, type: type }; draw(); },
        snapLinesRemove: function () { snapLines = null; draw(); },
        removeAllSelections: function () { elements.forEach(function (e) { e.selected = false; }); draw(); },
        paintElementSelection: function (ids) { var e = find(ids); if (e) e.selected = true; draw(); },
        setMouseDragInformation: function (flags) { if (canvas) canvas.style.cursor = flags ? 'url(ArrowsOut.ico), move' : 'default'; }
    };
})();
