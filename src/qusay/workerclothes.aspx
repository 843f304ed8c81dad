<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.qusay.workerclothes" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>工服管理</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/qusay/qusay.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>工服管理</h2>
        <h3>工服商品</h3>
        <table id="goods" border="1"></table>
        <p><input type="hidden" id="gfId" />
            名称：<input id="Name" /> 原价：<input id="OriginalPrice" size="6" /> 优惠价：<input id="DiscountPrice" size="6" />
            尺码：<input id="SkuList" /> 每人限购：<input id="OneUserMaxBuyCount" size="3" value="1" /> 排序：<input id="Sort" size="3" value="0" />
            上架：<select id="IsEnable"><option value="true">是</option><option value="false">否</option></select></p>
        <p>封面图（新增时）：<input id="CoverImage" size="50" /> <input type="file" onchange="upload(this, 'CoverImage', false)" /></p>
        <p>详情图（新增时，逗号分隔）：<input id="InfoImageList" size="50" /> <input type="file" onchange="upload(this, 'InfoImageList', true)" /></p>
        <p><input type="button" value="新增商品" onclick="save('add')" /> <input type="button" value="保存修改" onclick="save('edit')" /></p>
        <h3>购买单审核</h3>
        <p>手机号：<input id="orderNo" />
            审核状态：<select id="clothesCheckStatus"><option value="-1">全部</option><option value="0">待审核</option><option value="1">通过</option><option value="2">驳回</option></select>
            排序：<select id="sort"><option value="0">最新在前</option><option value="1">最早在前</option></select>
            下单日期：<input id="date" type="date" /> <input type="button" value="查询" onclick="load(1)" /></p>
        <table id="rows" border="1"></table>
        <p><span id="rowsCount"></span> <input type="button" value="上一页" onclick="load(page - 1)" /> <input type="button" value="下一页" onclick="load(page + 1)" /></p>
        <script>
            var gf = "/admin/ajax/gf.ashx", fields = ["Name", "OriginalPrice", "DiscountPrice", "SkuList", "OneUserMaxBuyCount", "Sort", "IsEnable", "CoverImage", "InfoImageList"];
            function loadGoods() {
                ajaxGet(gf + "?action=list", function (res) {
                    showRows("goods", res, [["Id", "编号"], ["Name", "名称", decode], ["CoverImage", "封面图"], ["OriginalPrice", "原价"], ["DiscountPrice", "优惠价"], ["SkuList", "尺码", decode],
                        ["OneUserMaxBuyCount", "每人限购"], ["Sort", "排序"], ["IsEnable", "上架", yn]],
                        function (r) { return link("编辑", "edit(" + r.Id + ")") + link("删除", "del(" + r.Id + ")"); });
                });
            }
            // 列表里的名称和尺码已经过 HTML 编码
            function decode(v) { var t = document.createElement("textarea"); t.innerHTML = v; return t.value; }
            function edit(id) {
                ajaxGet(gf + "?action=info&id=" + id, function (res) {
                    document.getElementById("gfId").value = res.data.Id;
                    fields.forEach(function (f) { document.getElementById(f).value = res.data[f] == null ? "" : String(res.data[f]); });
                });
            }
            function save(action) {
                var data = { id: val("gfId") };
                fields.forEach(function (f) { data[f] = val(f); });
                ajaxPost(gf + "?action=" + action, data, loadGoods);
            }
            function del(id) {
                if (confirm("确定删除？")) ajaxPost(gf + "?action=del", { id: id }, loadGoods);
            }
            function upload(input, target, append) {
                var data = new FormData();
                data.append("file", input.files[0]);
                ajaxPost("/admin/qusay/file.ashx", data, function (j) {
                    if (j.code === 200) document.getElementById(target).value = (append && val(target) ? val(target) + "," : "") + j.data[0];
                });
            }
            function load(p) {
                page = Math.max(p, 1);
                ajaxGet("/admin/ajax/workerclothes1.ashx?action=list&limit=20&page=" + page + query(["orderNo", "clothesCheckStatus", "sort", "date"]), function (res) {
                    showRows("rows", res, [["OrderNo", "购买单号"], ["Name", "姓名"], ["Mobile", "手机号"], ["ClothesName", "工服"], ["Sku", "尺码"], ["Count", "数量"], ["Amount", "金额"],
                        ["PayTime", "支付时间"], ["CheckStatus", "审核", function (v) { return ["待审核", "通过", "驳回"][v]; }]],
                        function (r) { return link("通过", "check('" + r.OrderNo + "', 1)") + link("驳回", "check('" + r.OrderNo + "', 2)"); });
                });
            }
            function check(orderNo, status) {
                ajaxPost("/admin/ajax/workerclothes1.ashx?action=change", { orderNo: orderNo, reviewStatus: status }, function () { load(page); });
            }
            loadGoods();
            load(1);
        </script>
    </form>
</body>
</html>
