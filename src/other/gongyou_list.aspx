<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.gongyou_list" %>
<%@ Import Namespace="System.Linq" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>工友申请</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/user/worker_region.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>工友申请</h2>
        <asp:HiddenField ID="hidValue" runat="server" />
        <p>
            <asp:LinkButton ID="btnDelete" runat="server" OnClientClick="return confirm('确认删除选中的记录吗？')" OnClick="btnDelele_Click">删除</asp:LinkButton>
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按地区" />
            <select id="selProvince" runat="server"><option value="">省</option></select>
            <select id="selCity" runat="server"><option value="">市</option></select>
            <select id="selVil" runat="server"><option value="">区</option></select>
            <asp:HiddenField ID="hfProvince" runat="server" /><asp:HiddenField ID="hfCity" runat="server" /><asp:HiddenField ID="hfVillage" runat="server" />
            <asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="hfVid" runat="server" />
        </p>
        <p>
            申请时间 <asp:TextBox ID="txtStar" runat="server" Width="90" /> - <asp:TextBox ID="txtEnd" runat="server" Width="90" />
            工人姓名/手机 <asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
        </p>
        <p id="totals">申请数：<%= totalFriendCount %> 工人数：<%= totalUserWorkerCount %> 会员工人数：<%= totalVipWorkerCount %></p>
        <table id="list" border="1">
            <tr><th>选择</th><th>申请人</th><th>工友</th><th>省</th><th>市</th><th>区</th><th>状态</th><th>会员情况</th><th>申请时间</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(GetUserName(Eval("userId"), 3))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(GetUserName(Eval("friendId"), 3))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("province"))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("city"))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("village"))) %></td>
                        <td><%# Convert.ToInt32(Eval("status")) == 1 ? "已同意" : "待同意" %></td>
                        <td><%# GetAreaName(Eval("userId"), Eval("createTime")) %><%# GetBuyVipInfo(Eval("userId"), "3") %></td>
                        <td><%# Eval("createTime") %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
    <script>regionInit(<%= Newtonsoft.Json.JsonConvert.SerializeObject(new RENVENIX.Content.Service.CityService().GetList().Select(c => new object[] { c.id, c.name, c.pid, c.level })) %>);</script>
</body>
</html>
