// 后台页面公用的提示与跳转（页面在框架内时由 parent 调用框架页的同名函数）
function linkUrl(msg, url) {
    alert(msg);
    location.href = url;
}
function jsprint(msg, url, callback) {
    alert(msg);
    if (typeof callback === "function") { callback(); }
    if (url === "back") { history.back(); } else if (url) { frames["main"] ? frames["main"].location.href = url : location.href = url; }
}
function jsdialog(title, msg, url) {
    alert(title + "：" + msg);
    if (url === "back") { history.back(); } else if (url) { location.href = url; }
}
// 列表行的操作链接：调用 ajax/admin_ajax.ashx，提示结果后刷新
function act(q) {
    fetch("/admin/ajax/admin_ajax.ashx?" + q, { credentials: "same-origin" }).then(function (r) { return r.json(); }).then(function (j) { alert(j.msg); location.reload(); });
}
