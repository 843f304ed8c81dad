<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.usertbl_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>招聘方列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>招聘方列表</h2>
        <p><a href="usertblAddOrder_edit.aspx">发布招聘</a></p>
        <p>
            <asp:DropDownList ID="ddlBaseInfoStatus" runat="server"><asp:ListItem Value="-1">基础信息</asp:ListItem><asp:ListItem Value="0">未审核</asp:ListItem><asp:ListItem Value="1">已通过</asp:ListItem><asp:ListItem Value="2">未通过</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlBondStatus" runat="server"><asp:ListItem Value="-1">保证金</asp:ListItem><asp:ListItem Value="0">未缴</asp:ListItem><asp:ListItem Value="1">已缴</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlTrainStatus" runat="server"><asp:ListItem Value="-1">培训</asp:ListItem><asp:ListItem Value="0">未培训</asp:ListItem><asp:ListItem Value="1">已培训</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlPass" runat="server"><asp:ListItem Value="-1">认证</asp:ListItem><asp:ListItem Value="0">未认证</asp:ListItem><asp:ListItem Value="1">已认证</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlSkillPass" runat="server"><asp:ListItem Value="-1">技能</asp:ListItem><asp:ListItem Value="0">未通过</asp:ListItem><asp:ListItem Value="1">已通过</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlWorkertype" runat="server" />
            <asp:DropDownList ID="ddlWorkerLeavel" runat="server" />
            <span id="ddlCarType1" runat="server"><asp:DropDownList ID="ddlCarType" runat="server" /></span>
            <asp:DropDownList ID="ddlWorkerOrderCounts" runat="server"><asp:ListItem Value="-1">排序</asp:ListItem><asp:ListItem Value="3">最近活跃在前</asp:ListItem><asp:ListItem Value="4">最早活跃在前</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlLock" runat="server"><asp:ListItem Value="-1">启用状态</asp:ListItem><asp:ListItem Value="0">启用</asp:ListItem><asp:ListItem Value="1">禁用</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddValidateStatus" runat="server"><asp:ListItem Value="-1">验证状态</asp:ListItem><asp:ListItem Value="1">待验证</asp:ListItem><asp:ListItem Value="2">验证通过</asp:ListItem><asp:ListItem Value="3">验证不通过</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddIsValidate" runat="server"><asp:ListItem Value="-1">是否上传</asp:ListItem><asp:ListItem Value="1">已上传</asp:ListItem><asp:ListItem Value="0">未上传</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddIsBlock" runat="server"><asp:ListItem Value="-1">是否冻结</asp:ListItem><asp:ListItem Value="1">冻结</asp:ListItem><asp:ListItem Value="0">正常</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddIsVipUser" runat="server"><asp:ListItem Value="-1">会员</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList>
        </p>
        <p>
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按地区" />
            <select id="selProvince" runat="server" onchange="document.getElementById('hfProvince').value=this.value"></select>
            <select id="selCity" runat="server" onchange="document.getElementById('hfCity').value=this.value"></select>
            <select id="selVil" runat="server" onchange="document.getElementById('hfVillage').value=this.value"></select>
            <asp:HiddenField ID="hfProvince" runat="server" /><asp:HiddenField ID="hfCity" runat="server" /><asp:HiddenField ID="hfVillage" runat="server" />
            <asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="hfVid" runat="server" />
            注册时间 <asp:TextBox ID="txtStar" runat="server" placeholder="开始日期" /> - <asp:TextBox ID="txtEnd" runat="server" placeholder="结束日期" />
            近 <asp:DropDownList ID="ddlRecentDay" runat="server"><asp:ListItem Value="">天数</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>15</asp:ListItem><asp:ListItem>30</asp:ListItem></asp:DropDownList>
            天单量≥ <asp:TextBox ID="txtNum" runat="server" Width="40" />
            <asp:CheckBox ID="cbvip" runat="server" Text="会员" />
            <asp:TextBox ID="txtKey" runat="server" placeholder="姓名或手机" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出本页" OnClick="btnExport_Click" />
            <asp:Button ID="btnExportAll" runat="server" Text="导出全部" OnClick="btnExportAll_Click" />
            <asp:Button ID="btnReshedWorkerLeavel" runat="server" Text="刷新等级" OnClick="btnReshedWorkerLeavel_Click" />
        </p>
        <table id="users" border="1" cellspacing="0" cellpadding="4">
            <tr><th>姓名</th><th>手机</th><th>城市</th><th>公司</th><th>服务内容</th><th>注册时间</th><th>最近活跃</th><th>状态</th><th>操作</th></tr>
            <% foreach (var u in workerList) { %>
            <tr><td><%= u.name %></td><td><%= u.tel %></td><td><%= u.city %></td><td><%= HttpUtility.HtmlEncode(u.companyName) %></td><td><%= HttpUtility.HtmlEncode(u.serviceContent) %></td>
                <td><%= u.createTime %></td><td><%= u.heartworktime %></td><td><%= GetUserLockName(u.isLock) %></td>
                <td><a href="usertbl_edit.aspx?id=<%= u.id %>">编辑</a></td></tr>
            <% } %>
        </table>
        <p>每页
            <asp:DropDownList ID="ddltxtPageNum" runat="server" onchange="location.href='userlist.aspx?pageSize='+this.value">
                <asp:ListItem>10</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>50</asp:ListItem><asp:ListItem>100</asp:ListItem>
            </asp:DropDownList> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
