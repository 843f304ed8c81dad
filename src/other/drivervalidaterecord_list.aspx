<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.drivervalidaterecord_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机验证记录</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机验证记录</h2>
        <p>
            <asp:DropDownList ID="ddIsBlock" runat="server"><asp:ListItem Value="-1">验证状态</asp:ListItem><asp:ListItem Value="0">未上传</asp:ListItem><asp:ListItem Value="1">待验证</asp:ListItem><asp:ListItem Value="2">验证通过</asp:ListItem><asp:ListItem Value="3">验证不通过</asp:ListItem></asp:DropDownList>
            提交时间 <asp:TextBox ID="txtStar" runat="server" Width="90" /> - <asp:TextBox ID="txtEnd" runat="server" Width="90" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>司机</th><th>城市</th><th>样图</th><th>上传照片</th><th>状态</th><th>说明</th><th>审核意见</th><th>提交时间</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(GetDriveName(Eval("driverId")))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(GetDriveCity(Eval("driverId")))) %></td>
                        <td><%# GetPictureHtml(Eval("resourcesPictureId")) %></td>
                        <td><a href="displayImg.aspx?imgurl=<%# Eval("validatePictureId") %>&title=<%# HttpUtility.UrlEncode("验证照片") %>"><%# GetPictureHtml(Eval("validatePictureId")) %></a></td>
                        <td><%# GetClassName(Eval("status")) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("statusMsg"))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("remorks"))) %></td>
                        <td><%# Eval("insertTime") %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
