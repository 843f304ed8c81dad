<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.usertblAddOrder_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>发布招工</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>发布招工</h2>
        <asp:HiddenField ID="hidValue" runat="server" />
        <p>工种 <asp:DropDownList ID="ddlWorkerType" runat="server"><asp:ListItem Value="1">搬运工</asp:ListItem><asp:ListItem Value="2">保洁工</asp:ListItem><asp:ListItem Value="3">安装工</asp:ListItem></asp:DropDownList>
            城市 <asp:DropDownList ID="ddlCity" runat="server" /></p>
        <p>标题 <asp:TextBox ID="txtTitle" runat="server" />
            招工方式 <asp:DropDownList ID="ddlZgType" runat="server"><asp:ListItem>日结</asp:ListItem><asp:ListItem>周结</asp:ListItem><asp:ListItem>月结</asp:ListItem></asp:DropDownList>
            用工类型 <asp:DropDownList ID="ddlYgType" runat="server"><asp:ListItem Value="1">全职</asp:ListItem><asp:ListItem Value="2">兼职</asp:ListItem></asp:DropDownList></p>
        <p>工作时间 <asp:TextBox ID="txtRecruitTime" runat="server" />
            薪资 <asp:TextBox ID="txtPrice" runat="server" Width="60" />
            <asp:DropDownList ID="ddlUnit" runat="server"><asp:ListItem>元/天</asp:ListItem><asp:ListItem>元/小时</asp:ListItem><asp:ListItem>元/月</asp:ListItem></asp:DropDownList>
            截止日期 <asp:TextBox ID="txtEnd" runat="server" placeholder="yyyy-MM-dd" /></p>
        <p>地址名称 <asp:TextBox ID="txtAddressTitle" runat="server" /> 详细地址 <asp:TextBox ID="txtAddressDetail" runat="server" /></p>
        <p>有效期 <asp:RadioButtonList ID="rbZhuxiao" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="0" Selected="True">随时下架</asp:ListItem><asp:ListItem Value="1">长期有效</asp:ListItem></asp:RadioButtonList></p>
        <p>标签 <asp:TextBox ID="txtLables" runat="server" /></p>
        <p>备注 <asp:TextBox ID="txtSpecialWorker" runat="server" TextMode="MultiLine" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="发布" OnClick="btnSubmit_Click" /></p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
