<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.subjectCenter.SubjectAreaSetting_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>城市车型考题设置</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>城市车型考题设置</h2>
        <asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="hfArea" runat="server" /><asp:HiddenField ID="hfCarId" runat="server" /><asp:HiddenField ID="hfCar" runat="server" />
        <p>城市：<asp:DropDownList ID="ddlOpenCity" runat="server" /> 车型：<asp:DropDownList ID="ddlOpenCar" runat="server" /></p>
        <div id="subject" runat="server"><a href="subject_list.aspx?action=add">重新选择考题</a></div>
        <div id="showlist" runat="server">
            <table id="list" border="1">
                <tr><th>题目</th><th>类型</th><th>归档</th><th>等级</th></tr>
                <asp:Repeater ID="rptList" runat="server">
                    <ItemTemplate>
                        <tr>
                            <td><%# HttpUtility.HtmlEncode(Eval("content")) %></td>
                            <td><%# GetSubjectCategoryName(Eval("categoryId")) %></td>
                            <td><%# GetSubjectTypeName(Eval("typeId")) %></td>
                            <td><%# GetSubjectLeavelName(Eval("leavelId")) %></td>
                        </tr>
                    </ItemTemplate>
                </asp:Repeater>
            </table>
        </div>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /> <a href="SubjectAreaSetting_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
