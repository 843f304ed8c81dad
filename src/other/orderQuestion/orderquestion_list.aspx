<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.orderQuestion.orderquestion_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>订单问题列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单问题列表</h2>
        <p>登记问题订单：<input type="text" id="newOrderNo" placeholder="订单号" />
            <input type="button" value="登记" onclick="location.href='orderquestion_edit.aspx?orderNo=' + encodeURIComponent(document.getElementById('newOrderNo').value)" /></p>
        <p>订单号：<asp:TextBox ID="txtKey" runat="server" />
            <asp:DropDownList ID="questionType" runat="server" />
            <asp:DropDownList ID="questionStatus" runat="server"><asp:ListItem Value="-1">问题状态</asp:ListItem><asp:ListItem Value="0">待解决</asp:ListItem><asp:ListItem Value="1">已解决</asp:ListItem><asp:ListItem Value="2">其他</asp:ListItem></asp:DropDownList>
            登记时间：<asp:TextBox ID="txtStar" runat="server" Width="100" /> - <asp:TextBox ID="txtEnd" runat="server" Width="100" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" /></p>
        <table id="list" border="1">
            <tr><th>订单号</th><th>问题类型</th><th>状态</th><th>问题描述</th><th>登记时间</th><th>更新时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("orderNo") %></td>
                        <td><%# GetQuestionType(Eval("category")) %></td>
                        <td><%# GetQuestionStatus(Convert.ToInt32(Eval("status"))) %></td>
                        <td><%# Eval("content") %></td>
                        <td><%# Eval("insertTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><%# Eval("updateTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><a href="orderquestion_edit.aspx?orderNo=<%# HttpUtility.UrlEncode((string)Eval("orderNo")) %>">处理</a>
                            <a href="QuestionProcessFlow_list.aspx?no=<%# Eval("id") %>">处理记录</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
