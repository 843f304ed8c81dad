<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.privacyTelNumsManagement.privacyTelNums_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑隐私号码</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑隐私号码</h2>
        <asp:HiddenField ID="hfId" runat="server" />
        <p>号码：<asp:TextBox ID="txtTelNum" runat="server" />
            类型：<asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="1">虚拟号码</asp:ListItem><asp:ListItem Value="2">运营商号码</asp:ListItem></asp:DropDownList></p>
        <p>号码池：<asp:TextBox ID="txtPoolKey" runat="server" /></p>
        <p>城市：<select id="selCity" runat="server" onchange="document.getElementById('hfCity').value=this.value"></select><asp:HiddenField ID="hfCity" runat="server" /></p>
        <script>
            (function (sel, hf) {
                sel.add(new Option('请选择城市', ''));
                <% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(2)) { %>sel.add(new Option('<%= HttpUtility.JavaScriptStringEncode(c.name) %>', '<%= c.id %>'));
                <% } %>sel.value = hf.value;
            })(document.getElementById('selCity'), document.getElementById('hfCity'));
        </script>
        <p>状态：<asp:RadioButtonList ID="rblIsStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1" Selected="True">启用</asp:ListItem><asp:ListItem Value="0">禁用</asp:ListItem></asp:RadioButtonList></p>
        <p>付费时间：<asp:TextBox ID="txtPayTime" runat="server" placeholder="yyyy-MM-dd" /></p>
        <p>备注：<asp:TextBox ID="txtRemorks" runat="server" Width="300" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="privacyTelNums_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
