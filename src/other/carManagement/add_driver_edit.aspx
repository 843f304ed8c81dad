<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.carManagement.add_driver_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机档案</title>
    <script src="/admin/js/admin.js"></script>
    <script src="carfiles.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机档案</h2>
        <h3>司机信息</h3>
        <p>司机姓名：<asp:TextBox ID="txtDriverName" runat="server" /> 手机号：<asp:TextBox ID="txtPhoneNumber" runat="server" /> 身份证号：<asp:TextBox ID="txtIdNumber" runat="server" /></p>
        <p>籍贯：<select id="selCity" runat="server" onchange="document.getElementById('hfCity').value=this.value">
                <option value="">选择城市</option><option value="101001">北京市</option><option value="110001">南京市</option><option value="110002">苏州市</option><option value="113001">福州市</option><option value="113002">泉州市</option><option value="119001">广州市</option><option value="119002">深圳市</option>
            </select> <span id="originCity"><%= GetCityNameById(hfCity.Value) %></span>
            所在城市：<select onchange="document.getElementById('hfCity_2').value=this.value">
                <option value="">选择城市</option><option value="101001">北京市</option><option value="110001">南京市</option><option value="110002">苏州市</option><option value="113001">福州市</option><option value="113002">泉州市</option><option value="119001">广州市</option><option value="119002">深圳市</option>
            </select> <span id="city"><%= GetCityNameById(hfCity_2.Value) %></span>
            <asp:HiddenField ID="hfCity" runat="server" /><asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="hfCity_2" runat="server" /><asp:HiddenField ID="hfId_2" runat="server" /></p>
        <h3>紧急联系人</h3>
        <p>姓名：<asp:TextBox ID="txtConnUserName" runat="server" /> 关系：<asp:DropDownList ID="txtRelationShip" runat="server">
                <asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>父母</asp:ListItem><asp:ListItem>配偶</asp:ListItem><asp:ListItem>子女</asp:ListItem><asp:ListItem>兄弟姐妹</asp:ListItem><asp:ListItem>朋友</asp:ListItem><asp:ListItem>其他</asp:ListItem>
            </asp:DropDownList> 电话：<asp:TextBox ID="txtConnUserTel" runat="server" /></p>
        <p>录入时间：<asp:TextBox ID="txtCreateTime" runat="server" ReadOnly="true" /></p>
        <div id="divStatus" runat="server">
            <p>状态：<asp:Label ID="lblDriverStatus" runat="server" /> <asp:Label ID="lblDriver" runat="server" /></p>
            <p>转出：<asp:RadioButtonList ID="rblStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">已过户</asp:ListItem><asp:ListItem Value="2">已报废</asp:ListItem>
                </asp:RadioButtonList> <asp:Label ID="lab" runat="server" Text="备注：" /><asp:TextBox ID="txtChangeStatusNote" runat="server" />
                <asp:Button ID="btnUpdatDriverStatus" runat="server" Text="转出" OnClick="btnUpdatDriverStatus_Click" /></p>
        </div>
        <h3>车辆信息</h3>
        <p>车型：<asp:DropDownList ID="txtCarType" runat="server" /> 品牌型号：<asp:DropDownList ID="txtCarBrand" runat="server" /> 车牌号：<asp:TextBox ID="txtPlateNo" runat="server" /></p>
        <p>发动机号：<asp:TextBox ID="txtEngineNo" runat="server" /> 车辆识别代码：<asp:TextBox ID="txtUnioCode" runat="server" /></p>
        <h3>日期</h3>
        <p>上牌日期：<asp:TextBox ID="txtCarNoCreateTime" runat="server" /> 车评日期：<asp:TextBox ID="txtAssessTime" runat="server" />
            商业险到期：<asp:TextBox ID="txtCommericalTime" runat="server" /> 强制险到期：<asp:TextBox ID="txtCompulsoryTime" runat="server" /></p>
        <h3>费用</h3>
        <p>代办服务费：<asp:TextBox ID="txtServiceAmount" runat="server" /> 商业保险费：<asp:TextBox ID="txtBusinessAmount" runat="server" /> 交强险费：<asp:TextBox ID="txtCompulsoryAmount" runat="server" /></p>
        <p>交通费一季：<asp:TextBox ID="txtTrafficeOneAmount" runat="server" /> 二季：<asp:TextBox ID="txtTrafficeTwoAmount" runat="server" /> 三季：<asp:TextBox ID="txtTrafficeThreeAmount" runat="server" /> 四季：<asp:TextBox ID="txtTrafficeFourAmount" runat="server" /></p>
        <p>折扣金额：<asp:TextBox ID="txtDiscountAmunt" runat="server" /> 欠款金额：<asp:TextBox ID="txtArrearageAmount" runat="server" /> 总金额：<asp:TextBox ID="txtAllAmount" runat="server" /></p>
        <h3>证件（图片或 pdf）</h3>
        <table border="1">
            <tr><td>身份证</td><td><asp:TextBox ID="txtImgIDNumFirst" runat="server" /> <input type="file" onchange="upfile(this, 'txtImgIDNumFirst', 'txtImgIDNumFirstShow')" /></td><td id="txtImgIDNumFirstShow" style="width:200px"><%= imgIdCard %></td></tr>
            <tr><td>驾驶证</td><td><asp:TextBox ID="txtImgDriverCard" runat="server" /> <input type="file" onchange="upfile(this, 'txtImgDriverCard', 'txtImgDriverCardShow')" /></td><td id="txtImgDriverCardShow" style="width:200px"><%= imgJiashi %></td></tr>
            <tr><td>从业资格证</td><td><asp:TextBox ID="txtImgWorkCard" runat="server" /> <input type="file" onchange="upfile(this, 'txtImgWorkCard', 'txtImgWorkCardShow')" /></td><td id="txtImgWorkCardShow" style="width:200px"><%= imgCertificate %></td></tr>
            <tr><td>行驶证</td><td><asp:TextBox ID="txtImgXingShiZheng" runat="server" /> <input type="file" onchange="upfile(this, 'txtImgXingShiZheng', 'txtImgXingShiZhengShow')" /></td><td id="txtImgXingShiZhengShow" style="width:200px"><%= imgXingshi %></td></tr>
            <tr><td>车辆登记证</td><td><asp:TextBox ID="txtImgDengji" runat="server" /> <input type="file" onchange="upfile(this, 'txtImgDengji', 'txtImgDengjiShow')" /></td><td id="txtImgDengjiShow" style="width:200px"><%= imgDengJiZheng %></td></tr>
            <tr><td>强制险保单</td><td><asp:TextBox ID="txtImgQiangZhiXian" runat="server" /> <input type="file" onchange="upfile(this, 'txtImgQiangZhiXian', 'txtImgQiangZhiXianShow')" /></td><td id="txtImgQiangZhiXianShow" style="width:200px"><%= imgQingZhiBaoDan %></td></tr>
            <tr><td>商业险保单</td><td><asp:TextBox ID="txtImgShangXian" runat="server" /> <input type="file" onchange="upfile(this, 'txtImgShangXian', 'txtImgShangXianShow')" /></td><td id="txtImgShangXianShow" style="width:200px"><%= imgShangXianBaoDan %></td></tr>
        </table>
        <h3>出险记录</h3>
        <p>出险日期：<asp:TextBox ID="txtChuxianDate" runat="server" /> 出险内容：<asp:TextBox ID="txtChuxianContent" runat="server" Width="300" /> <asp:Button ID="btnAddInsuranceRecord" runat="server" Text="添加出险记录" /></p>
        <table border="1">
            <tr><td>出险图片一</td><td><asp:TextBox ID="txtImgChuXian_1" runat="server" /> <input type="file" onchange="upfile(this, 'txtImgChuXian_1', 'chuxian1')" /></td><td id="chuxian1" style="width:200px"><%= imgChuXianContentPicture %></td></tr>
            <tr><td>出险图片二</td><td><asp:TextBox ID="txtImgChuXian_2" runat="server" /> <input type="file" onchange="upfile(this, 'txtImgChuXian_2', 'chuxian2')" /></td><td id="chuxian2" style="width:200px"><%= imgChuXianContentPicture1 %></td></tr>
        </table>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click1" /> <a href="driver_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
