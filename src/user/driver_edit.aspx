<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.driver_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机信息</title>
    <script src="/admin/js/admin.js"></script>
    <script>
        // The job-check statuses go to the hidden field as "id|status,".
        function jobs() {
            var s = "";
            Array.prototype.forEach.call(document.querySelectorAll("select.jobcheck"), function (c) { s += c.getAttribute("data-id") + "|" + c.value + ","; });
            document.getElementById("jobcheckStr").value = s;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server" onsubmit="jobs()">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:HiddenField ID="hfId" runat="server" />
        <input type="hidden" id="jobcheckStr" runat="server" />
        <h2>司机信息：<%= Driver.name %> <%= Driver.tel %></h2>
        <p><%= Logo %> 头像图片：<asp:TextBox ID="txtPictureId" runat="server" Width="300" /></p>
        <p><%= DriverInviteName %> 推送等级：<%= DriverLevel %> 套餐：<%= strPackage %> 最后操作：<%= lastOperateUser %> <%= lastOperateTime %>
            <button id="btnoperate" runat="server" type="button" onclick="location.href='operationrecord_list.aspx'">操作记录</button></p>
        <p>姓名：<asp:TextBox ID="txtDriverName" runat="server" /> 身份证：<asp:TextBox ID="txtDriverIdCard" runat="server" />
            新密码：<asp:TextBox ID="txtPwd" runat="server" TextMode="Password" /></p>
        <p>注销：<asp:RadioButtonList ID="rbZhuxiao" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">注销</asp:ListItem></asp:RadioButtonList></p>
        <p>车牌号：<asp:TextBox ID="txtDriverCarNo" runat="server" /> 上牌时间：<asp:TextBox ID="txtCarNoCreateTime" runat="server" />
            车辆属性：<asp:CheckBoxList ID="carAttribute" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">自有车</asp:ListItem><asp:ListItem Value="2">租赁车</asp:ListItem></asp:CheckBoxList>
            <asp:CheckBox ID="isCheckSFCarStatus" runat="server" Text="顺丰车" /></p>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
            <p>车型：<asp:DropDownList ID="carTypebin" runat="server" AutoPostBack="true" OnSelectedIndexChanged="carTypebin_SelectedIndexChanged" />
                车型特性：<asp:DropDownList ID="carTypeFeature" runat="server" /></p>
        </ContentTemplate></asp:UpdatePanel>
        <p>驾驶证：<%= imgJiashi %><asp:TextBox ID="txtimgJiashi" runat="server" /> 行驶证：<%= imgXingshi %><asp:TextBox ID="txtimgXingshi" runat="server" />
            车辆照片：<%= imgcarNo %><asp:TextBox ID="txtcarNo" runat="server" /> 保险：<%= imgBaoxian %><asp:TextBox ID="txtimgBaoxian" runat="server" /></p>
        <p>身份证照片：<%= imgIdCard %> 道路运输证：<%= imgRoadTransport %> 45度照片：<%= imgDegreeAngle %></p>
        <p>抢单次数：<asp:TextBox ID="txtFreeSnap" runat="server" Width="50" /> 货运抢单次数：<asp:TextBox ID="txtFreeSnap2" runat="server" Width="50" />
            认证费支付方式：<input type="text" id="settleCount" runat="server" style="width:50px" /></p>
        <p>司机类型：<asp:RadioButtonList ID="rbQuality" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">普通</asp:ListItem><asp:ListItem Value="1">严选</asp:ListItem><asp:ListItem Value="2">自营</asp:ListItem></asp:RadioButtonList>
            服务费：<asp:DropDownList ID="rbServiceStatusQuality" runat="server"><asp:ListItem Value="0">未缴纳</asp:ListItem><asp:ListItem Value="1">已缴纳</asp:ListItem><asp:ListItem Value="2">已退还</asp:ListItem></asp:DropDownList>
            认证费：<asp:DropDownList ID="rbSettledStatus" runat="server"><asp:ListItem Value="0">未缴纳</asp:ListItem><asp:ListItem Value="1">已缴纳</asp:ListItem><asp:ListItem Value="2">缴纳失败</asp:ListItem></asp:DropDownList></p>
        <p>账号状态：<asp:RadioButtonList ID="rbLock" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">冻结</asp:ListItem></asp:RadioButtonList></p>
        <p>认证：<asp:RadioButtonList ID="rbStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">未认证</asp:ListItem><asp:ListItem Value="1">已认证</asp:ListItem></asp:RadioButtonList>
            说明：<asp:TextBox ID="txtStatus" runat="server" /></p>
        <p>资料审核：<asp:RadioButtonList ID="rbBaseInfoStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">未提交</asp:ListItem><asp:ListItem Value="1">审核通过</asp:ListItem><asp:ListItem Value="2">审核不通过</asp:ListItem><asp:ListItem Value="3">待审核</asp:ListItem></asp:RadioButtonList>
            不通过类型：<asp:DropDownList ID="ddlFaildType" runat="server"><asp:ListItem Value="-1">请选择</asp:ListItem><asp:ListItem Value="1">资料不清晰</asp:ListItem><asp:ListItem Value="2">车辆不符</asp:ListItem><asp:ListItem Value="3">其他</asp:ListItem></asp:DropDownList>
            原因：<asp:TextBox ID="txtBaseInfoStatus" runat="server" />
            <asp:ListBox ID="ListBoxBaseInfoStatus" runat="server" Rows="1"><asp:ListItem Value="">常用原因</asp:ListItem><asp:ListItem>审核通过</asp:ListItem><asp:ListItem>照片不清晰，请重新上传</asp:ListItem><asp:ListItem>车辆信息与证件不符</asp:ListItem></asp:ListBox></p>
        <p>保证金：<asp:RadioButtonList ID="rbBondStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">待缴纳</asp:ListItem><asp:ListItem Value="1">已缴纳</asp:ListItem><asp:ListItem Value="2">缴纳失败</asp:ListItem></asp:RadioButtonList>
            <asp:CheckBox ID="cbxUpdateBondStatus" runat="server" Text="修改保证金状态" /> 说明：<asp:TextBox ID="txtBondStatus" runat="server" /></p>
        <p>培训：<asp:RadioButtonList ID="rbTrainStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">待培训</asp:ListItem><asp:ListItem Value="1">已培训</asp:ListItem><asp:ListItem Value="2">培训未通过</asp:ListItem><asp:ListItem Value="3">已通知培训</asp:ListItem></asp:RadioButtonList>
            说明：<asp:TextBox ID="txtTrainStatus" runat="server" /></p>
        <p>白名单：<asp:RadioButtonList ID="rbAddWhiteList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rbAddWhiteList_SelectedIndexChanged1"><asp:ListItem Value="1">加入</asp:ListItem><asp:ListItem Value="2">不加入</asp:ListItem></asp:RadioButtonList>
            黑名单：<asp:RadioButtonList ID="rbAddBlackList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rbAddBlackList_SelectedIndexChanged"><asp:ListItem Value="1">加入</asp:ListItem><asp:ListItem Value="2">不加入</asp:ListItem></asp:RadioButtonList></p>
        <h3>车贴验证（共 <%= HistoryRecord %> 次）</h3>
        <p>样图：<%= imgShowMonth %> <asp:TextBox ID="txtMonthPic" runat="server" Width="300" /> 上传：<%= imgShowUpload %> <%= showHtml %> <asp:TextBox ID="txtDriverUpload" runat="server" Width="300" /></p>
        <p>车贴状态：<asp:RadioButtonList ID="carvarifyState" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">无图片</asp:ListItem><asp:ListItem Value="1">待验证</asp:ListItem><asp:ListItem Value="2">验证通过</asp:ListItem><asp:ListItem Value="3">验证不通过</asp:ListItem></asp:RadioButtonList>
            车贴：<asp:RadioButtonList ID="carState" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">已上传</asp:ListItem><asp:ListItem Value="0">未上传</asp:ListItem></asp:RadioButtonList>
            <a href="car_verify/verify_agree.aspx?id=<%= DriverId %>">验证通过</a> <a href="car_verify/verify_disagree.aspx?id=<%= DriverId %>">验证不通过</a></p>
        <p>提现账户：<asp:TextBox ID="BondAccount" runat="server" ReadOnly="true" /> 解绑原因：<asp:TextBox ID="txtRemoveAccount" runat="server" />
            <asp:Button ID="btnRemoveAccount" runat="server" Text="解除绑定" OnClick="btnRemoveAccount_Click" />
            <asp:Button ID="Button1" runat="server" Text="清除短信记录" OnClick="Button1_Click" /></p>
        <asp:Panel ID="plDriverTotalAmountInfo" runat="server">
            <p>余额：<%= Driver.totalBalance %> 总收入：<%= Driver.totalAmount %>
                金额：<asp:TextBox ID="txtMinus" runat="server" Width="80" /> 原因：<asp:TextBox ID="txtReason" runat="server" />
                <asp:Button ID="btnMinus" runat="server" Text="余额扣款" OnClick="btnMinus_Click" />
                <asp:Button ID="btnBondMinus" runat="server" Text="扣除保证金" OnClick="btnBondMinus_Click" />
                <asp:Button ID="btnSettleMinus" runat="server" Text="退认证费" OnClick="btnSettleMinus_Click" /></p>
        </asp:Panel>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" />
            <asp:Button ID="Button5" runat="server" Text="返回" OnClientClick="location.href='driver_list.aspx'; return false;" />
            <asp:TextBox ID="TextBox1" runat="server" Visible="false" /> <a href="driver_list.aspx">返回列表</a></p>
        <h3>资格证审核</h3>
        <table id="jobs" border="1"><tr><th>证件</th><th>状态</th><th>更新时间</th></tr>
            <% foreach (var j in jobCheckList) { %><tr><td><%= GetPictureHtml(j.picture, 0) %></td>
                <td><select class="jobcheck" data-id="<%= j.id %>"><% foreach (var s in new[] { "0|待认证", "1|审核通过", "2|认证失败", "3|审核中" }) { %><option value="<%= s[0] %>" <%= j.status.ToString() == s.Substring(0, 1) ? "selected" : "" %>><%= s.Substring(2) %></option><% } %></select> <%= j.statusMsg %></td>
                <td><%= j.updateTime %></td></tr><% } %></table>
        <div id="PageContentJob" runat="server"></div>
        <h3>订单</h3>
        <table id="orders" border="1"><tr><th>订单号</th><th>城市</th><th>状态</th><th>金额</th><th>下单时间</th></tr>
            <% foreach (var o in OrderList) { %><tr><td><%= o.orderNo %></td><td><%= o.areaName %></td><td><%= GetOrderStatusName(o.status, o.cancelStatus) %></td><td><%= o.totalAmount %></td><td><%= o.createTime %></td></tr><% } %></table>
        <div id="PageContent" runat="server"></div>
        <h3>提现</h3>
        <table id="withdraws" border="1"><tr><th>金额</th><th>账户</th><th>审核</th><th>转账</th><th>时间</th></tr>
            <% foreach (var w in WithdrawList) { %><tr><td><%= w.amount %></td><td><%= w.bankName %> <%= w.bankNo %></td><td><%= GetApplyName(w.applyStatus.ToString()) %></td><td><%= GetDealName(w.dealStatus.ToString()) %></td><td><%= w.createTime %></td></tr><% } %></table>
        <div id="page2" runat="server"></div>
        <h3>奖励</h3>
        <table id="bonus" border="1"><tr><th>订单号</th><th>星级</th><th>金额</th><th>完成时间</th></tr>
            <% foreach (var b in DriverBonusList) { %><tr><td><%= b.orderNo %></td><td><%= b.evaluateStar %></td><td><%= b.amount %></td><td><%= b.finishedTime %></td></tr><% } %></table>
        <div id="page3" runat="server"></div>
        <h3>冻结记录</h3>
        <table id="blocks" border="1"><tr><th>原因</th><th>时长（小时）</th><th>操作人</th><th>冻结时间</th><th>结束时间</th><th>解冻原因</th></tr>
            <% foreach (var r in UserBlockList) { %><tr><td><%= r.reason %></td><td><%= r.interval %></td><td><%= r.managerUser %></td><td><%= r.createTime %></td><td><%= r.finishedTime %></td><td><%= r.remarks %></td></tr><% } %></table>
        <div id="page4" runat="server"></div>
        <h3>车贴记录</h3>
        <table id="validates" border="1"><tr><th>照片</th><th>状态</th><th>审核意见</th><th>时间</th></tr>
            <% foreach (var v in ValidateHistoryRecordList) { %><tr><td><%= GetPictureHtml(v.validatePictureId, 0) %></td><td><%= GetDriverValidate(v.status.ToString()) %></td><td><%= v.remorks %></td><td><%= v.insertTime %></td></tr><% } %></table>
        <div id="page5" runat="server"></div>
        <h3>换车记录</h3>
        <table id="vehicles" border="1"><tr><th>原车型</th><th>新车型</th><th>原车牌</th><th>新车牌</th><th>状态</th><th>时间</th></tr>
            <% foreach (var c in DriverVehicleChangeRecordList) { %><tr><td><%= GetCarNameByCode(c.oldCarType) %></td><td><%= GetCarNameByCode(c.newCarType) %></td><td><%= c.oldCarNo %></td><td><%= c.newCarNo %></td><td><%= c.status %></td><td><%= c.createTime %></td></tr><% } %></table>
        <div id="page6" runat="server"></div>
        <h3>消息</h3>
        <table id="messages" border="1"><tr><th>标题</th><th>内容</th><th>时间</th></tr>
            <% foreach (var m in messageList) { %><tr><td><%= m.title %></td><td><%= m.content %></td><td><%= m.createTime %></td></tr><% } %></table>
        <div id="Div1" runat="server"></div>
    </form>
</body>
</html>
