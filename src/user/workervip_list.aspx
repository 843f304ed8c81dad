<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.workervip_list" %>
<%@ Import Namespace="System.Linq" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>会员工人列表</title>
    <script src="/admin/js/admin.js"></script>
    <script src="worker_region.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>会员工人列表</h2>
        <p>
            <asp:DropDownList ID="ddlBaseInfoStatus" runat="server"><asp:ListItem Value="-1">基础信息审核</asp:ListItem><asp:ListItem Value="0">未提交</asp:ListItem><asp:ListItem Value="1">审核通过</asp:ListItem><asp:ListItem Value="2">审核不通过</asp:ListItem><asp:ListItem Value="3">待审核</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlBondStatus" runat="server"><asp:ListItem Value="-1">保证金</asp:ListItem><asp:ListItem Value="0">待缴纳</asp:ListItem><asp:ListItem Value="1">已缴纳</asp:ListItem><asp:ListItem Value="2">缴纳失败</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlTrainStatus" runat="server"><asp:ListItem Value="-1">培训</asp:ListItem><asp:ListItem Value="0">待培训</asp:ListItem><asp:ListItem Value="1">已培训</asp:ListItem><asp:ListItem Value="2">培训未通过</asp:ListItem><asp:ListItem Value="3">已通知培训</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlPass" runat="server"><asp:ListItem Value="-1">认证</asp:ListItem><asp:ListItem Value="0">未认证</asp:ListItem><asp:ListItem Value="1">已认证</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlSkillPass" runat="server"><asp:ListItem Value="-1">技能认证</asp:ListItem><asp:ListItem Value="0">待认证</asp:ListItem><asp:ListItem Value="1">认证通过</asp:ListItem><asp:ListItem Value="2">认证失败</asp:ListItem><asp:ListItem Value="3">审核中</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlWorkertype" runat="server" />
            <asp:DropDownList ID="ddlWorkerLeavel" runat="server" />
            <span id="ddlCarType1" runat="server"><asp:DropDownList ID="ddlCarType" runat="server" /></span>
            <asp:DropDownList ID="ddlLock" runat="server"><asp:ListItem Value="-1">锁定</asp:ListItem><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">锁定</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddValidateStatus" runat="server"><asp:ListItem Value="-1">验证状态</asp:ListItem><asp:ListItem Value="1">待验证</asp:ListItem><asp:ListItem Value="2">验证通过</asp:ListItem><asp:ListItem Value="3">验证不通过</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddIsValidate" runat="server"><asp:ListItem Value="-1">是否上传</asp:ListItem><asp:ListItem Value="0">未上传</asp:ListItem><asp:ListItem Value="1">已上传</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddIsBlock" runat="server"><asp:ListItem Value="-1">冻结</asp:ListItem><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">已冻结</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddIsVipUser" runat="server"><asp:ListItem Value="-1">会员</asp:ListItem><asp:ListItem Value="0">非会员</asp:ListItem><asp:ListItem Value="1">会员</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlWorkerOrderCounts" runat="server"><asp:ListItem Value="0">默认排序</asp:ListItem><asp:ListItem Value="1">注册时间降序</asp:ListItem><asp:ListItem Value="2">注册时间升序</asp:ListItem><asp:ListItem Value="3">完成率降序</asp:ListItem><asp:ListItem Value="4">完成率升序</asp:ListItem><asp:ListItem Value="5">年五星率降序</asp:ListItem><asp:ListItem Value="6">年五星率升序</asp:ListItem></asp:DropDownList>
        </p>
        <p>
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按地区" />
            <select id="selProvince" runat="server"><option value="">省</option></select>
            <select id="selCity" runat="server"><option value="">市</option></select>
            <select id="selVil" runat="server"><option value="">区</option></select>
            <asp:HiddenField ID="hfProvince" runat="server" /><asp:HiddenField ID="hfCity" runat="server" /><asp:HiddenField ID="hfVillage" runat="server" />
            <asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="hfVid" runat="server" />
        </p>
        <p>
            关键字 <asp:TextBox ID="txtKey" runat="server" />
            注册时间 <asp:TextBox ID="txtStar" runat="server" Width="90" /> - <asp:TextBox ID="txtEnd" runat="server" Width="90" />
            <asp:DropDownList ID="ddlRecentDay" runat="server"><asp:ListItem Value="">近期有单</asp:ListItem><asp:ListItem Value="7">近7天</asp:ListItem><asp:ListItem Value="15">近15天</asp:ListItem><asp:ListItem Value="30">近30天</asp:ListItem></asp:DropDownList>
            完成率 ≥ <asp:TextBox ID="txtNum" runat="server" Width="40" />% ≤ <asp:TextBox ID="txtNum2" runat="server" Width="40" />%
            <asp:CheckBox ID="cbvip" runat="server" Text="有免费抢单次数" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" />
            <asp:Button ID="btnExportAll" runat="server" Text="全部导出" OnClick="btnExportAll_Click" />
            <asp:Button ID="btnReshedWorkerLeavel" runat="server" Text="重算工人等级" OnClick="btnReshedWorkerLeavel_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>姓名</th><th>手机</th><th>城市</th><th>工种</th><th>注册时间</th><th>基础信息</th><th>保证金</th><th>培训</th><th>认证</th><th>状态</th><th>等级</th><th>完成单</th><th>评分</th><th>完成率</th><th>年五星率</th><th>操作</th></tr>
            <% foreach (var w in workerList) { %>
            <tr><td><%: w.name %></td><td><%: w.tel %></td><td><%: w.city %></td><td><%: GetWorkerName(w.workerType) %></td><td><%= w.createTime %></td>
                <td><%= GetBaseInfoStatus(w.baseInfoStatus) %></td><td><%= GetBondStatus(w.bondStatus) %></td><td><%= GetTrainStatus(w.trainStatus) %></td>
                <td><%= GetUserPassName(w.status) %></td><td><%= GetUserBlockName(w.isBlock) %></td><td><%: GetWorkerLeavel(w.id) %></td>
                <td><%= GetFinishedCount(w.id.ToString()) %></td><td><%= GetWorkerScore(w.id) %></td><td><%= w.completeRate %></td><td><%= w.yearFiveStarRate %></td>
                <td><a href="worker_edit.aspx?id=<%= w.id %>&city=<%= HttpUtility.UrlEncode(w.city) %>">编辑</a>
                    <a href="<%= w.isBlock ? "promotWorker_them" : "promotWorker_tip" %>.aspx?id=<%= w.id %>"><%= w.isBlock ? "解冻" : "冻结" %></a>
                    <a href="workerMsg.aspx?id=<%= HttpUtility.UrlEncode(w.city) %>">推送本城市</a>
                    <a href="javascript:act('action=lockcontact&id=<%= w.id %>&flag=<%= w.isLock ? 0 : 1 %>')"><%= w.isLock ? "解锁" : "锁定" %></a></td></tr>
            <% } %>
        </table>
        <p>
            每页 <asp:DropDownList ID="ddltxtPageNum" runat="server" onchange="location.href='workervip_list.aspx?pageSize='+this.value"><asp:ListItem Value="10">10</asp:ListItem><asp:ListItem Value="20">20</asp:ListItem><asp:ListItem Value="30">30</asp:ListItem><asp:ListItem Value="50">50</asp:ListItem><asp:ListItem Value="100">100</asp:ListItem></asp:DropDownList> 条
            <div id="PageContent" runat="server"></div>
        </p>
    </form>
    <script>regionInit(<%= Newtonsoft.Json.JsonConvert.SerializeObject(new RENVENIX.Content.Service.CityService().GetList().Select(c => new object[] { c.id, c.name, c.pid, c.level })) %>);</script>
</body>
</html>
