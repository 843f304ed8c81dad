<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.enterprise.enterprisesetting_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>企业账户</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>企业账户</h2>
        <dl id="Dl1" runat="server">
            <dd>企业名称：<asp:TextBox ID="txtName" runat="server" /> <asp:Label ID="labName" runat="server" Text="*必填" /></dd>
            <dd>信用代码：<asp:TextBox ID="txtCode" runat="server" /> <asp:Label ID="labCode" runat="server" Text="*统一社会信用代码" /></dd>
            <dd>营业执照：<asp:TextBox ID="txtPictureId" runat="server" placeholder="图片地址" />
                <span id="img" runat="server"><% if (!string.IsNullOrEmpty(imgLicense)) { %><img src="<%: imgLicense %>" height="60" alt="营业执照" /><% } %></span></dd>
            <dd>管理员：<asp:TextBox ID="txtAdminName" runat="server" /> <asp:Label ID="labAdminName" runat="server" Text="*管理员姓名" /></dd>
            <dd>管理员电话：<asp:TextBox ID="txtAdminTel" runat="server" /> <asp:Label ID="labAdminTel" runat="server" Text="*管理员手机" /></dd>
            <dd>邀请码：<asp:TextBox ID="txtInviteCode" runat="server" /> <asp:Label ID="labInviteCode" runat="server" Text="*员工注册用" /></dd>
            <dd>联系人：<asp:TextBox ID="txtChargeName" runat="server" /> <asp:Label ID="labChargeName" runat="server" Text="*联系人姓名" /></dd>
            <dd>联系电话：<asp:TextBox ID="txtChargeTel" runat="server" /> <asp:Label ID="labChargeTel" runat="server" Text="*联系人电话" /></dd>
            <dd>余额：<asp:TextBox ID="txtAmount" runat="server" ReadOnly="true" /> <asp:Label ID="labAmount" runat="server" Text="0元" /></dd>
            <dd>订单数：<asp:TextBox ID="txtOrderCount" runat="server" ReadOnly="true" /> <asp:Label ID="labOrderCount" runat="server" Text="0" /></dd>
            <dd>员工数：<asp:TextBox ID="txtPeopleCount" runat="server" ReadOnly="true" /> <asp:Label ID="labPeopleCount" runat="server" Text="0" /></dd>
        </dl>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /> <a href="enterprisesetting_list.aspx">返回列表</a></p>
        <% if (action != "add") { %>
        <h3>员工 <a href="enterpriseusersetting_list.aspx?id=<%: id %>">添加员工</a></h3>
        <table id="users" border="1">
            <tr><th>姓名</th><th>手机</th><th>注册时间</th><th>企业订单</th><th>状态</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("tel") %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><%# GetUserOrderCount(Eval("id")) %></td>
                        <td><%# (bool)Eval("isLock") ? "禁用" : "启用" %></td>
                        <td>
                            <a href="javascript:act('action=lockcampanyuser&id=<%# Eval("id") %>&status=<%# (bool)Eval("isLock") ? 1 : 0 %>')"><%# (bool)Eval("isLock") ? "启用" : "禁用" %></a>
                            <a href="javascript:if (confirm('确认解除该员工与企业的绑定吗？')) act('action=contractcampanyuser&id=<%# Eval("id") %>')">解除绑定</a>
                        </td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <div id="pageUser" runat="server"></div>

        <h3>企业订单</h3>
        <p>
            <span id="ddlCar1" runat="server"><asp:DropDownList ID="ddlCar" runat="server" /></span>
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按城市" />
            <select id="selCity" runat="server" visible="false"></select>
            <select onchange="document.getElementById('hfCity').value=this.value"><option value="">城市</option><% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(2)) { %><option value="<%= c.id %>" <%= c.id.ToString() == hfCity.Value ? "selected" : "" %>><%: c.name %></option><% } %></select>
            <asp:HiddenField ID="hfCity" runat="server" /><asp:HiddenField ID="hfId" runat="server" />
            <asp:TextBox ID="txtStar" runat="server" placeholder="开始日期" /> - <asp:TextBox ID="txtEnd" runat="server" placeholder="结束日期" />
            <asp:TextBox ID="txtKey" runat="server" placeholder="司机姓名" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
        </p>
        <table id="orders" border="1">
            <tr><th>订单编号</th><th>地区</th><th>客户</th><th>司机</th><th>用车类型</th><th>始发地</th><th>目的地</th><th>下单时间</th><th>金额</th><th>状态</th></tr>
            <% foreach (var o in OrderList) { %>
            <tr><td><%: o.orderNo %></td><td><%: o.areaName %></td><td><%: o.yhName %></td><td><%: o.grName %></td><td><%= GetCarName(o.grType) %></td>
                <td><%: o.startAddress %></td><td><%: o.endAddress %></td><td><%= o.createTime.ToString("yyyy-MM-dd HH:mm") %></td><td><%= o.totalAmount %></td>
                <td><%= GetOrderStatusName(o.status, o.cancelStatus) %></td></tr>
            <% } %>
        </table>
        <div id="PageContent" runat="server"></div>
        <% } %>
    </form>
</body>
</html>
