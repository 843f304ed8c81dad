<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.order_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>修改订单状态</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单详情</h2>
        <table id="order" border="1">
            <tr><th>订单号</th><td id="orderNo"><%= OrderModel.orderNo %></td><th>城市</th><td><%= HttpUtility.HtmlEncode(OrderModel.areaName) %></td></tr>
            <tr><th>客户</th><td><%= HttpUtility.HtmlEncode(OrderModel.yhName) %></td><th>手机号</th><td><%= isAdminControl ? OrderModel.shipperTel : FormatShipperTel(OrderModel.shipperTel) %></td></tr>
            <tr><th>司机/工人</th><td><%= HttpUtility.HtmlEncode(OrderModel.grName) %> <%= OrderModel.carNo %></td><th>车型/工种</th><td><%= GetWorkerOrDriverName(OrderModel.grType, OrderModel.OrderTypes) %></td></tr>
            <tr><th>状态</th><td id="statusName"><%= GetOrderStatusName(OrderModel.status, OrderModel.cancelStatus) %></td><th>金额</th><td><%= OrderModel.totalAmount %>（优惠 <%= OrderModel.discountAmount %>，<%= OrderModel.isPay == 1 ? "已支付" : "未支付" %>）</td></tr>
            <tr><th>下单时间</th><td><%= OrderModel.createTime.ToString("yyyy-MM-dd HH:mm") %></td><th>完成时间</th><td id="finishTime"><%= OrderModel.finishTime %></td></tr>
            <tr><th>起点</th><td><%= HttpUtility.HtmlEncode(OrderModel.startAddress) %></td><th>终点</th><td><%= HttpUtility.HtmlEncode(OrderModel.endAddress) %></td></tr>
            <tr><th>经停地</th><td><%= HttpUtility.HtmlEncode(GetOrderListData(OrderModel.orderNo)) %>
                <% foreach (var s in OrderStopAddressInfoModel) { %><%= HttpUtility.HtmlEncode(s.title) %>（<%= s.arriveTime %>）|<% } %></td>
                <th>预估</th><td><%= OrderEstimateModel.estimateDistance %> 公里 / <%= OrderEstimateModel.estimateAmount %> 元 / <%= OrderEstimateModel.estimateMinutes %> 分钟</td></tr>
            <tr><th>备注</th><td><%= HttpUtility.HtmlEncode(OrderModel.remark) %></td><th>跟单人</th><td><%= HttpUtility.HtmlEncode(OrderModel.FollowUser) %></td></tr>
            <tr><th>叫车记录</th><td colspan="3"><% foreach (var r in enterSnapList) { %><%= HttpUtility.HtmlEncode(GetSnapWorkers(r.userId.ToString(), OrderModel.OrderTypes)) %><%= r.createTime.ToString("MM-dd HH:mm") %>; <% } %></td></tr>
            <tr><th>照片</th><td colspan="3"><%= string.IsNullOrEmpty(OrderPhoto) ? "" : GetPictureHtml(OrderPhoto) %><%= OrderPhotoShipper %><%= WorkerPhoto %><%= BackOrderPhoto %><%= CommentPic %></td></tr>
            <tr><th>行驶轨迹</th><td colspan="3"><%= OrderLocationJsonData %><br /><%= pathDateTimeString %><br /><%= OrderItemLocationData %></td></tr>
            <tr><th>通话记录</th><td colspan="3"><% foreach (var l in VirtualMobileCallLogList) { %><%= l.phoneNo %> → <%= l.peerNo %>（<%= l.callSeconds %> 秒，<%= l.createTime %>）<br /><% } %></td></tr>
        </table>
        <h3>修改</h3>
        <p>订单状态：<asp:DropDownList ID="ddlStatus" runat="server">
                <asp:ListItem Value="10000">待抢单</asp:ListItem>
                <asp:ListItem Value="10100">已抢单</asp:ListItem>
                <asp:ListItem Value="10200">司机沟通完成</asp:ListItem>
                <asp:ListItem Value="10300">司机开始出发</asp:ListItem>
                <asp:ListItem Value="10400">司机到达现场</asp:ListItem>
                <asp:ListItem Value="10500">确认搬运需求</asp:ListItem>
                <asp:ListItem Value="10501">司机核对服务项</asp:ListItem>
                <asp:ListItem Value="10502">用户确认服务项</asp:ListItem>
                <asp:ListItem Value="10503">用户拒绝服务项</asp:ListItem>
                <asp:ListItem Value="10600">开始装车并计时</asp:ListItem>
                <asp:ListItem Value="10700">装车完成</asp:ListItem>
                <asp:ListItem Value="10800">开始卸车</asp:ListItem>
                <asp:ListItem Value="10900">卸车完成</asp:ListItem>
                <asp:ListItem Value="10901">待支付</asp:ListItem>
                <asp:ListItem Value="11000">支付完成</asp:ListItem>
                <asp:ListItem Value="11100">订单完成</asp:ListItem>
                <asp:ListItem Value="9">系统取消</asp:ListItem>
                <asp:ListItem Value="10">恢复订单（未取消）</asp:ListItem>
                <asp:ListItem Value="11">货主取消</asp:ListItem>
                <asp:ListItem Value="0">待付订金</asp:ListItem>
                <asp:ListItem Value="9999">待支付定金</asp:ListItem>
                <asp:ListItem Value="10750">司机到达经停地</asp:ListItem>
                <asp:ListItem Value="10760">司机核对大件</asp:ListItem>
                <asp:ListItem Value="20000">货运待抢单</asp:ListItem>
                <asp:ListItem Value="20100">货运已抢单</asp:ListItem>
                <asp:ListItem Value="20200">司机沟通完成</asp:ListItem>
                <asp:ListItem Value="20300">司机开始出发</asp:ListItem>
                <asp:ListItem Value="20350">司机核对用车价格</asp:ListItem>
                <asp:ListItem Value="20400">司机到达现场</asp:ListItem>
                <asp:ListItem Value="20500">开始服务</asp:ListItem>
                <asp:ListItem Value="20599">等待客户确认</asp:ListItem>
                <asp:ListItem Value="20600">结束服务</asp:ListItem>
                <asp:ListItem Value="20601">货运待支付</asp:ListItem>
                <asp:ListItem Value="20700">货运支付完成</asp:ListItem>
                <asp:ListItem Value="20800">货运订单完成</asp:ListItem>
                <asp:ListItem Value="30100">工人已抢单</asp:ListItem>
                <asp:ListItem Value="30200">沟通完成</asp:ListItem>
                <asp:ListItem Value="30300">工人赶往现场</asp:ListItem>
                <asp:ListItem Value="30400">工人到达现场</asp:ListItem>
                <asp:ListItem Value="30500">工人核对货物</asp:ListItem>
                <asp:ListItem Value="30501">用户确认</asp:ListItem>
                <asp:ListItem Value="30502">用户拒绝</asp:ListItem>
                <asp:ListItem Value="30550">工人开始服务</asp:ListItem>
                <asp:ListItem Value="30600">工人结束服务</asp:ListItem>
                <asp:ListItem Value="30601">工人待支付</asp:ListItem>
                <asp:ListItem Value="30700">工人支付完成</asp:ListItem>
                <asp:ListItem Value="30800">工人订单完成</asp:ListItem>
                <asp:ListItem Value="1">车队订单已推送</asp:ListItem>
                <asp:ListItem Value="5">车队订单已确认</asp:ListItem>
                <asp:ListItem Value="6">车队订单等待支付</asp:ListItem>
                <asp:ListItem Value="8">车队订单完成</asp:ListItem>
            </asp:DropDownList>
            状态修改备注：<asp:TextBox ID="txtChangeStatusNote" runat="server" /></p>
        <p>原因类型：<asp:DropDownList ID="ddlReasonType" runat="server"><asp:ListItem Value="0">默认</asp:ListItem><asp:ListItem Value="1">客户原因</asp:ListItem><asp:ListItem Value="2">师傅原因</asp:ListItem></asp:DropDownList>
            投诉：<asp:DropDownList ID="ddltousu" runat="server"><asp:ListItem Value="0">未投诉</asp:ListItem><asp:ListItem Value="1">已投诉</asp:ListItem></asp:DropDownList> 撮合：<asp:DropDownList ID="ddlmatch" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList> 跟单：<asp:DropDownList ID="ddlFollowOrder" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList> 线下：<asp:DropDownList ID="ddlOffline" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList> 审单：<asp:DropDownList ID="ddlReview" runat="server"><asp:ListItem Value="0">未审单</asp:ListItem><asp:ListItem Value="1">已审单</asp:ListItem></asp:DropDownList></p>
        <p>存活备注：<asp:TextBox ID="txtSurvivalRemark" runat="server" /> 后台备注：<asp:TextBox ID="tbremark" runat="server" />
            预约时间：<asp:TextBox ID="txtBookTime" runat="server" /></p>
        <asp:Panel ID="Panel1" runat="server">服务项数量：<asp:TextBox ID="txtPackageCount" runat="server" /></asp:Panel>
        <div id="Div1" runat="server">指派给（司机/工人手机号）：<asp:TextBox ID="txtSpecialTel" runat="server" /></div>
        <input type="hidden" id="jobcheckStr" runat="server" /><input type="hidden" id="driverTelStr" runat="server" />
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /></p>
        <script>
            // 下拉框显示订单当前的标记
            var flags = { ddlReasonType: '<%= reasonType %>', ddltousu: '<%= tsType %>', ddlmatch: '<%= matchType %>', ddlFollowOrder: '<%= followOrder %>', ddlOffline: '<%= offLine %>', ddlReview: '<%= review %>' };
            for (var id in flags) { if (flags[id] !== '') { document.getElementById(id).value = flags[id]; } }
        </script>
    </form>
</body>
</html>
