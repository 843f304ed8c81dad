<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.userpartner" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>合伙人列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>合伙人列表</h2>
        <p>
            <asp:DropDownList ID="ddlLock" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lbtnLock_Click">
                <asp:ListItem Value="-1">启用状态</asp:ListItem><asp:ListItem Value="0">启用</asp:ListItem><asp:ListItem Value="1">禁用</asp:ListItem>
            </asp:DropDownList>
            推荐单量≥ <asp:TextBox ID="txtAddOrderCount" runat="server" Width="50" />
            下级人数≥ <asp:TextBox ID="txtChildUserCount" runat="server" Width="50" />
            注册时间 <asp:TextBox ID="txtStar" runat="server" placeholder="开始日期" /> - <asp:TextBox ID="txtEnd" runat="server" placeholder="结束日期" />
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按城市" />
            <select id="selProvince" runat="server"></select>
            <select id="selCity" runat="server" onchange="document.getElementById('hfCity').value=this.value">
                <option value="">城市</option><option>北京市</option><option>上海市</option><option>广州市</option><option>深圳市</option><option>杭州市</option>
            </select>
            <asp:HiddenField ID="hfCity" runat="server" /><asp:HiddenField ID="hfId" runat="server" />
            <asp:TextBox ID="txtKey" runat="server" placeholder="姓名或手机" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出本页" OnClick="btnExport_Click" />
            <asp:Button ID="btnExportAll" runat="server" Text="导出全部" OnClick="btnExportAll_Click" />
            <asp:LinkButton ID="btnDelete" runat="server" OnClick="btnDelele_Click" OnClientClick="return confirm('确定删除选中的合伙人？')">删除</asp:LinkButton>
        </p>
        <table border="1" cellspacing="0" cellpadding="4">
            <tr><th>选择</th><th>姓名</th><th>性别</th><th>手机</th><th>城市</th><th>第三方昵称</th><th>完成数</th><th>推荐单量</th><th>注册时间</th><th>状态</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# Eval("name") %></td>
                        <td><%# GetSexName(Convert.ToInt32(Eval("sex"))) %></td>
                        <td><%# Eval("tel") %></td>
                        <td><%# Eval("city") %></td>
                        <td><%# GetThirdPartyName(Eval("id")) %></td>
                        <td><%# GetFinishOrderCount(Eval("id")) %></td>
                        <td><%# GetChildOrderCount(Eval("id")) %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><%# GetUserLockName(Eval("isLock")) %></td>
                        <td><a href="partner_edit.aspx?id=<%# Eval("id") %>">详情</a>
                            <a href="javascript:act('action=lockuserpartner&id=<%# Eval("id") %>&flag=<%# (bool)Eval("isLock") ? 0 : 1 %>')"><%# (bool)Eval("isLock") ? "启用" : "禁用" %></a>
                            <a href="javascript:act('action=benefituser&id=<%# Eval("id") %>&flag=<%# Convert.ToInt32(Eval("channelUser")) == 1 ? 0 : 1 %>')"><%# Convert.ToInt32(Eval("channelUser")) == 1 ? "取消业务员" : "设为业务员" %></a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页
            <asp:DropDownList ID="ddltxtPageNum" runat="server" onchange="location.href='userpartner.aspx?pageSize='+this.value">
                <asp:ListItem>10</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>50</asp:ListItem><asp:ListItem>100</asp:ListItem>
            </asp:DropDownList> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
