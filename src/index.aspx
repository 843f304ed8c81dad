<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.index" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>后台管理中心</title>
    <script src="js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="header">
            您好，<%= admin_info == null ? "" : admin_info.real_name %>（<%= admin_info == null ? "" : admin_info.user_name %>）
            <a href="center.aspx" target="main">管理首页</a>
            <asp:LinkButton ID="lbtnExit" runat="server" OnClick="lbtnExit_Click">退出</asp:LinkButton>
            <span id="waterstream" runat="server" visible="false">测试环境</span>
        </div>
        <table style="width:100%;height:90vh"><tr>
            <td id="menu" style="width:200px;vertical-align:top">
                <ul>
                <% foreach (RENVENIX.Content.Model.Navigation nav in new RENVENIX.Content.Service.NavigationService().GetMenu())
                   { if (ChkInsideUserRole(nav.name, "View")) { %>
                    <li><a href="<%= nav.link_url %>" target="main"><%= HttpUtility.HtmlEncode(nav.title) %></a><%= nav.link_url == "trip/order_list.aspx" ? " <span id=\"reviewOrderCount\"></span>" : "" %></li>
                <% } } %>
                </ul>
                <script>
                    // 待审单数（已完成未审单的订单）显示在订单列表的菜单项旁
                    fetch("ajax/wgOrder.ashx?action=getrevieworder", { credentials: "same-origin" }).then(function (r) { return r.json(); })
                        .then(function (j) { var s = document.getElementById("reviewOrderCount"); if (s) { s.textContent = "(" + j.data + ")"; } });
                </script>
            </td>
            <td style="vertical-align:top"><iframe name="main" src="center.aspx" style="width:100%;height:100%;border:0"></iframe></td>
        </tr></table>
    </form>
</body>
</html>
