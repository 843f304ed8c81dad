// 内容与客服页面的列表按钮：调用 admin_ajax.ashx（action 与参数见其代码），提示结果后刷新列表
function adminAjax(query, confirmText) {
    if (confirmText && !confirm(confirmText)) { return false; }
    fetch('/admin/ajax/admin_ajax.ashx?' + query, { credentials: 'same-origin' })
        .then(function (r) { return r.json(); })
        .then(function (j) { alert(j.msg); location.reload(); });
    return false;
}
