<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.discountgroup_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑组合优惠券</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/js/uploadimg.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑组合优惠券</h2>
        <asp:HiddenField ID="hfId" runat="server" />
        <p>说明：<asp:TextBox ID="txtDescribe" runat="server" Width="300" /></p>
        <p>城市：<span id="areas"></span><asp:HiddenField ID="hfArea" runat="server" /></p>
        <script src="/admin/settings/area_pick.js"></script>
        <script>areaPick(<%= Newtonsoft.Json.JsonConvert.SerializeObject(areaList) %>);</script>
        <p>图片（图片编号或地址）：<asp:TextBox ID="txtPictureId" runat="server" Width="300" /> <input type="file" onchange="upimg(this, 'txtPictureId')" /> <asp:Literal ID="litPicture" runat="server" /></p>
        <p>包含的优惠券：</p>
        <div id="coupons">
            <% foreach (var d in discountList) { %>
            <label><input type="checkbox" value="<%= d.id %>" data-name="<%: d.describe %>" /><%: d.describe %></label> <a href="discount_look.aspx?id=<%= d.id %>">领取情况</a><br />
            <% } %>
        </div>
        <asp:HiddenField ID="hfCar" runat="server" /><asp:HiddenField ID="hfCarId" runat="server" />
        <script>
            // 勾选的券：hfCarId 记编号，hfCar 记说明（都以逗号结尾，保存时按说明找券）
            (function () {
                var box = document.getElementById('coupons'), ids = document.getElementById('hfCarId'), names = document.getElementById('hfCar');
                var boxes = [].slice.call(box.querySelectorAll('input'));
                boxes.forEach(function (c) {
                    c.checked = (',' + ids.value).indexOf(',' + c.value + ',') >= 0;
                    c.onchange = function () {
                        var on = boxes.filter(function (x) { return x.checked; });
                        ids.value = on.map(function (x) { return x.value + ','; }).join('');
                        names.value = on.map(function (x) { return x.getAttribute('data-name') + ','; }).join('');
                    };
                });
            })();
        </script>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="discountgroup_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
