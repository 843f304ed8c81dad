<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.visualizationofstartingpoint" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>出发地点分布</title>
    <script src="/admin/js/admin.js"></script>
    <script src="report.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>出发地点分布</h2>
        <p>车型：<asp:DropDownList ID="ddlOpenCar" runat="server" /> 城市：<asp:DropDownList ID="ddlOpenCity" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" /></p>
        <table id="points" border="1"></table>
        <script>pointTable("points", <%= totalPointArray %>);</script>
    </form>
</body>
</html>
