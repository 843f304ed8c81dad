// 提现、保证金审核与发票处理：调用 ajax/admin_ajax.ashx（noNote 为真时不问备注），提示答复后刷新；需要安全验证时转到验证页
function audit(action, query, noNote) {
    var c = noNote ? '' : prompt('备注', '');
    if (c === null) { return; }
    fetch('/admin/ajax/admin_ajax.ashx?action=' + action + '&' + query + '&c=' + encodeURIComponent(c), { credentials: 'same-origin' })
        .then(function (r) { return r.json(); })
        .then(function (j) {
            alert(j.msg);
            location.href = j.msg.indexOf('安全验证') >= 0 ? '/admin/safeverify.aspx?bakurl=' + encodeURIComponent(location.pathname) : location.href;
        });
}
