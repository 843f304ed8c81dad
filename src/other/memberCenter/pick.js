// 会员中心的选择：pick 把 items（[值, 名称]）列成复选框，勾选的值以“值,”连起写进隐藏域 hf（城市、车型、工种按名称，特权按编号）；
// cityPick 把城市（[编号, 名称]）列进下拉框，选中的编号写进 hfCity（勾选“按城市”时列表按它筛选）。
function pick(box, hf, items) {
    var h = document.getElementById(hf), b = document.getElementById(box), on = ',' + h.value;
    items.forEach(function (it) {
        var l = document.createElement('label'), c = document.createElement('input');
        c.type = 'checkbox'; c.value = it[0]; c.checked = on.indexOf(',' + it[0] + ',') >= 0;
        c.onchange = function () {
            h.value = [].filter.call(b.querySelectorAll('input'), function (x) { return x.checked; }).map(function (x) { return x.value + ','; }).join('');
        };
        l.appendChild(c); l.appendChild(document.createTextNode(it[1])); b.appendChild(l);
    });
}
function cityPick(cities) {
    var s = document.getElementById('cityPick'), h = document.getElementById('hfCity');
    cities.forEach(function (c) { s.add(new Option(c[1], c[0], false, String(c[0]) === h.value)); });
    s.onchange = function () { h.value = s.value; };
}
