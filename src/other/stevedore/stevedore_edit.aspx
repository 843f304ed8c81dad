<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.stevedore.stevedore_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>搬运工信息</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hfId" runat="server" />
        <h2>搬运工信息：<%= HttpUtility.HtmlEncode(Stevedore.name) %> <%= HttpUtility.HtmlEncode(Stevedore.tel) %></h2>
        <p><%= Logo %> 头像图片：<asp:TextBox ID="txtPictureId" runat="server" Width="300" /> 套餐：<%= strPackage %></p>
        <p>姓名：<asp:TextBox ID="txtDriverName" runat="server" /> 新密码：<asp:TextBox ID="txtPwd" runat="server" TextMode="Password" /></p>
        <p>身份证：<%= imgIdCard %><asp:TextBox ID="txtimgIdCard" runat="server" Width="300" /></p>
        <p>手持身份证：<%= imgIdCardInHand %><asp:TextBox ID="txtImgIdCardInHand" runat="server" Width="300" /></p>
        <p>健康证：<%= imgHealthCard %><asp:TextBox ID="txtImgHealthCard" runat="server" Width="300" /></p>
        <p>账号状态：<asp:RadioButtonList ID="rbLock" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">禁用</asp:ListItem></asp:RadioButtonList></p>
        <p>认证：<asp:RadioButtonList ID="rbStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">未认证</asp:ListItem><asp:ListItem Value="1">已认证</asp:ListItem></asp:RadioButtonList>
            说明：<asp:TextBox ID="txtStatus" runat="server" /></p>
        <p>资料审核：<asp:RadioButtonList ID="rbBaseInfoStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">未提交</asp:ListItem><asp:ListItem Value="1">审核通过</asp:ListItem><asp:ListItem Value="2">审核不通过</asp:ListItem><asp:ListItem Value="3">待审核</asp:ListItem></asp:RadioButtonList>
            原因：<asp:TextBox ID="txtBaseInfoStatus" runat="server" />
            <asp:ListBox ID="ListBoxBaseInfoStatus" runat="server" Rows="1"><asp:ListItem Value="">常用原因</asp:ListItem><asp:ListItem>审核通过</asp:ListItem><asp:ListItem>照片不清晰，请重新上传</asp:ListItem><asp:ListItem>证件信息不符</asp:ListItem></asp:ListBox></p>
        <p>保证金：<asp:RadioButtonList ID="rbBondStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">待缴纳</asp:ListItem><asp:ListItem Value="1">已缴纳</asp:ListItem><asp:ListItem Value="2">缴纳失败</asp:ListItem></asp:RadioButtonList>
            <asp:CheckBox ID="cbxUpdateBondStatus" runat="server" Text="修改保证金状态" /> 说明：<asp:TextBox ID="txtBondStatus" runat="server" /></p>
        <p>培训：<asp:RadioButtonList ID="rbTrainStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">待培训</asp:ListItem><asp:ListItem Value="1">已培训</asp:ListItem><asp:ListItem Value="2">培训未通过</asp:ListItem><asp:ListItem Value="3">已通知培训</asp:ListItem></asp:RadioButtonList>
            说明：<asp:TextBox ID="txtTrainStatus" runat="server" /></p>
        <p>白名单：<asp:RadioButtonList ID="rbAddWhiteList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rbAddWhiteList_SelectedIndexChanged1"><asp:ListItem Value="1">加入</asp:ListItem><asp:ListItem Value="2">不加入</asp:ListItem></asp:RadioButtonList>
            黑名单：<asp:RadioButtonList ID="rbAddBlackList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rbAddBlackList_SelectedIndexChanged"><asp:ListItem Value="1">加入</asp:ListItem><asp:ListItem Value="2">不加入</asp:ListItem></asp:RadioButtonList></p>
        <p>提现账户：<asp:TextBox ID="BondAccount" runat="server" ReadOnly="true" /> 解绑原因：<asp:TextBox ID="txtRemoveAccount" runat="server" />
            <asp:Button ID="btnRemoveAccount" runat="server" Text="解除绑定" OnClick="btnRemoveAccount_Click" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="stevedore_list.aspx">返回列表</a></p>
        <h3>订单</h3>
        <table id="orders" border="1"><tr><th>订单号</th><th>城市</th><th>状态</th><th>金额</th><th>下单时间</th></tr>
            <% foreach (var o in OrderList) { %><tr><td><%= o.orderNo %></td><td><%= o.areaName %></td><td><%= GetOrderStatusName(o.status, o.cancelStatus) %></td><td><%= o.totalAmount %></td><td><%= o.createTime %></td></tr><% } %></table>
        <div id="PageContent" runat="server"></div>
        <h3>提现</h3>
        <table id="withdraws" border="1"><tr><th>金额</th><th>账户</th><th>审核</th><th>转账</th><th>时间</th></tr>
            <% foreach (var w in WithdrawList) { %><tr><td><%= w.amount %></td><td><%= w.bankName %> <%= w.bankNo %></td><td><%= GetApplyName(w.applyStatus.ToString()) %></td><td><%= GetDealName(w.dealStatus.ToString()) %></td><td><%= w.createTime %></td></tr><% } %></table>
        <div id="page2" runat="server"></div>
    </form>
</body>
</html>
