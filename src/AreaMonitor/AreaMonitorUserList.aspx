<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.AreaMonitor.AreaMonitorUserList" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>班长列表</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/qusay/qusay.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>班长列表</h2>
        <p>城市：<select id="city"><option value="">全部</option></select> 姓名或手机：<input id="sereaKwd" />
            状态：<select id="status"><option value="">全部</option><option value="1">申请中</option><option value="2">已通过</option><option value="3">已停用</option></select>
            申请日期：<input id="createDate" type="date" />
            押金：<select id="payStatus"><option value="">全部</option><option value="0">未缴</option><option value="1">已缴</option></select>
            <input type="button" value="查询" onclick="load(1)" /></p>
        <table id="rows" border="1"></table>
        <p><span id="rowsCount"></span> <input type="button" value="上一页" onclick="load(page - 1)" /> <input type="button" value="下一页" onclick="load(page + 1)" /></p>
        <script>
            function load(p) {
                page = Math.max(p, 1);
                ajaxGet("AreaMonitor.ashx?action=userlist&limit=20&page=" + page + query(["city", "sereaKwd", "status", "createDate", "payStatus"]), function (res) {
                    showRows("rows", res, [["Name", "姓名"], ["Mobile", "手机"], ["City", "城市"], ["Area", "区域"], ["DistributionRange", "配送范围（公里）"],
                        ["Status", "状态", function (v) { return { 1: "申请中", 2: "已通过", 3: "已停用" }[v] || v; }], ["PayStatus", "押金", function (v) { return v === 1 ? "已缴" : "未缴"; }],
                        ["DisableWithdraw", "禁止提现", yn], ["Remark", "备注"], ["CreateTime", "申请时间"]],
                        function (r) {
                            var u = "'" + r.UserId + "'";
                            return link("通过", "act('changestatus', " + u + ", { status: 2 })") + link("停用", "act('changestatus', " + u + ", { status: 3 })")
                                + link("备注", "remark(" + u + ")") + link("检查区域冲突", "conflict(" + u + ")")
                                + (r.DisableWithdraw ? link("取消禁止提现", "act('cleardisablewithdraw', " + u + ", {})") : link("禁止提现", "act('setdisablewithdraw', " + u + ", {})"))
                                + "<a href=\"AreaMonitorPanel.aspx?userId=" + r.UserId + "\">面板</a> <a href=\"AreaMonitorUserData.aspx?userId=" + r.UserId + "\">区域订单</a> "
                                + "<a href=\"AreaMonitorMap.aspx?userId=" + r.UserId + "\">划定区域</a>";
                        });
                });
            }
            function act(action, userId, data) {
                data.action = action;
                data.userId = userId;
                ajaxPost("AreaMonitor.ashx", data, function () { load(page); });
            }
            function remark(userId) {
                var text = prompt("备注");
                if (text !== null) act("remark", userId, { remark: text });
            }
            function conflict(userId) {
                ajaxGet("AreaMonitor.ashx?action=checkareaisconflict&userId=" + encodeURIComponent(userId), function (res) { alert(res.msg || "没有区域冲突"); });
            }
            loadCities("city", function () { load(1); });
        </script>
    </form>
</body>
</html>
