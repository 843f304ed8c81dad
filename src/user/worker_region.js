// 工人列表的省、市、区选择：cities 为 [id, name, pid, level]；选中的编号写进 hfProvince / hfCity / hfVillage（列表按它们筛选）
function regionInit(cities) {
    var ids = [["selProvince", "hfProvince"], ["selCity", "hfCity"], ["selVil", "hfVillage"]];
    function fill(i, pid) {
        var s = document.getElementById(ids[i][0]), hf = document.getElementById(ids[i][1]);
        s.length = 1;
        s.removeAttribute("name"); // 选项在页面上加的，不随表单提交（筛选只看隐藏域）
        cities.forEach(function (c) {
            if (i == 0 ? c[3] == 1 : String(c[2]) === pid) { s.add(new Option(c[1], c[0], false, String(c[0]) === hf.value)); }
        });
        s.onchange = function () {
            hf.value = s.value;
            for (var j = i + 1; j < ids.length; j++) { document.getElementById(ids[j][1]).value = ""; }
            if (i + 1 < ids.length) { fill(i + 1, s.value); }
        };
        if (i + 1 < ids.length) { fill(i + 1, s.value); }
    }
    fill(0);
}
