<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.subjectCenter.subject_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>考题列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>考题列表</h2>
        <div id="floatHead" runat="server">
            <a href="subject_edit.aspx?action=add">添加考题</a> <a href="SubjectAreaSetting_list.aspx">城市车型考题</a>
            <asp:LinkButton ID="btnDelete" runat="server" OnClick="btnDelete_Click" OnClientClick="return confirm('确认删除选中的考题吗？');">删除</asp:LinkButton>
        </div>
        <div id="SubmitDiv" runat="server" style="display:none">
            勾选考题后点“选定考题”，再 <a href="SubjectAreaSetting_edit.aspx?action=add">选择城市和车型</a>
            <asp:Button ID="btnSubmit" runat="server" Text="选定考题" OnClick="btnSubmit_Click" />
        </div>
        <p>题目：<asp:TextBox ID="txtKey" runat="server" />
            <asp:DropDownList ID="ddlClient" runat="server"><asp:ListItem Value="">客户端</asp:ListItem><asp:ListItem Value="1">司机端</asp:ListItem><asp:ListItem Value="2">搬运工端</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlsubcate" runat="server" />
            <asp:DropDownList ID="ddlsubtype" runat="server" />
            <asp:DropDownList ID="ddlsubleavel" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" /></p>
        <table id="list" border="1">
            <tr><th>选择</th><th>选题</th><th>题目</th><th>类型</th><th>归档</th><th>等级</th><th>客户端</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><input type="checkbox" name="checkId" value="<%# Eval("id") %>" /></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("content")) %></td>
                        <td><%# GetSubjectCategoryName(Eval("categoryId")) %></td>
                        <td><%# GetSubjectTypeName(Eval("typeId")) %></td>
                        <td><%# GetSubjectLeavelName(Eval("leavelId")) %></td>
                        <td><%# (string)Eval("SubjectQuestion_remorks2") == "1" ? "司机端" : (string)Eval("SubjectQuestion_remorks2") == "2" ? "搬运工端" : "" %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><a href="subject_edit.aspx?action=show&id=<%# Eval("id") %>">查看</a> <a href="subject_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a> <a href="javascript:if(confirm('确认删除吗？'))act('action=removesubbyquestionid&id=<%# Eval("id") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
