// 车辆档案：选择的图片或 pdf 交给 uploadImgandpdf.ashx，把返回的附件 id 写入 box，预览放进 show
function upfile(input, box, show) {
    if (!input.files.length) { return; }
    var data = new FormData();
    data.append("fileData", input.files[0]);
    fetch("/admin/ajax/uploadImgandpdf.ashx", { method: "POST", body: data, credentials: "same-origin" })
        .then(function (r) { return r.json(); })
        .then(function (j) {
            if (j.status != 1) { alert(j.msg); return; }
            document.getElementById(box).value = j.data.id;
            var text = document.getElementById(box + "Text");
            if (text) { text.innerText = j.data.id; }
            if (show) { document.getElementById(show).innerHTML = "<img src='" + j.data.path + "' style='width:200px' />"; }
        });
}
