<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.invoice_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>发票列表</title>
    <script src="/admin/js/admin.js"></script>
    <script src="finance_audit.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>发票列表</h2>
        <p>
            抬头/订单号/收件人：<asp:TextBox ID="txtKey" runat="server" />
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按城市" />
            <select id="selCity" runat="server" onchange="document.getElementById('hfCity').value=this.value"></select>
            <asp:HiddenField ID="hfCity" runat="server" Value="0" />
            <asp:HiddenField ID="hfId" runat="server" />
            <asp:HiddenField ID="hidValue" runat="server" />
            时间：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
        </p>
        <script>
            (function (sel, hf) {
                sel.add(new Option('城市', '0'));
                <% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(2)) { %>sel.add(new Option('<%= HttpUtility.JavaScriptStringEncode(c.name) %>', '<%= c.id %>'));
                <% } %>sel.value = hf.value;
            })(document.getElementById('selCity'), document.getElementById('hfCity'));
        </script>
        <p>发票总额：<span id="totalAmount"><%= totalAmount %></span></p>
        <table id="list" border="1">
            <tr><th>发票抬头</th><th>税号</th><th>发票类型</th><th>发票内容</th><th>发票种类</th><th>发票总额(元)</th><th>收件人</th><th>联系电话</th><th>收件地址</th><th>申请时间</th><th>处理时间</th><th>状态</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><a href="invoice_edit.aspx?id=<%# Eval("id") %>"><%# HttpUtility.HtmlEncode(Eval("title")) %></a></td><td><%# HttpUtility.HtmlEncode(Eval("taxCode")) %></td>
                        <td><%# GetInvoiceTypeName(Eval("type").ToString()) %></td><td><%# HttpUtility.HtmlEncode(Eval("content")) %></td><td><%# GetInvoiceCategoryname(Eval("category")) %></td>
                        <td><%# Eval("amount") %></td><td><%# HttpUtility.HtmlEncode(Eval("userName")) %></td><td><%# HttpUtility.HtmlEncode(Eval("userTel")) %></td><td><%# HttpUtility.HtmlEncode(Eval("userAddress")) %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td><td><%# Eval("dealTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><%# GetInvoiceStatusName(Eval("status").ToString()) %></td>
                        <td><input type="button" value="处理" onclick="audit('dealinvoice', 'id=<%# Eval("id") %>&category=<%# Eval("category") %>&userId=<%# Eval("userId") %>&user=' + encodeURIComponent(document.getElementById('hidValue').value), true)" /></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
