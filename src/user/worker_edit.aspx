<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.worker_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑工人</title>
    <script src="/admin/js/admin.js"></script>
    <script>
        // 工种认证：每行的状态写进 jobcheckStr（"id|状态,"），保存时一并提交
        function jobs() {
            var s = "";
            document.querySelectorAll("select.job").forEach(function (e) { s += e.getAttribute("data-id") + "|" + e.value + ","; });
            document.getElementById("jobcheckStr").value = s;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h2>编辑工人：<%: Worker.name %> <%: Worker.tel %></h2>
        <p>等级：<%: WorkerLevel %>　邀请：<%: WorkerInviteName %>　最后操作：<%: lastOperateUser %> <%: lastOperateTime %>
            <button id="btnoperate" runat="server" type="button" onclick="location.href='operationrecord_list.aspx?id='+document.getElementById('hfId').value">操作记录</button></p>
        <asp:HiddenField ID="hfId" runat="server" />
        <table border="1">
            <tr><td>头像</td><td><%= Logo %> <asp:TextBox ID="txtPictureId" runat="server" /></td></tr>
            <tr><td>姓名</td><td><asp:TextBox ID="txtWorkerName" runat="server" /></td></tr>
            <tr><td>手机</td><td><asp:TextBox ID="tbtel" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="tbtel" ValidationExpression="^1\d{10}$"
                    ErrorMessage="手机号格式不正确" EnableClientScript="false" Display="Dynamic" /></td></tr>
            <tr><td>身份证</td><td><asp:TextBox ID="txtWorkerIdCard" runat="server" /></td></tr>
            <tr><td>城市</td><td><asp:TextBox ID="txtCityName" runat="server" /></td></tr>
            <tr><td>工种</td><td><asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate><asp:DropDownList ID="workerTypebin" runat="server" /></ContentTemplate></asp:UpdatePanel></td></tr>
            <tr><td>入驻缴费方式</td><td><input type="text" id="settleCount" runat="server" /></td></tr>
            <tr><td>建议/违规/投诉次数</td><td><input type="text" id="txtSuggest" runat="server" size="4" /> <input type="text" id="txtViolation" runat="server" size="4" /> <input type="text" id="txtTousu" runat="server" size="4" /></td></tr>
            <tr><td>免费抢单次数</td><td><asp:TextBox ID="txtFreeSnap" runat="server" /></td></tr>
            <tr><td>注销</td><td><asp:RadioButtonList ID="rbZhuxiao" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">注销</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>可提现</td><td><asp:RadioButtonList ID="rbCanWithDraw" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>可抢单</td><td><asp:RadioButtonList ID="rbCanSnap" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>安全</td><td><asp:RadioButtonList ID="rbSafe" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>首单</td><td><asp:RadioButtonList ID="rbFirstOrder" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>手持身份证</td><td><%= imgCardInHand %><asp:TextBox ID="txtimgCardInHand" runat="server" /></td></tr>
            <tr><td>健康证</td><td><%= imgHealth %><asp:TextBox ID="txtimgHealth" runat="server" /></td></tr>
            <tr><td>保险</td><td><%= imgBaoxian %><asp:TextBox ID="txtimgBaoxian" runat="server" /></td></tr>
            <tr><td>身份证</td><td><%= imgIdCard %></td></tr>
            <tr><td>密码</td><td><asp:TextBox ID="txtPwd" runat="server" TextMode="Password" /></td></tr>
            <tr><td>冻结</td><td><asp:RadioButtonList ID="rbLock" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">冻结</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>认证</td><td><asp:RadioButtonList ID="rbStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">未认证</asp:ListItem><asp:ListItem Value="1">已认证</asp:ListItem></asp:RadioButtonList>
                <asp:TextBox ID="txtStatus" runat="server" /></td></tr>
            <tr><td>基础信息审核</td><td><asp:RadioButtonList ID="rbBaseInfoStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="0">未提交</asp:ListItem><asp:ListItem Value="1">审核通过</asp:ListItem><asp:ListItem Value="2">审核不通过</asp:ListItem><asp:ListItem Value="3">待审核</asp:ListItem></asp:RadioButtonList>
                <asp:DropDownList ID="ddlFaildType" runat="server"><asp:ListItem Value="-1">不通过类型</asp:ListItem><asp:ListItem Value="1">资料不清晰</asp:ListItem><asp:ListItem Value="2">资料不符</asp:ListItem><asp:ListItem Value="3">其他</asp:ListItem></asp:DropDownList><br />
                原因 <asp:TextBox ID="txtBaseInfoStatus" runat="server" />
                <asp:ListBox ID="ListBoxBaseInfoStatus" runat="server" Rows="3"><asp:ListItem>照片不清晰</asp:ListItem><asp:ListItem>身份证与本人不符</asp:ListItem><asp:ListItem>资料审核通过</asp:ListItem></asp:ListBox></td></tr>
            <tr><td>保证金</td><td><asp:RadioButtonList ID="rbBondStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">待缴纳</asp:ListItem><asp:ListItem Value="1">已缴纳</asp:ListItem><asp:ListItem Value="2">缴纳失败</asp:ListItem></asp:RadioButtonList>
                <asp:CheckBox ID="cbxUpdateBondStatus" runat="server" Text="确认修改保证金状态" /> <asp:TextBox ID="txtBondStatus" runat="server" /></td></tr>
            <tr><td>培训</td><td><asp:RadioButtonList ID="rbTrainStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="0">待培训</asp:ListItem><asp:ListItem Value="1">已培训</asp:ListItem><asp:ListItem Value="2">培训未通过</asp:ListItem><asp:ListItem Value="3">已通知培训</asp:ListItem></asp:RadioButtonList>
                <asp:TextBox ID="txtTrainStatus" runat="server" /></td></tr>
            <tr><td>白名单</td><td><asp:RadioButtonList ID="rbAddWhiteList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rbAddWhiteList_SelectedIndexChanged1"><asp:ListItem Value="1">加入</asp:ListItem><asp:ListItem Value="2">不加入</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>黑名单</td><td><asp:RadioButtonList ID="rbAddBlackList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rbAddBlackList_SelectedIndexChanged"><asp:ListItem Value="1">加入</asp:ListItem><asp:ListItem Value="2">不加入</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>车辆（未用）</td><td><asp:TextBox ID="txtCarNoCreateTime" runat="server" /><asp:CheckBoxList ID="carAttribute" runat="server" RepeatLayout="Flow" /><asp:CheckBox ID="isCheckSFCarStatus" runat="server" />
                <asp:RadioButtonList ID="carvarifyState" runat="server" RepeatLayout="Flow" /><asp:RadioButtonList ID="carState" runat="server" RepeatLayout="Flow" /><asp:TextBox ID="TextBox1" runat="server" /></td></tr>
            <tr><td>支付宝</td><td><asp:TextBox ID="BondAccount" runat="server" ReadOnly="true" /> <asp:Button ID="btnRemoveAccount" runat="server" Text="解绑支付宝" OnClick="btnRemoveAccount_Click" /></td></tr>
            <tr><td>微信</td><td><asp:TextBox ID="BondAccount2" runat="server" ReadOnly="true" /> <asp:Button ID="btnRemoveAccount2" runat="server" Text="解绑微信" OnClick="btnRemoveAccount2_Click" />
                解绑原因 <asp:TextBox ID="txtRemoveAccount" runat="server" /></td></tr>
        </table>
        <h3>工种认证</h3>
        <table border="1">
            <tr><th>工种</th><th>图片</th><th>状态</th><th>说明</th><th>更新时间</th></tr>
            <% foreach (var j in jobCheckList) { %>
            <tr><td><%: GetWorkerNameById(j.workerTypeId) %></td><td><%= GetPictureHtml(j.picture) %></td>
                <td><select class="job" data-id="<%= j.id %>" onchange="jobs()"><% foreach (var s in new[] { "0|待认证", "1|审核通过", "2|认证失败", "3|审核中" }) { var v = s.Split('|'); %>
                    <option value="<%= v[0] %>"<%= v[0] == j.status.ToString() ? " selected" : "" %>><%= v[1] %></option><% } %></select></td>
                <td><%: j.statusMsg %></td><td><%= j.updateTime %></td></tr>
            <% } %>
        </table>
        <input type="hidden" id="jobcheckStr" runat="server" />
        <div id="PageContentJob" runat="server"></div>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" OnClientClick="jobs()" />
            <asp:Button ID="Button5" runat="server" Text="清除短信验证码" OnClick="Button1_Click" /></p>
        <asp:Panel ID="plWorkerTotalAmountInfo" runat="server">
            <h3>余额 <%= Worker.totalBalance %> 元</h3>
            <p>金额 <asp:TextBox ID="txtMinus" runat="server" /> 原因 <asp:TextBox ID="txtReason" runat="server" />
                <asp:Button ID="btnMinus" runat="server" Text="扣减余额" OnClick="btnMinus_Click" />
                <asp:Button ID="btnBondMinus" runat="server" Text="扣减保证金" OnClick="btnBondMinus_Click" /></p>
        </asp:Panel>
        <h3>订单</h3>
        <table border="1">
            <tr><th>订单号</th><th>时间</th><th>状态</th><th>金额</th></tr>
            <% foreach (var o in OrderList) { %>
            <tr><td><%: o.orderNo %></td><td><%= o.createTime %></td><td><%= GetOrderStatusName(o.status, o.cancelStatus) %></td><td><%= o.totalAmount %></td></tr>
            <% } %>
        </table>
        <div id="PageContent" runat="server"></div>
        <h3>提现</h3>
        <table border="1">
            <tr><th>金额</th><th>账户</th><th>申请时间</th><th>审核</th><th>转账</th></tr>
            <% foreach (var w in WithdrawList) { %>
            <tr><td><%= w.amount %></td><td><%: w.bankNo %></td><td><%= w.createTime %></td><td><%= GetApplyName(w.applyStatus.ToString()) %></td><td><%= GetDealName(w.dealStatus.ToString()) %></td></tr>
            <% } %>
        </table>
        <div id="page2" runat="server"></div>
        <h3>冻结记录</h3>
        <table border="1">
            <tr><th>原因</th><th>冻结时间</th><th>结束时间</th><th>操作人</th><th>解冻说明</th></tr>
            <% foreach (var b in UserBlockList) { %>
            <tr><td><%: b.reason %></td><td><%= b.createTime %></td><td><%= b.finishedTime %></td><td><%: b.managerUser %></td><td><%: b.remarks %></td></tr>
            <% } %>
        </table>
        <div id="page4" runat="server"></div>
        <h3>消息</h3>
        <% foreach (var m in messageList) { %><p><%= m.createTime %> <%: m.title %>：<%: m.content %></p><% } %>
        <div id="Div1" runat="server"></div>
    </form>
</body>
</html>
