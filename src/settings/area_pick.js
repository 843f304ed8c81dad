// Area picker of the coupon and package pages: one box per opened city; hfArea holds the ticked names, comma-separated.
function areaPick(names) {
    var hf = document.getElementById('hfArea'), box = document.getElementById('areas'), on = ',' + hf.value + ',';
    names.forEach(function (n) {
        var label = document.createElement('label'), c = document.createElement('input');
        c.type = 'checkbox'; c.value = n; c.checked = on.indexOf(',' + n + ',') >= 0;
        c.onchange = function () {
            hf.value = [].filter.call(box.querySelectorAll('input'), function (x) { return x.checked; }).map(function (x) { return x.value; }).join(',');
        };
        label.appendChild(c); label.appendChild(document.createTextNode(n)); box.appendChild(label);
    });
}
