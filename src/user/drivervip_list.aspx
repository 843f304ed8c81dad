<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.drivervip_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>会员司机列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>会员司机列表</h2>
        <asp:HiddenField ID="hfProvince" runat="server" />
        <asp:HiddenField ID="hfCity" runat="server" />
        <asp:HiddenField ID="hfVillage" runat="server" />
        <asp:HiddenField ID="hfId" runat="server" />
        <asp:HiddenField ID="hfVid" runat="server" />
        <p>
            <asp:DropDownList ID="ddlBaseInfoStatus" runat="server"><asp:ListItem Value="-1">资料审核</asp:ListItem><asp:ListItem Value="0">未提交</asp:ListItem><asp:ListItem Value="1">审核通过</asp:ListItem><asp:ListItem Value="2">审核不通过</asp:ListItem><asp:ListItem Value="3">待审核</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlBondStatus" runat="server"><asp:ListItem Value="-1">保证金</asp:ListItem><asp:ListItem Value="0">待缴纳</asp:ListItem><asp:ListItem Value="1">已缴纳</asp:ListItem><asp:ListItem Value="2">缴纳失败</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlTrainStatus" runat="server"><asp:ListItem Value="-1">培训</asp:ListItem><asp:ListItem Value="0">待培训</asp:ListItem><asp:ListItem Value="1">已培训</asp:ListItem><asp:ListItem Value="2">培训未通过</asp:ListItem><asp:ListItem Value="3">已通知培训</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlPass" runat="server"><asp:ListItem Value="-1">认证</asp:ListItem><asp:ListItem Value="0">未认证</asp:ListItem><asp:ListItem Value="1">已认证</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlLock" runat="server"><asp:ListItem Value="-1">锁定</asp:ListItem><asp:ListItem Value="0">未锁定</asp:ListItem><asp:ListItem Value="1">已锁定</asp:ListItem></asp:DropDownList>
            <span id="ddlCarType1" runat="server"><asp:DropDownList ID="ddlCarType" runat="server" /></span>
            <asp:DropDownList ID="ddValidateStatus" runat="server"><asp:ListItem Value="-1">车贴验证</asp:ListItem><asp:ListItem Value="0">无图片</asp:ListItem><asp:ListItem Value="1">待验证</asp:ListItem><asp:ListItem Value="2">验证通过</asp:ListItem><asp:ListItem Value="3">验证不通过</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddIsValidate" runat="server"><asp:ListItem Value="-1">车贴上传</asp:ListItem><asp:ListItem Value="0">未上传</asp:ListItem><asp:ListItem Value="1">已上传</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddIsBlock" runat="server"><asp:ListItem Value="-1">冻结</asp:ListItem><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">冻结</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlWorkertype" runat="server" />
            <asp:DropDownList ID="ddlSkillPass" runat="server"><asp:ListItem Value="-1">技能认证</asp:ListItem><asp:ListItem Value="0">待认证</asp:ListItem><asp:ListItem Value="1">审核通过</asp:ListItem><asp:ListItem Value="2">认证失败</asp:ListItem><asp:ListItem Value="3">审核中</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlWorkerLeavel" runat="server" />
            <asp:DropDownList ID="ddIsVipUser" runat="server"><asp:ListItem Value="-1">会员</asp:ListItem><asp:ListItem Value="0">非会员</asp:ListItem><asp:ListItem Value="1">会员</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlRecentDay" runat="server"><asp:ListItem Value="0">近期接单</asp:ListItem><asp:ListItem Value="7">近7天</asp:ListItem><asp:ListItem Value="30">近30天</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlWorkerOrderCounts" runat="server"><asp:ListItem Value="0">排序</asp:ListItem><asp:ListItem Value="1">注册时间从新到旧</asp:ListItem><asp:ListItem Value="2">注册时间从旧到新</asp:ListItem><asp:ListItem Value="3">完成率从高到低</asp:ListItem><asp:ListItem Value="4">完成率从低到高</asp:ListItem><asp:ListItem Value="5">年五星率从高到低</asp:ListItem><asp:ListItem Value="6">年五星率从低到高</asp:ListItem></asp:DropDownList>
            完成率：<asp:TextBox ID="txtNum" runat="server" Width="40" />% - <asp:TextBox ID="txtNum2" runat="server" Width="40" />%
            <asp:CheckBox ID="cbvip" runat="server" Text="有抢单次数" />
        </p>
        <p>
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按地区" />
            <select id="selProvince" runat="server" visible="false" /><select id="selCity" runat="server" visible="false" /><select id="selVil" runat="server" visible="false" />
            <select onchange="document.getElementById('hfProvince').value=this.value"><option value="-1">省份</option><% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(1)) { %><option value="<%= c.id %>"><%= c.name %></option><% } %></select>
            <select onchange="document.getElementById('hfCity').value=this.value"><option value="-1">城市</option><% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(2)) { %><option value="<%= c.id %>"><%= c.name %></option><% } %></select>
            <select onchange="document.getElementById('hfVillage').value=this.value"><option value="0">区县</option><% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(3)) { %><option value="<%= c.id %>"><%= c.name %></option><% } %></select>
            注册时间：<asp:TextBox ID="txtStar" runat="server" Width="100" /> - <asp:TextBox ID="txtEnd" runat="server" Width="100" />
            关键字：<asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" />
            <asp:Button ID="btnExportAll" runat="server" Text="导出全部" OnClick="btnExportAll_Click" />
            <asp:Button ID="btnReshedWorkerLeavel" runat="server" Text="刷新推送等级" OnClick="btnReshedWorkerLeavel_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>姓名</th><th>手机</th><th>城市</th><th>车型</th><th>资料审核</th><th>保证金</th><th>培训</th><th>车贴</th><th>状态</th><th>抢单次数</th><th>完成单数</th><th>推送等级</th><th>评分</th><th>注册时间</th><th>操作</th></tr>
            <% foreach (var d in workerList) { %>
            <tr>
                <td><%= d.name %></td>
                <td><%= d.tel %></td>
                <td><%= d.city %></td>
                <td><%= GetCarName(d.carType) %></td>
                <td><%= GetBaseInfoStatus(d.baseInfoStatus) %></td>
                <td><%= GetBondStatus(d.bondStatus) %></td>
                <td><%= GetTrainStatus(d.trainStatus) %></td>
                <td><%= GetWorkerValidate(d.validateStatus) %> / <%= GetIsValidate(d.isValidate) %></td>
                <td><%= GetUserBlockName(d.isBlock) %></td>
                <td><%= d.FreeSnapCount %> / <%= d.FreeSnapCount2 %></td>
                <td><%= GetFinishedCount(d.id.ToString()) %></td>
                <td><%= GetWorkerLeavel(d.id) %></td>
                <td><%= GetWorkerScore(d.id) %></td>
                <td><%= d.createTime.ToString("yyyy-MM-dd HH:mm") %></td>
                <td><a href="driver_edit.aspx?id=<%= d.id %>&action=show">查看</a> <a href="driver_edit.aspx?id=<%= d.id %>&city=<%= Server.UrlEncode(d.city) %>">编辑</a></td>
            </tr>
            <% } %>
        </table>
        <p>每页 <asp:DropDownList ID="ddltxtPageNum" runat="server" onchange="location.href='drivervip_list.aspx?pageSize='+this.value">
            <asp:ListItem>10</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>50</asp:ListItem><asp:ListItem>100</asp:ListItem></asp:DropDownList> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
