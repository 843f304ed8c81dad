// Prize rows of the activity edit pages: each <template id=X> is one row of repeated inputs (Amount, MinAmount, ...).
// rows(X, {Amount: 'hidTotalAmount', ...}, min) builds the saved rows from the comma-joined hidden fields, at least min
// (the exchange and sweepstakes pages read every list, so they keep one row of each); addRow(X) adds an empty row.
function addRow(tpl) {
    var t = document.getElementById(tpl), r = t.content.firstElementChild.cloneNode(true);
    t.parentNode.insertBefore(r, t);
    return r;
}
function rows(tpl, fields, min) {
    var lists = {}, n = min;
    for (var k in fields) {
        var v = document.getElementById(fields[k]).value;
        lists[k] = v ? v.split(',') : [];
        n = Math.max(n, lists[k].length);
    }
    for (var i = 0; i < n; i++) {
        var r = addRow(tpl);
        for (var k in lists) { if (lists[k][i] !== undefined) { r.querySelector('[name=' + k + ']').value = lists[k][i]; } }
    }
}
// The list buttons: lock, remove, publish and handle through ajax/admin_ajax.ashx, then reload the list.
function act(action, id, status) {
    if (action.indexOf('remove') == 0 && !confirm('确认删除吗？')) { return; }
    fetch('/admin/ajax/admin_ajax.ashx?action=' + action + '&id=' + id + '&status=' + (status || 0))
        .then(function (r) { return r.json(); }).then(function (j) { alert(j.msg); location.reload(); });
}
