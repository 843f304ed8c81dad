<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.driver_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>司机列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机列表</h2>
        <asp:HiddenField ID="hfProvince" runat="server" />
        <asp:HiddenField ID="hfCity" runat="server" />
        <asp:HiddenField ID="hfVillage" runat="server" />
        <asp:HiddenField ID="hfId" runat="server" />
        <asp:HiddenField ID="hfVid" runat="server" />
        <p>
            <asp:DropDownList ID="ddlQuality" runat="server"><asp:ListItem Value="-1">司机类型</asp:ListItem><asp:ListItem Value="0">普通</asp:ListItem><asp:ListItem Value="1">严选</asp:ListItem><asp:ListItem Value="2">自营</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlWorkStatus" runat="server"><asp:ListItem Value="-1">出车状态</asp:ListItem><asp:ListItem Value="0">收车</asp:ListItem><asp:ListItem Value="1">出车</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlServiceStatus" runat="server"><asp:ListItem Value="-1">服务费</asp:ListItem><asp:ListItem Value="0">未缴纳</asp:ListItem><asp:ListItem Value="1">已缴纳</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlSettledStatus" runat="server"><asp:ListItem Value="-1">认证费</asp:ListItem><asp:ListItem Value="0">未缴纳</asp:ListItem><asp:ListItem Value="1">已缴纳</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlBaseInfoStatus" runat="server"><asp:ListItem Value="-1">资料审核</asp:ListItem><asp:ListItem Value="0">未提交</asp:ListItem><asp:ListItem Value="1">审核通过</asp:ListItem><asp:ListItem Value="2">审核不通过</asp:ListItem><asp:ListItem Value="3">待审核</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlBondStatus" runat="server"><asp:ListItem Value="-1">保证金</asp:ListItem><asp:ListItem Value="0">待缴纳</asp:ListItem><asp:ListItem Value="1">已缴纳</asp:ListItem><asp:ListItem Value="2">缴纳失败</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlTrainStatus" runat="server"><asp:ListItem Value="-1">培训</asp:ListItem><asp:ListItem Value="0">待培训</asp:ListItem><asp:ListItem Value="1">已培训</asp:ListItem><asp:ListItem Value="2">培训未通过</asp:ListItem><asp:ListItem Value="3">已通知培训</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlPass" runat="server"><asp:ListItem Value="-1">认证</asp:ListItem><asp:ListItem Value="0">未认证</asp:ListItem><asp:ListItem Value="1">已认证</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlLock" runat="server"><asp:ListItem Value="-1">锁定</asp:ListItem><asp:ListItem Value="0">未锁定</asp:ListItem><asp:ListItem Value="1">已锁定</asp:ListItem></asp:DropDownList>
            <span id="ddlCarType1" runat="server"><asp:DropDownList ID="ddlCarType" runat="server" /></span>
            <asp:DropDownList ID="ddlDriverLeavel" runat="server" />
            <asp:DropDownList ID="ddValidateStatus" runat="server"><asp:ListItem Value="-1">车贴验证</asp:ListItem><asp:ListItem Value="0">无图片</asp:ListItem><asp:ListItem Value="1">待验证</asp:ListItem><asp:ListItem Value="2">验证通过</asp:ListItem><asp:ListItem Value="3">验证不通过</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddIsValidate" runat="server"><asp:ListItem Value="-1">车贴上传</asp:ListItem><asp:ListItem Value="0">未上传</asp:ListItem><asp:ListItem Value="1">已上传</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlInviteDriver" runat="server"><asp:ListItem Value="-1">邀请司机</asp:ListItem><asp:ListItem Value="0">未邀请</asp:ListItem><asp:ListItem Value="1">邀请1人以上</asp:ListItem><asp:ListItem Value="5">邀请5人以上</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddIsBlock" runat="server"><asp:ListItem Value="-1">冻结</asp:ListItem><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">冻结</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlDriverOrderCounts" runat="server"><asp:ListItem Value="0">按注册时间</asp:ListItem><asp:ListItem Value="1">总收入从高到低</asp:ListItem><asp:ListItem Value="2">总收入从低到高</asp:ListItem></asp:DropDownList>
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
            <asp:Button ID="btnReshedDriverLeavel" runat="server" Text="刷新推送等级" OnClick="btnReshedDriverLeavel_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>姓名</th><th>手机</th><th>城市</th><th>车型</th><th>车牌号</th><th>资料审核</th><th>保证金</th><th>培训</th><th>认证</th><th>车贴</th><th>状态</th><th>完成单数</th><th>推送等级</th><th>评分</th><th>总收入</th><th>注册时间</th><th>操作</th></tr>
            <% foreach (var d in driverList) { %>
            <tr>
                <td><%= d.name %></td>
                <td><%= d.tel %></td>
                <td><%= d.city %></td>
                <td><%= GetCarName(d.carType) %></td>
                <td><%= d.carNo %></td>
                <td><%= GetBaseInfoStatus(d.baseInfoStatus) %></td>
                <td><%= GetBondStatus(d.bondStatus) %></td>
                <td><%= GetTrainStatus(d.trainStatus) %></td>
                <td><%= GetUserPassName(d.status) %></td>
                <td><%= GetDriverValidate(d.validateStatus) %> / <%= GetIsValidate(d.isValidate) %></td>
                <td><%= GetUserBlockName(d.isBlock) %></td>
                <td><%= GetFinishedCount(d.id.ToString()) %></td>
                <td><%= GetDriverLeavel(d.id) %></td>
                <td><%= GetDriverScore(d.id) %></td>
                <td><%= d.totalAmount %></td>
                <td><%= d.createTime.ToString("yyyy-MM-dd HH:mm") %></td>
                <td><a href="driver_edit.aspx?id=<%= d.id %>&action=show">查看</a>
                    <a href="driver_edit.aspx?id=<%= d.id %>&city=<%= Server.UrlEncode(d.city) %>">编辑</a>
                    <a href="driverMsg.aspx?id=<%= Server.UrlEncode(d.city) %>">推送本城</a>
                    <% if (d.isBlock) { %><a href="promot_them.aspx?id=<%= d.id %>">解冻</a><% } else { %><a href="promot_tip.aspx?id=<%= d.id %>">冻结</a><% } %>
                    <a href="javascript:act('action=lockdrivercontact&id=<%= d.id %>&flag=<%= d.isLock ? 0 : 1 %>')"><%= d.isLock ? "解锁" : "锁定" %></a></td>
            </tr>
            <% } %>
        </table>
        <p>每页 <asp:DropDownList ID="ddltxtPageNum" runat="server" onchange="location.href='driver_list.aspx?pageSize='+this.value">
            <asp:ListItem>10</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>50</asp:ListItem><asp:ListItem>100</asp:ListItem></asp:DropDownList> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
