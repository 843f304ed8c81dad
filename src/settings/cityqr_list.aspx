<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.settings.cityqr_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>城市二维码</title>
    <script src="/admin/js/admin.js"></script>
    <script>function qr(q) { var u = prompt('二维码图片地址'); if (u) act(q + '&qr=' + encodeURIComponent(u)); }</script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>城市二维码</h2>
        <table id="list" border="1">
            <tr><th>编码</th><th>省份</th><th>城市</th><th>订单数</th><th>司机二维码短链</th><th>工人二维码短链</th><th>司机二维码</th><th>工人二维码</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("[id]") %></td>
                        <td><%# Eval("[province]") %></td>
                        <td><%# Eval("[city]") %></td>
                        <td><%# Eval("[value]") %></td>
                        <td><a href="<%# Eval("[shorturl]") %>"><%# Eval("[shorturl]") %></a></td>
                        <td><a href="<%# Eval("[shorturl2]") %>"><%# Eval("[shorturl2]") %></a></td>
                        <td><%# Eval("[isOpenDriverQr]").ToString() == "1" ? "开启" : "关闭" %></td>
                        <td><%# Eval("[isOpenWorkerQr]").ToString() == "1" ? "开启" : "关闭" %></td>
                        <td><a href="javascript:act('action=lockcityqr&type=0&id=<%# Eval("[id]") %>&status=<%# Eval("[isOpenDriverQr]").ToString() == "1" ? 0 : 1 %>')"><%# Eval("[isOpenDriverQr]").ToString() == "1" ? "关闭" : "开启" %>司机二维码</a>
                            <a href="javascript:act('action=lockcityqr&type=1&id=<%# Eval("[id]") %>&status=<%# Eval("[isOpenWorkerQr]").ToString() == "1" ? 0 : 1 %>')"><%# Eval("[isOpenWorkerQr]").ToString() == "1" ? "关闭" : "开启" %>工人二维码</a>
                            <a href="javascript:qr('action=uploadqrimg&cityid=<%# Eval("[id]") %>&qrtype=qr1')">司机二维码图片</a>
                            <a href="javascript:qr('action=uploadqrimg&cityid=<%# Eval("[id]") %>&qrtype=qr2')">工人二维码图片</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p><a href="area_list.aspx">开通城市</a></p>
    </form>
</body>
</html>
