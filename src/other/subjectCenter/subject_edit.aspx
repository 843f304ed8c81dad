<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.subjectCenter.subject_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑考题</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑考题</h2>
        <asp:HiddenField ID="hidValue" runat="server" />
        <p><asp:DropDownList ID="ddlsubcate" runat="server" /> <asp:CustomValidator ID="CustomValidator1" runat="server" ErrorMessage="请选择题目类型" Display="Dynamic" />
            <asp:DropDownList ID="ddlsubtype" runat="server" /> <asp:CustomValidator ID="CustomValidator2" runat="server" ErrorMessage="请选择题目归档" Display="Dynamic" />
            <asp:DropDownList ID="ddlsubleavel" runat="server" /> <asp:CustomValidator ID="CustomValidator3" runat="server" ErrorMessage="请选择题目等级" Display="Dynamic" />
            <asp:DropDownList ID="ddlClient" runat="server"><asp:ListItem Value="1">司机端</asp:ListItem><asp:ListItem Value="2">搬运工端</asp:ListItem></asp:DropDownList></p>
        <p>题目：<br /><textarea id="txtQuestionsContent" runat="server" rows="3" cols="60"></textarea></p>
        <p>答案（勾选正确答案）：</p>
        <% string[] answers = hidValue.Value.Split(','); for (int n = 0; n < 6; n++) { %>
        <p><%= (char)('A' + n) %>. <input type="text" name="txtAnswer" value="<%= n < answers.Length ? HttpUtility.HtmlAttributeEncode(answers[n]) : "" %>" size="50" /></p>
        <% } %>
        <p>正确答案：<asp:CheckBoxList ID="checkItme" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="A">A</asp:ListItem><asp:ListItem Value="B">B</asp:ListItem><asp:ListItem Value="C">C</asp:ListItem><asp:ListItem Value="D">D</asp:ListItem><asp:ListItem Value="E">E</asp:ListItem><asp:ListItem Value="F">F</asp:ListItem></asp:CheckBoxList></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="subject_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
