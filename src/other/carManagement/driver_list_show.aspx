<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.carManagement.driver_list_show" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机档案详情</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2 id="driverName"><%= driverName %></h2>
        <p>司机姓名：<asp:TextBox ID="txtDriverName" runat="server" /> 手机号：<asp:TextBox ID="txtPhoneNumber" runat="server" /> 身份证号：<asp:TextBox ID="txtIdNumber" runat="server" /></p>
        <p>籍贯：<span id="originCity"><%= GetCityNameById(hfCity.Value) %></span> 所在城市：<span id="city"><%= GetCityNameById(hfCity_2.Value) %></span>
            <select id="selCity" runat="server" visible="false"></select>
            <asp:HiddenField ID="hfCity" runat="server" /><asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="hfCity_2" runat="server" /><asp:HiddenField ID="hfId_2" runat="server" /></p>
        <p>紧急联系人：<asp:TextBox ID="txtConnUserName" runat="server" /> 关系：<asp:DropDownList ID="txtRelationShip" runat="server">
                <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>父母</asp:ListItem><asp:ListItem>配偶</asp:ListItem><asp:ListItem>子女</asp:ListItem><asp:ListItem>兄弟姐妹</asp:ListItem><asp:ListItem>朋友</asp:ListItem><asp:ListItem>其他</asp:ListItem>
            </asp:DropDownList> 电话：<asp:TextBox ID="txtConnUserTel" runat="server" /></p>
        <p>状态：<asp:Label ID="lblDriverStatus" runat="server" /> 录入时间：<asp:TextBox ID="txtCreateTime" runat="server" /></p>
        <p>车型：<asp:DropDownList ID="txtCarType" runat="server" /> 品牌型号：<asp:DropDownList ID="txtCarBrand" runat="server" /> 车牌号：<asp:TextBox ID="txtPlateNo" runat="server" />
            发动机号：<asp:TextBox ID="txtEngineNo" runat="server" /> 车辆识别代码：<asp:TextBox ID="txtUnioCode" runat="server" /></p>
        <p>上牌日期：<asp:TextBox ID="txtCarNoCreateTime" runat="server" /> 车评日期：<asp:TextBox ID="txtAssessTime" runat="server" />
            商业险到期：<asp:TextBox ID="txtCommericalTime" runat="server" /> 强制险到期：<asp:TextBox ID="txtCompulsoryTime" runat="server" /></p>
        <p>代办服务费：<asp:TextBox ID="txtServiceAmount" runat="server" /> 商业保险费：<asp:TextBox ID="txtBusinessAmount" runat="server" /> 交强险费：<asp:TextBox ID="txtCompulsoryAmount" runat="server" /></p>
        <p>交通费一季：<asp:TextBox ID="txtTrafficeOneAmount" runat="server" /> 二季：<asp:TextBox ID="txtTrafficeTwoAmount" runat="server" /> 三季：<asp:TextBox ID="txtTrafficeThreeAmount" runat="server" /> 四季：<asp:TextBox ID="txtTrafficeFourAmount" runat="server" /></p>
        <p>折扣金额：<asp:TextBox ID="txtDiscountAmunt" runat="server" /> 欠款金额：<asp:TextBox ID="txtArrearageAmount" runat="server" /> 总金额：<asp:TextBox ID="txtAllAmount" runat="server" /></p>
        <table border="1">
            <tr><th>身份证</th><th>驾驶证</th><th>从业资格证</th><th>行驶证</th><th>车辆登记证</th></tr>
            <tr>
                <td><a href="displaycarImg.aspx?imgurl=<%= carImage?.imgIdCard %>&title=身份证"><%= imgIdCard %></a></td>
                <td><a href="displaycarImg.aspx?imgurl=<%= carImage?.imgJiaShiZheng %>&title=驾驶证"><%= imgJiashi %></a></td>
                <td><a href="displaycarImg.aspx?imgurl=<%= carImage?.imgCertificate %>&title=从业资格证"><%= imgCertificate %></a></td>
                <td><a href="displaycarImg.aspx?imgurl=<%= carImage?.imgXinShiZheng %>&title=行驶证"><%= imgXingshi %></a></td>
                <td><a href="displaycarImg.aspx?imgurl=<%= carImage?.imgDengJiZheng %>&title=车辆登记证"><%= imgDengJiZheng %></a></td>
            </tr>
        </table>
        <p>强制险保单：<a id="qiangzhi" href="<%= imgQingZhiBaoDan %>">查看</a> 商业险保单：<a id="shangye" href="<%= imgShangXianBaoDan %>">查看</a></p>
        <p>出险日期：<asp:TextBox ID="txtChuxianDate" runat="server" /> 出险内容：<asp:TextBox ID="txtChuxianContent" runat="server" Width="300" /></p>
        <p><%= imgChuXianContentPicture %> <%= imgChuXianContentPicture1 %></p>
        <p><a href="add_driver_edit.aspx?id=<%= Server.UrlEncode(Request.QueryString["id"]) %>&driver=true">编辑</a> <a href="driver_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
