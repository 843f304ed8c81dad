<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.enterprise.EnterpriseCooperation_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>企业合作申请</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>企业合作申请</h2>
        <div id="floatHead" runat="server" visible="false"></div>
        <p>
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按城市" />
            <select id="selCity" runat="server" visible="false"></select>
            <select onchange="document.getElementById('hfCity').value=this.value"><option value="">城市</option><% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(2)) { %><option <%= c.name == hfCity.Value ? "selected" : "" %>><%: c.name %></option><% } %></select>
            <asp:HiddenField ID="hfCity" runat="server" /><asp:HiddenField ID="hfId" runat="server" />
            <asp:TextBox ID="txtKey" runat="server" placeholder="企业名称" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>企业名称</th><th>城市</th><th>状态</th><th>申请时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("city") %></td>
                        <td><%# GetFeedBackStatusName(Eval("status").ToString()) %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><%# Eval("status").ToString() == "1" ? "" : "<a href=\"javascript:act('action=lockenterprisecooperation&id=" + Eval("id") + "')\">处理</a>" %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
