// 统计与地图页公用：把页面写出的数组画成表格
function cell(v) { return String(v == null ? "" : v).replace(/[&<>"']/g, function (c) { return "&#" + c.charCodeAt(0) + ";"; }); }
function table(id, heads, rows) {
    var h = "<tr><th>" + heads.map(cell).join("</th><th>") + "</th></tr>";
    rows.forEach(function (r) { h += "<tr><td>" + r.map(cell).join("</td><td>") + "</td></tr>"; });
    document.getElementById(id).innerHTML = h;
}
// 每天一行，末行合计；series 为 [["名称", [每天的值]], ...]
function dayTable(id, days, series) {
    var rows = days.map(function (d, i) { return [d].concat(series.map(function (s) { return s[1][i]; })); });
    rows.push(["合计"].concat(series.map(function (s) { return Math.round(s[1].reduce(function (a, b) { return a + b; }, 0) * 100) / 100; })));
    table(id, ["日期"].concat(series.map(function (s) { return s[0]; })), rows);
}
// 对象数组：每行一个对象，heads 为 [[键, 列名], ...]
function objTable(id, data, heads) {
    table(id, heads.map(function (h) { return h[1]; }), data.map(function (o) { return heads.map(function (h) { return o[h[0]]; }); }));
}
// 地图点：列表与地图中心（各点经纬度范围的中点）
function pointTable(id, points) {
    objTable(id, points, [["lng", "经度"], ["lat", "纬度"], ["count", "单数"]]);
    var c = "无";
    if (points.length) {
        var lng = points.map(function (p) { return p.lng; }), lat = points.map(function (p) { return p.lat; });
        c = ((Math.min.apply(null, lng) + Math.max.apply(null, lng)) / 2).toFixed(6) + "," + ((Math.min.apply(null, lat) + Math.max.apply(null, lat)) / 2).toFixed(6);
    }
    document.getElementById(id).insertAdjacentHTML("beforebegin", "<p>点数：" + points.length + "，地图中心：" + cell(c) + "</p>");
}
