<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.gongfu_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>工服申请记录</title>
    <script src="/admin/js/admin.js"></script>
    <script src="content_ajax.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>工服申请记录</h2>
        <asp:HiddenField ID="hidValue" runat="server" />
        <p>
            <asp:LinkButton ID="btnDelete" runat="server" OnClientClick="return confirm('确认删除选中的记录吗？')" OnClick="btnDelele_Click">删除</asp:LinkButton>
            <asp:DropDownList ID="ddlGetType" runat="server"><asp:ListItem Value="-1">用户类型</asp:ListItem><asp:ListItem Value="2">司机</asp:ListItem><asp:ListItem Value="3">工人</asp:ListItem></asp:DropDownList>
            申请时间 <asp:TextBox ID="txtStar" runat="server" Width="90" /> - <asp:TextBox ID="txtEnd" runat="server" Width="90" />
            收货人/电话 <asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" />
        </p>
        <p>申请件数合计：<span id="total"><%= totalSumAmount %></span></p>
        <table id="list" border="1">
            <tr><th>选择</th><th>收货人</th><th>详细地址</th><th>收货电话</th><th>尺码</th><th>数量</th><th>时间</th><th>处理状态</th><th>备注</th><th>会员情况</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("ReceiveName"))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(GetAreaName(Eval("BusinessId"), Eval("CreateTime")) + Eval("DetailAddr"))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("ReceiveTel"))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("DressSize"))) %></td>
                        <td><%# Eval("count") %></td>
                        <td><%# Eval("CreateTime") %></td>
                        <td><%# Convert.ToString(Eval("OrderNo")) == "2" ? "已处理" : "" %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Remark"))) %></td>
                        <td><%# GetBuyVipInfo(Eval("BusinessId"), Eval("UserType")) %></td>
                        <td><a href="#" onclick="return adminAjax('action=dealgongfu&id=<%# Eval("id") %>&user=' + encodeURIComponent(document.getElementById('hidValue').value), '确认已处理吗？')">处理</a>
                            <a href="#" onclick="return adminAjax('action=dealgongfu&id=<%# Eval("id") %>&user=tuihuo', '确认该工人已退款吗？')">退款</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
