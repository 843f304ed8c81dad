<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.stevedore.stevedore_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>搬运工列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>搬运工列表</h2>
        <asp:HiddenField ID="hfCity" runat="server" Value="0" />
        <asp:HiddenField ID="hfId" runat="server" />
        <p>
            <asp:DropDownList ID="ddlBaseInfoStatus" runat="server"><asp:ListItem Value="-1">资料审核</asp:ListItem><asp:ListItem Value="0">未提交</asp:ListItem><asp:ListItem Value="1">审核通过</asp:ListItem><asp:ListItem Value="2">审核不通过</asp:ListItem><asp:ListItem Value="3">待审核</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlBondStatus" runat="server"><asp:ListItem Value="-1">保证金</asp:ListItem><asp:ListItem Value="0">待缴纳</asp:ListItem><asp:ListItem Value="1">已缴纳</asp:ListItem><asp:ListItem Value="2">缴纳失败</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlTrainStatus" runat="server"><asp:ListItem Value="-1">培训</asp:ListItem><asp:ListItem Value="0">待培训</asp:ListItem><asp:ListItem Value="1">已培训</asp:ListItem><asp:ListItem Value="2">培训未通过</asp:ListItem><asp:ListItem Value="3">已通知培训</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlPass" runat="server"><asp:ListItem Value="-1">认证</asp:ListItem><asp:ListItem Value="0">未认证</asp:ListItem><asp:ListItem Value="1">已认证</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlLock" runat="server"><asp:ListItem Value="-1">启用状态</asp:ListItem><asp:ListItem Value="0">启用</asp:ListItem><asp:ListItem Value="1">禁用</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlCarType" runat="server"><asp:ListItem Value="-1">车型</asp:ListItem><asp:ListItem Value="1">面包车</asp:ListItem><asp:ListItem Value="2">金杯</asp:ListItem><asp:ListItem Value="3">厢货</asp:ListItem></asp:DropDownList>
        </p>
        <p><asp:CheckBox ID="isCheckArea" runat="server" Text="按城市" />
            <select id="selCity" runat="server" visible="false" />
            <select id="city" onchange="document.getElementById('hfCity').value=this.value"><option value="0">城市</option><% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(2)) { %><option value="<%= c.id %>"><%= c.name %></option><% } %></select>
            <script>document.getElementById('city').value = document.getElementById('hfCity').value || '0';</script>
            注册时间：<asp:TextBox ID="txtStar" runat="server" Width="100" /> - <asp:TextBox ID="txtEnd" runat="server" Width="100" />
            姓名/手机：<asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" /></p>
        <table id="list" border="1">
            <tr><th>姓名</th><th>手机</th><th>城市</th><th>资料审核</th><th>保证金</th><th>培训</th><th>认证</th><th>状态</th><th>注册时间</th><th>操作</th></tr>
            <% foreach (var s in stevedoreList) { %>
            <tr><td><%= HttpUtility.HtmlEncode(s.name) %></td><td><%= HttpUtility.HtmlEncode(s.tel) %></td><td><%= HttpUtility.HtmlEncode(s.city) %></td>
                <td><%= GetBaseInfoStatus(s.baseInfoStatus) %></td><td><%= GetBondStatus(s.bondStatus) %></td><td><%= GetTrainStatus(s.trainStatus) %></td>
                <td><%= GetUserPassName(s.status) %></td><td><%= GetUserLockName(s.isLock) %></td><td><%= s.createTime.ToString("yyyy-MM-dd HH:mm") %></td>
                <td><a href="stevedore_edit.aspx?id=<%= s.id %>">编辑</a></td></tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
