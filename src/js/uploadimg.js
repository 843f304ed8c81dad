// 编辑页的图片框：选择的图片交给 uploadImg.ashx，把返回的图片编号写入 box
function upimg(input, box) {
    if (!input.files.length) { return; }
    var data = new FormData();
    data.append("fileData", input.files[0]);
    fetch("/admin/ajax/uploadImg.ashx", { method: "POST", body: data, credentials: "same-origin" })
        .then(function (r) { return r.json(); })
        .then(function (j) {
            if (j.status != 1) { alert(j.msg); return; }
            document.getElementById(box).value = j.data.id;
        });
}
