// 查询页与区域经销商页公用：调用一般处理程序，把返回的 {code,msg,dataCount,data} 显示成表格
function val(id) { return document.getElementById(id).value; }
function esc(v) { return String(v == null ? "" : v).replace(/[&<>"']/g, function (c) { return "&#" + c.charCodeAt(0) + ";"; }); }
function ajaxGet(url, cb) {
    fetch(url, { credentials: "same-origin" }).then(function (r) { return r.text(); })
        .then(function (t) { try { cb(t ? JSON.parse(t) : {}); } catch (e) { cb({ code: 500, msg: "请求失败", data: [] }); } });
}
// 提交操作并提示结果；data 为对象或 FormData
function ajaxPost(url, data, cb) {
    fetch(url, { method: "POST", credentials: "same-origin", body: data instanceof FormData ? data : new URLSearchParams(data) })
        .then(function (r) { return r.text(); })
        .then(function (t) {
            var j; try { j = t ? JSON.parse(t) : { code: 0, msg: "" }; } catch (e) { j = { code: 500, msg: "请求失败" }; }
            alert(j.code === 0 || j.code === 200 ? (j.msg && j.msg !== "ok" ? j.msg : "操作成功") : "操作失败" + (j.msg && j.msg !== "ok" ? "：" + j.msg : ""));
            if (cb) cb(j);
        });
}
// cols: [[字段, 标题, 可选的取值函数], ...]；ops(row) 返回该行操作链接的 HTML
function showRows(id, res, cols, ops) {
    var html = "<tr>" + cols.map(function (c) { return "<th>" + c[1] + "</th>"; }).join("") + (ops ? "<th>操作</th>" : "") + "</tr>";
    (res.data || []).forEach(function (row) {
        html += "<tr>" + cols.map(function (c) { return "<td>" + esc(c[2] ? c[2](row[c[0]], row) : row[c[0]]) + "</td>"; }).join("")
            + (ops ? "<td>" + ops(row) + "</td>" : "") + "</tr>";
    });
    document.getElementById(id).innerHTML = html;
    var count = document.getElementById(id + "Count");
    if (count) count.textContent = "共 " + (res.dataCount || 0) + " 条";
}
function link(text, js) { return "<a href=\"javascript:void(0)\" onclick=\"" + esc(js) + "\">" + text + "</a> "; }
// 城市下拉框：开通的城市（AreaMonitor.ashx?action=citylist）
function loadCities(id, cb) {
    ajaxGet("/admin/AreaMonitor/AreaMonitor.ashx?action=citylist", function (res) {
        var sel = document.getElementById(id);
        (res.data || []).forEach(function (c) { sel.add(new Option(c, c)); });
        if (cb) cb();
    });
}
function yn(v) { return v ? "是" : "否"; }
// 查询框的值拼成参数：&id=值...
function query(ids) { return ids.map(function (id) { return "&" + id + "=" + encodeURIComponent(val(id)); }).join(""); }
var page = 1;
