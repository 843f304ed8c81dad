/*
 * Base page for the admin screens: its constructor hooks a Load handler that runs gate checks in a
 * fixed order before a derived page's content is served. The checks are login, client address and
 * time window, a keyword scan of request values, a second login check and a role check for the
 * page's navigation entry. Each failed check writes a script or redirect and ends the response.
 * The rest of the class is helpers that derived pages call while rendering: code-to-label
 * formatters, service lookups that swallow exceptions, role checks against the current manager,
 * operation logging, client script messages and NPOI Excel exports streamed straight into
 * Response. Most helpers read the logged-in manager from ManagerUtils.GetCurrentUser, so they
 * assume the Load checks have already passed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using RENVENIX.Common;
using RENVENIX.Common.Aliyun.OSS;
using RENVENIX.Common.Extends;
using RENVENIX.Common.Cache;
using RENVENIX.Content;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Content.Dto;

namespace RENVENIX.Web.admin
{
    /// <summary>
    /// 后台基页，所有后台继承此页之后所有控制器继承此控制器
    /// </summary>
    public class ManagePage : System.Web.UI.Page
    {
        /// <summary>
        /// Pipe-separated list that Load splits on '|'. Each entry only matches when a space
        /// follows it in the lowercased value, so "or" matches any text containing "or " (for
        /// example "for you all"), and "count(" needs "count( ".
        /// </summary>
        private const string StrKeyWord = "select|insert|delete|from|count(|drop table|update|truncate|asc(|mid(|char(|xp_cmdshell|exec master|netlocalgroup administrators|net user|or|and|script";
        /// <summary>
        /// Registering the handler in the constructor means every derived page runs the Load checks
        /// without calling anything itself.
        /// </summary>
        public ManagePage()
        {
            this.Load += new EventHandler(ManagePage_Load);
        }
        /// <summary>
        /// The order matters. Login is checked first because IsAreaNetWork reads the current user's
        /// id. The parameter scan runs before the permission check. Each failing step writes a
        /// script and calls Response.End, so later steps do not run for that request.
        /// </summary>
        private void ManagePage_Load(object sender, EventArgs e)
        {
            //是否登陆
            if (ManagerUtils.GetCurrentUser() == null)
            {
                // Redirects the parent frame, since admin pages are loaded inside a frame.
                // Response.End then stops the request so no page output follows.
                Response.Write("<script>parent.location.href='/admin/login.aspx'</script>");
                Response.End();
            }
            string url = Request.RawUrl.Split('?')[0];

            // Runs only after the login check above, because it dereferences the current user's id
            // to load that manager's network settings.
            IsAreaNetWork();
            //过滤参数
            if (Request.Params.Count > 0)
            {
                // Split once here and reused for every request value below.
                string[] keyWords = StrKeyWord.Split('|');
                foreach (string key in Request.Params)
                {
                    string val = Request[key];
                    // A value whose key contains "txt", which is longer than 8 characters and
                    // holds a quote followed by a space, is exempted from the keyword scan
                    // entirely. For example, key "txtRemark" with value "he said \" select x" is
                    // not checked at all.
                    if ((val.ToLower().Contains("\" ") || val.ToLower().Contains("' ")) && val.Length > 8 && key.ToLower().Contains("txt"))
                    {
                    }
                    else
                    {
                        // Every keyword is tested against the same value. The first hit writes the
                        // message and ends the response, so at most one hit per request produces
                        // output.
                        foreach (string keyWord in keyWords)
                        {
                            // Three conditions must all hold to block. Example: key "txtName",
                            // value "select * a" has length 10 and contains "select ", so it is
                            // blocked. The same value under key "name" passes, because the key
                            // lacks "txt". "delete x" has length 8 and also passes.
                            if (val.ToLower().Contains(keyWord + " ") && val.Length > 8 && key.ToLower().Contains("txt"))
                            {
                                // Shows the error dialog in the parent frame. The second script
                                // then sends the parent to the login page, and Response.End stops
                                // the request.
                                string strScript = "parent.jsdialog(\"错误提示\", \"非法字符，请勿非法进入！\", \"back\")";
                                Response.Write("<script type=\"text/javascript\">" + strScript + "</script>");
                                Response.Write("<script>parent.location.href='/admin/login.aspx'</script>");
                                Response.End();
                            }
                        }
                    }
                }
            }
            // Repeats the login test through IsAdminLogin. Pages only reach the role check below
            // when a manager is logged in.
            if (!IsAdminLogin())
            {
                Response.Write("<script>parent.location.href='/admin/login.aspx'</script>");
                Response.End();
            }
            //检测页面权限
            else
            {
                // Strips the "/admin/" prefix, so "/admin/order/order_list.aspx" becomes
                // "order/order_list.aspx". That path is then lowercased and tested against each
                // exempt fragment. Because the test is Contains, any path holding a fragment
                // anywhere, such as "ajax" or "edit.aspx", skips the role check.
                string UrlPath = Request.FilePath.Replace("/admin/", "");
                if (!UrlPath.ToLower().Contains("index.aspx") && !UrlPath.ToLower().Contains("promot")
                    && !UrlPath.ToLower().Contains("settings.aspx") && !UrlPath.ToLower().Contains("center.aspx")
                    && !UrlPath.ToLower().Contains("ajax") && !UrlPath.ToLower().Contains("look.aspx")
                    && !UrlPath.ToLower().Contains("edit.aspx") && !UrlPath.ToLower().Contains("manager_pwd.aspx")
                    && !UrlPath.ToLower().Contains("QuestionProcessFlow_list.aspx")
                    && !UrlPath.ToLower().Contains("order_list.aspx")
                    && !UrlPath.ToLower().Contains("displayimg.aspx")
                    && !UrlPath.ToLower().Contains("agree.aspx")
                    && !UrlPath.ToLower().Contains("safeverify.aspx")
                    && !UrlPath.ToLower().Contains("cityqr_list.aspx")
                    && !UrlPath.ToLower().Contains("areaWorker_settings.aspx")
                    && !UrlPath.ToLower().Contains("workertype_show.aspx")
                    && !UrlPath.ToLower().Contains("sendmoneyloglistdedetails.aspx")
                    && !UrlPath.ToLower().Contains("operationrecord_list.aspx")
                    && !UrlPath.ToLower().Contains("senddiscount.aspx")
                    && !UrlPath.ToLower().Contains("enterpriseusersetting_list.aspx")
                    && !UrlPath.ToLower().Contains("cartype_show.aspx")
                    && !UrlPath.ToLower().Contains("shippermsg.aspx")
                     && !UrlPath.ToLower().Contains("area_msg.aspx"))
                {
                    // The stripped path is looked up as a navigation link. When no entry matches,
                    // navigation is null and a null name is passed on. The check always asks for
                    // the View action.
                    Navigation navigation = (new NavigationService()).GetModelByLinkUrl(UrlPath);
                    ChkAdminLevel(navigation?.name, DTEnums.ActionEnum.View.ToString());
                }
            }
        }
        #region 图片展示...
        /// <summary>
        /// Resolves an image reference to a display URL. An id that is already a URL is returned
        /// unchanged. A GUID is looked up as a stored picture and its path is used. Anything else,
        /// or a GUID with no record, keeps the default image path. Every path except the direct URL
        /// is passed through the OSS helper's GetTempUrl.
        /// </summary>
        public string GetPictureUrl(object id)
        {
            string url = "/upload/def.jpg";
            {
                if (!string.IsNullOrWhiteSpace(id?.ToString()))
                {
                    // The early return means an absolute URL never goes through GetTempUrl.
                    if (UrlHelper.IsURL(id.ToString()))
                    {
                        return id.ToString();
                    }
                    Guid guid = Guid.Empty;
                    if (Guid.TryParse(id.ToString(), out guid))
                    {
                        var pic = AppService.PictureService.GetPicture(guid.ToString());
                        if (pic != null)
                        {
                            url = pic.path;
                        }
                    }

                }
            }
            // The helper is created with ConfigService.IsDev, so the same path can give a
            // different URL between environments.
            return new AliyunOSSHelper(ConfigService.IsDev).GetTempUrl(url);
        }
        /// <summary>
        /// Null id gives an empty string. A non-zero type returns only the URL, for use inside
        /// markup the caller builds. Zero wraps the URL in a 50x50 img tag.
        /// </summary>
        public string GetPictureHtml(object id, int type = 0)
        {
            if (id == null)
            {
                return "";
            }
            if (type != 0)
            {
                return string.Format(GetPictureUrl(id));
            }
            return string.Format("<img src='{0}' width='50' height='50' />", GetPictureUrl(id));
        }
        //拉大展示拍照图片

        public string GetPictureHtmlBig(object id, int type = 0)
        {
            // Same contract as GetPictureHtml, but the default tag is 300 wide with height left to
            // the image's aspect ratio.
            if (id == null)
            {
                return "";
            }
            if (type != 0)
            {
                return string.Format(GetPictureUrl(id));
            }
            return string.Format("<img src='{0}' width='300'  />", GetPictureUrl(id));
        }

        /// <summary>
        /// Same contract as GetPictureHtml, with a fixed 200px by 230px tag.
        /// </summary>
        public string GetClothesPictureHtml(object id, int type = 0)
        {
            if (id == null)
            {
                return "";
            }
            if (type != 0)
            {
                return string.Format(GetPictureUrl(id));
            }
            return string.Format("<img src='{0}' width='200px' height='230px' />", GetPictureUrl(id));
        }

        //查看司机资质图片放大展示
        public string GetDriverPictureHtml(object id)
        {
            // Unlike the other image helpers, there is no type switch: the result is always an img
            // tag at 99% width.
            if (id == null)
                return "";
            return string.Format("<img src='{0}' style='width:99%;height:auto'/>", GetPictureUrl(id));
        }

        //查看工人资质图片放大展示
        public string GetWorkerPictureHtml(object id)
        {
            // Identical output to GetDriverPictureHtml.
            if (id == null)
                return "";
            return string.Format("<img src='{0}' style='width:99%;height:auto'/>", GetPictureUrl(id));
        }

        #endregion

        #region    代金券状态
        /// <summary>
        /// Unknown or null codes fall to the default, which gives the same label as "1".
        /// </summary>
        public string GetDiscountGetTypeName(string type)
        {
            switch (type)
            {
                case "1":
                    return "广告";
                case "2":
                    return "分享";
                case "3":
                    return "发放";
                case "8":
                    return "购买";
                case "9":
                    return "兑换";
                default:
                    return "广告";
            }
        }
        #endregion
        /// <summary>
        /// 获取合作方名字
        /// </summary>
        /// <param name="id">合作方id</param>
        /// <returns></returns>
        public string GetUserName(string id)
        {
            // Any miss or exception gives "--". A call with a string argument binds to this
            // overload rather than GetUserName(object, string), because string is the exact
            // parameter type and no optional argument is needed.
            try
            {
                var user = new UserBusinessService().GetById(id);
                if(user != null)
                {
                    return user.name;
                }
            }
            catch (Exception)
            {

            }
            return "--";
        }
        /// <summary>
        /// The dictionary lookup by code is tried first. Only when it returns null does the numeric
        /// fallback run, which needs type to convert to an int. Codes 1 to 3 get fixed names and
        /// any other number gives "-".
        /// </summary>
        public string GetCarName(object type)
        {
            var car = new CarTypeDictionaryService().GetModelByCarCode(type.ToString());
            if (car != null)
            {
                return car.name;
            }
            else
            {
                switch (Convert.ToInt32(type))
                {
                    case 1:
                        return "面包车";
                    case 2:
                        return "金杯";
                    case 3:
                        return "厢货";
                }
                return "-";
            }
        }

        /// <summary>
        /// Types 1 to 20 put the city between "#" and a fixed phrase. For example, type 6 with city
        /// "X" gives "#X搬家一口价". Types 21 to 23 and any other value ignore city.
        /// </summary>
        public string GetKeyOrderName(int type,string city)
        {
            switch (type)
            {
                case 1:
                    return "#" + city + "搬家公司哪家好";
                case 2:
                    return "#" + city + "搬家哪个平台好";
                case 3:
                    return "#" + city + "搬家公司收费标准";
                case 4:
                    return "#" + city + "搬家公司哪家靠谱";
                case 5:
                    return "#" + city + "搬家叫什么车便宜";
                case 6:
                    return "#" + city + "搬家一口价";
                case 7:
                    return "#" + city + "搬家公司在哪个平台找";
				case 8:
					return "#" + city + "搬家哪个平台划算";
				case 9:
					return "#" + city + "搬家哪个便宣";
				case 10:
					return "#" + city + "搬家";
				case 11:
					return "#" + city + "搬家费用";
				case 12:
					return "#" + city + "搬家公司";
				case 13:
					return "#" + city + "搬家公司哪家口碑好";
				case 14:
					return "#" + city + "搬家公司推荐";
				case 15:
					return "#" + city + "搬家打包";
				case 16:
					return "#" + city + "搬家师傅";
				case 17:
					return "#" + city + "搬家哪个靠谱";
				case 18:
					return "#" + city + "搬家打包服务";
				case 19:
					return "#" + city + "搬家收纳";
				case 20:
					return "#" + city + "搬家费用";
				case 21:
					return "#优途搬app";
				case 22:
					return "#搬家帮中式搬家";
				case 23:
					return "#哪家搬家公司靠谱";
				default:
                    return "#哪家搬家公司靠谱";
            }
        }
        /// <summary>
        /// Unknown codes fall back to the same label as 0.
        /// </summary>
        public string GetDriverTypeName(int type)
        {
            switch (type)
            {
                case 0:
                    return "普通";
                case 1:
                    return "严选";
                case 2:
                    return "自营";
                default:
                    return "普通";
            }
        }
        /// <summary>
        /// Looks the code up in the worker type dictionary. A missing entry gives the unverified
        /// label instead of an empty string.
        /// </summary>
        public string GetWorkerName(object type)
        {
            var car = new WorkerTypeDictionaryService().GetModelByWorkerCode(type.ToString());
            if (car != null)
            {
                return car.name;
            }
            else
            {
                return "未认证";
            }
        }

        /// <summary>
        /// ordertypes 3 selects the worker type dictionary and every other value selects the car
        /// type dictionary. Both branches return the same unverified label when the code is not
        /// found.
        /// </summary>
        public string GetWorkerOrDriverName(object type, int ordertypes)
        {
            if (ordertypes == 3)
            {
                var car = new WorkerTypeDictionaryService().GetModelByWorkerCode(type.ToString());
                if (car != null)
                {
                    return car.name;
                }
                else
                {
                    return "未认证";
                }
            }
            else
            {
                var car = new CarTypeDictionaryService().GetModelByCarCode(type.ToString());
                if (car != null)
                {
                    return car.name;
                }
                else
                {
                    return "未认证";
                }
            }
        }

        /// <summary>
        /// Finds the comment by order number and returns its content, or an empty string when none
        /// exists.
        /// </summary>
        public string GetPjCon(string orderno)
        {
            var car = new CommentService().GetModelByNo(orderno);
            if (car != null)
            {
                return car.content;
            }
            else
            {
                return "";
            }
        }


        #region 格式化订单状态
        /// <summary>
        /// Values outside the two Sex members are shown as male.
        /// </summary>
        public string GetSexName(int type)
        {
            switch (type)
            {
                case (int)Sex.Male:
                    return "男";
                case (int)Sex.Female:
                    return "女";
            }
            return "男";
        }

        /// <summary>
        /// Values outside the two OrderType members are shown as the immediate-order label.
        /// </summary>
        public string GetOrderTypeName(int type)
        {
            switch (type)
            {
                case (int)OrderType.Immediate:
                    return "即时订单";
                case (int)OrderType.Reservation:
                    return "预约订单";
            }
            return "即时订单";
        }

        /// <summary>
        /// When any of the three cancel states is set, the status code is ignored. The label then
        /// depends only on dt compared with DateTime.Now: a future dt gives "服务中", a past or equal
        /// one gives "已完成". Otherwise the status code is mapped below, with "--" for anything
        /// unlisted.
        /// </summary>
        public string GetOrderFalseStatusName(int type, int cancelStatus, DateTime dt)
        {
            if (cancelStatus.Equals((int)CancelStatus.SHIPPER) || cancelStatus.Equals((int)CancelStatus.DRIVER) || cancelStatus.Equals((int)CancelStatus.SYSTEM))
            {
                if (dt > DateTime.Now)
                {
                    return "服务中";
                }
                else
                {
                    return "已完成";
                }
               
            }
            else
            {
                switch (type)
                {
                    case (int)OrderStatus.WaitGrabOrder://等待抢单
                        return "待抢单";
                    case (int)OrderStatus.HadGrabOrder://已抢单
                        return "已抢单";
                    case (int)OrderStatus.DriverCommunicated://司机沟通完成
                        return "司机沟通完成";
                    case (int)OrderStatus.DriverStartOut://司机开始出发
                        return "司机开始出发";
                    case (int)OrderStatus.DriverArriveAddress://司机到达现场
                        return "司机到达现场";
                    case (int)OrderStatus.ConfirmCarry://确认搬运需求
                        return "确认搬运需求";
                    case (int)OrderStatus.DriverOpenclose://司机核对服务项
                        return "司机核对服务项";
                    case (int)OrderStatus.UserConfirmService://用户确认服务项
                        return "用户确认服务项";
                    case (int)OrderStatus.UserRefuseService://用户拒绝服务项
                        return "用户拒绝服务项";
                    case (int)OrderStatus.StartLoad://开始装车并计时
                        return "开始装车并计时";
                    case (int)OrderStatus.FinishLoad://装车完成
                        return "装车完成";
                    case (int)OrderStatus.DriverArriveStop://司机到达经停地
                        return "司机到达经停地";
                    case (int)OrderStatus.DriverBigStuff://司机核对大件
                        return "司机核对大件";
                    case (int)OrderStatus.StartUndertake://开始卸车
                        return "开始卸车";
                    case (int)OrderStatus.FinishUndertake://卸车完成
                        return "卸车完成";
                    case (int)OrderStatus.Pay://待支付
                        return "待支付";
                    case (int)OrderStatus.Paid://支付完成
                        return "支付完成";
                    case (int)OrderStatus.OrderSetover://订单完成
                        return "订单完成";
                    case (int)OrderStatus.SCALEHADGRABORDER://已抢单
                        return "已抢单";
                    // These literal codes sit in the same switch as the OrderStatus members. The
                    // compiler rejects duplicate case values, so none of them equals a listed enum
                    // value.
                    case 20200:
                        return "司机沟通完成";
                    case 20300:
                        return "司机开始出发";
                    case 20400:
                        return "司机到达现场";
                    case 20500:
                        return "开始服务";
                    case 20599:
                        return "司机点击无附加费用等待客户确认";
                    case 20600:
                        return "结束服务";
                    case 20601:
                        return "待支付";
                    case 20700:
                        return "支付完成";
                    case 20800:
                        return "订单完成";
                    case (int)OrderStatus.Wworkergrabcomplete://工人已抢单
                        return "工人已抢单";
                    case (int)OrderStatus.Wcommunicatecomplete://沟通完成
                        return "沟通完成";
                    case (int)OrderStatus.Wgotoonsite://工人赶往现场
                        return "工人赶往现场";
                    case (int)OrderStatus.Warrivalonthespot://工人到达现场
                        return "工人到达现场";
                    case (int)OrderStatus.Wcheckgoodsareg://工人核对货物
                        return "工人核对货物";
                    case (int)OrderStatus.WUserconfirm://用户确认
                        return "用户确认";
                    case (int)OrderStatus.WUserrefuse://用户拒绝
                        return "用户拒绝";
                    case (int)OrderStatus.Wstartservice://工人开始服务
                        return "工人开始服务";
                    case (int)OrderStatus.Wendwork://工人结束服务
                        return "工人结束服务";
                    case (int)OrderStatus.Wpay://待支付
                        return "待支付";
                    case (int)OrderStatus.Wpaid://支付完成
                        return "支付完成";
                    case (int)OrderStatus.Wordersetover://订单完成
                        return "订单完成";
                    case (int)OrderStatus.modulePay: //已支付预付款
                        return "已支付预付款";
                    case (int)OrderStatus.WaitPay://待支付定金
                        return "待支付定金";
                    default:
                        return "--";
                }
            }
        }

        /// <summary>
        /// The three cancel states are checked first and win over any status code. Compared with
        /// GetOrderFalseStatusName, this switch also maps SCALEWAITGRABEDORDER and timeEnsure but
        /// not modulePay, which falls to "--" here.
        /// </summary>
        public string GetOrderStatusName(int type, int cancelStatus)
        {
            if (cancelStatus.Equals((int)CancelStatus.SHIPPER))
            {
                return "货主取消";
            }
            if (cancelStatus.Equals((int)CancelStatus.DRIVER))
            {
                return "司机取消";
            }
            if (cancelStatus.Equals((int)CancelStatus.SYSTEM))
            {
                return "系统取消";
            }
            else
            {
                switch (type)
                {
                    case (int)OrderStatus.WaitGrabOrder://等待抢单
                        return "待抢单";
                    case (int)OrderStatus.HadGrabOrder://已抢单
                        return "已抢单";
                    case (int)OrderStatus.DriverCommunicated://司机沟通完成
                        return "司机沟通完成";
                    case (int)OrderStatus.DriverStartOut://司机开始出发
                        return "司机开始出发";
                    case (int)OrderStatus.DriverArriveAddress://司机到达现场
                        return "司机到达现场";
                    case (int)OrderStatus.ConfirmCarry://确认搬运需求
                        return "确认搬运需求";
                    case (int)OrderStatus.DriverOpenclose://司机核对服务项
                        return "司机核对服务项";
                    case (int)OrderStatus.UserConfirmService://用户确认服务项
                        return "用户确认服务项";
                    case (int)OrderStatus.UserRefuseService://用户拒绝服务项
                        return "用户拒绝服务项";
                    case (int)OrderStatus.StartLoad://开始装车并计时
                        return "开始装车并计时";
                    case (int)OrderStatus.FinishLoad://装车完成
                        return "装车完成";
                    case (int)OrderStatus.DriverArriveStop://司机到达经停地
                        return "司机到达经停地";
                    case (int)OrderStatus.DriverBigStuff://司机核对大件
                        return "司机核对大件";
                    case (int)OrderStatus.StartUndertake://开始卸车
                        return "开始卸车";
                    case (int)OrderStatus.FinishUndertake://卸车完成
                        return "卸车完成";
                    case (int)OrderStatus.Pay://待支付
                        return "待支付";
                    case (int)OrderStatus.Paid://支付完成
                        return "支付完成";
                    case (int)OrderStatus.OrderSetover://订单完成
                        return "订单完成";
                    case (int)OrderStatus.Wworkergrabcomplete://工人已抢单
                        return "工人已抢单";
                    case (int)OrderStatus.Wcommunicatecomplete://沟通完成
                        return "沟通完成";
                    case (int)OrderStatus.Wgotoonsite://工人赶往现场
                        return "工人赶往现场";
                    case (int)OrderStatus.Warrivalonthespot://工人到达现场
                        return "工人到达现场";
                    case (int)OrderStatus.Wcheckgoodsareg://工人核对货物
                        return "工人核对货物";
                    case (int)OrderStatus.WUserconfirm://用户确认
                        return "用户确认";
                    case (int)OrderStatus.WUserrefuse://用户拒绝
                        return "用户拒绝";
                    case (int)OrderStatus.Wstartservice://工人开始服务
                        return "工人开始服务";
                    case (int)OrderStatus.Wendwork://工人结束服务
                        return "工人结束服务";
                    case (int)OrderStatus.Wpay://待支付
                        return "待支付";
                    case (int)OrderStatus.Wpaid://支付完成
                        return "支付完成";
                    case (int)OrderStatus.Wordersetover://完成
                        return "订单完成";
                    case (int)OrderStatus.SCALEWAITGRABEDORDER://待抢单
                        return "货运待抢单";
                    case (int)OrderStatus.SCALEHADGRABORDER://已抢单
                        return "已抢单";
                    case 20200:
                        return "司机沟通完成";
                    case 20300:
                        return "司机开始出发";
                    case (int)OrderStatus.timeEnsure://司机核对用车价格
                        return "司机核对用车价格";
                    case 20400:
                        return "司机到达现场";
                    case 20500:
                        return "开始服务";
                    case 20599:
                        return "司机点击无附加费用等待客户确认";
                    case 20600:
                        return "结束服务";
                    case 20601:
                        return "待支付";
                    case 20700:
                        return "支付完成";
                    case 20800:
                        return "订单完成";
                    case (int)OrderStatus.WaitPay://待支付定金
                        return "待支付定金";
                    default:
                        return "--";
                }
            }
        }
        #endregion
        /// <summary>
        /// Unknown values get the same label as 0.
        /// </summary>
        public string GetOrderGroupStatusName(int type)
        {
            switch (type)
            {
                case 0:
                    return "进行中";
                case 1:
                    return "已完成";
                case 2:
                    return "已取消";
                default:
                    return "进行中";
            }
        }
        /// <summary>
        /// 获取用户类型描述
        /// </summary>
        /// <param name="type">用户类型1</param>
        /// <returns></returns>
        public string GetUserTypeName(string type)
        {
            // Here "1" is the driver side and "2" the C side, the reverse of GetFeedUserTypeName.
            // Unknown codes give the C-side label.
            switch (type)
            {
                case "2":
                    return "C端";
                case "1":
                    return "司机端";
                case "3":
                    return "工人端";
                default:
                    return "C端";
            }
        }

        /// <summary>
        /// 获取用户类型描述
        /// </summary>
        /// <param name="type">用户类型1</param>
        /// <returns></returns>
        public string GetFeedUserTypeName(string type)
        {
            // Here "1" is the C side and "2" the driver side, the reverse of GetUserTypeName. Pick
            // the method that matches the table the code came from.
            switch (type)
            {
                case "1":
                    return "C端";
                case "2":
                    return "司机端";
                case "3":
                    return "工人端";
                default:
                    return "C端";
            }
        }


        #region 格式化用户是否通过认证
        /// <summary>
        /// Only UserEnum.PASS counts as verified. Every other status, including unknown ones, is
        /// shown as unverified.
        /// </summary>
        public string GetUserPassName(int status)
        {
            switch (status)
            {
                case (int)UserEnum.PASS:
                    return "已认证";
                default:
                    return "未认证";
            }
        }
        #endregion

        #region 格式化司机资料认证状态
        /// <summary>
        /// 格式化司机资料认证状态
        /// </summary>
        /// <param name="status">状态码</param>
        /// <returns></returns>
        public string GetBaseInfoStatus(int status)
        {
            // Any status other than the three named ones, for example 0, is shown as not
            // submitted.
            switch (status)
            {
                case (int)StatusEnum.BaseInfoPass:
                   //审核已通过 1
                    return "审核通过";
                case (int)StatusEnum.BaseInfoNotPass:
                   //审核未通过 2
                    return "审核不通过";
                case (int)StatusEnum.BaseInfoAudit:
                    //待审核  3
                    return "待审核";
                default://未提交审核
                    return "未提交";
            }
        }
        #endregion
        #region 格式化司机保证金状态
        /// <summary>
        /// 格式化司机保证金状态
        /// </summary>
        /// <param name="status">状态码</param>
        /// <returns></returns>
        public string GetBondStatus(int status)
        {
            // Codes other than 1 and 2, including 0, are shown as awaiting payment.
            switch (status)
            {
                case 1:
                    return "已缴纳";
                case 2:
                    return "缴纳失败";
                default://未确认缴纳
                    return "待缴纳";
            }
        }
        #endregion
        #region 格式化司机支付方式
        /// <summary>
        /// 格式化司机支付方式
        /// </summary>
        /// <param name="status">支付方式</param>
        /// <returns></returns>
        public string GetPayOrderType(int status)
        {
            // The enum cases share the switch with literals 1 to 4 and 7, so the compiler
            // guarantees their values differ from those literals. Unknown codes give "-".
            switch (status)
            {
                case 1:
                    return "微信";
                case 2:
                    return "支付宝";
                case 3:
                    return "车队支付订单";
				case 4:
					return "企业支付";
				case (int)PayOrderTypeEnum.Baidu://百度支付
					return "百度支付";
				case (int)PayOrderTypeEnum.ALIPAYLITEAPPORDER://支付宝小程序
					return "支付宝小程序";
				case 7:
					return "余额支付";
                default:
                    return "-";
            }
        }
        #endregion
        #region 格式化订单终端类型
        /// <summary>
        /// 格式化订单终端类型
        /// </summary>
        /// <param name="status">终端类型</param>
        /// <returns></returns>
        public string GetOrderTerminalType(int status, int? isCarGroup)
        {
            // A car-group flag equal to 1 overrides status entirely. A null flag, or any other
            // value, falls through to the terminal mapping.
            if (isCarGroup.HasValue )
            {
                if (isCarGroup == 1)
                {
                    return "车队订单";
                }
            }
            switch (status)
            {
                case 1:
                    return "公众号";
                case 2:
                    return "Android";
                case 3:
                    return "IOS";
                case 4:
                    return "小程序";
                default:
                    return "-";
            }
        }
        #endregion

        #region 格式化评价内容
        /// <summary>
        /// 格式化评价内容
        /// </summary>
        /// <param name="id">评价id</param>
        /// <returns></returns>
        public string GetOrderComment(Guid id)
        {
            // Guid.Empty gives an empty string without a lookup. For any other id there is no try
            // block, so an exception from the lookup or from reading content reaches the caller.
            if (id.CompareTo(Guid.Empty) != 0)
            {
                return new CommentService().GetModel(id).content.ToString();
            }
            return "";
        }
        #endregion
        #region 格式化培训状态
        /// <summary>
        /// Codes other than 1 to 3 are shown as awaiting training.
        /// </summary>
        public string GetTrainStatus(int status)
        {
            switch (status)
            {
                case 1:
                    return "已培训";
                case 2:
                    return "培训未通过";
                case 3:
                    return "已通知培训";
                default:
                    return "待培训";
            }
        }
        #endregion
        /// <summary>
        /// Builds a "司机：" label from the driver record. If orderNo is given and that order's
        /// OrderTypes is 3, the label is replaced by a "工人：" label from the worker record with the
        /// same id. Any exception gives an empty string.
        /// </summary>
        public string GetUserName(object id, string orderNo = "")
        {
            if (id == null)
            {
                return "";
            }
            try
            {
                string name = "";
                var driverInfo = AppService.UserBusinessService.GetById(id.ToString());
                // With a missing driver record the null-conditional reads give nulls, and
                // concatenation treats them as empty, leaving just the prefix.
                name ="司机："+ driverInfo?.name + driverInfo?.tel;
                if(!string.IsNullOrEmpty(orderNo)){
                    var orderInfo = new OrderService().GetOrderInfo(orderNo);
                    // Only order type 3 switches to the worker table. A missing order gives null
                    // here and keeps the driver label.
                    if(orderInfo?.OrderTypes == 3){
                        var workerInfo = AppService.UserWorkerService.GetById(id.ToString());
                        name = "工人："+ workerInfo.name + workerInfo.tel;
                    }
                }
                
                return name;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Resolves the name by type: 3 reads the worker table, 2 reads the shipper table, and any
        /// other value keeps the driver table result fetched first. Misses give null, and
        /// exceptions give an empty string.
        /// </summary>
        public string GetUserName(object id, int type)
        {
            if (id == null)
            {
                return "";
            }
            try
            {
                string name = "";
                var driverInfo = AppService.UserBusinessService.GetById(id.ToString());
                name = driverInfo?.name ;
                if (!string.IsNullOrEmpty(type.ToString()))
                {
                    if (type == 3)
                    {
                        var workerInfo = AppService.UserWorkerService.GetById(id.ToString());
                        name = workerInfo?.name;
                    }
                    else if (type == 2)
                    {
                        var shipperInfo = AppService.UserShipperService.GetById(id.ToString());
                        name = shipperInfo?.name;
                    }
                }
               
                return name;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Convert.ToInt32 turns null into 0, so only a value converting to 1 is white-listed and
        /// everything else is shown as black-listed.
        /// </summary>
        public string GetSpecialUserType(object flag)
        {
            if (Convert.ToInt32(flag) == 1)
            {
                return "白名单";
            }
            else
            {
                return "黑名单";
            }
        }

        /// <summary>
        /// Only 1 maps to the cancel-order label. Every other value, including null through
        /// Convert.ToInt32, maps to the comment-order label.
        /// </summary>
        public string GetOrderDictionaryType(object flag)
        {
            if (Convert.ToInt32(flag) == 1)
            {
                return "取消订单";
            }
            else
            {
                return "评价订单";
            }
        }

        /// <summary>
        /// Converts flag twice. 1 and 2 get named reasons and any other value gets the default
        /// label.
        /// </summary>
        public string GetReasonType(object flag)
        {
            if (Convert.ToInt32(flag) == 1)
            {
                return "客户原因";
            }
            else if (Convert.ToInt32(flag) == 2)
            {
                return "师傅原因";
            }
            else
            {
                return "默认";
            }
        }

        /// <summary>
        /// 获取当前用户所在城市
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetUserCurrentArea(object id)
        {
            if (id == null)
            {
                return "";
            }
            try
            {
                // The user's stored position wins when it has a city.
                var point = new UserPointService().GetUserPoint(id.ToString());
                //如果用户存储的有位置信息
                if (point != null && point.city != null)
                {
                    return point?.city;
                }
                //如果没有存储有位置信息，就按照最后一单订单所在区域
                else
                {
                    // Without a stored city, the area of the user's last order is used. If there
                    // is no order, the result is null, not an empty string.
                    return new OrderService().GetLastOrderByUserId(id.ToString())?.areaName;
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 获取用户电话号码
        /// </summary>
        /// <param name="id"></param>
        /// <param name="usertype"></param>
        /// <returns></returns>
        public string GetAllUserTel(object id, int usertype)
        {
            // Null id gives an empty string. Otherwise the shipper lookup always runs first and is
            // the answer for any usertype other than 1 (driver) or 3 (worker). Misses give null
            // and exceptions give an empty string.
            if (id == null)
            {
                return "";
            }
            try
            {
                var shipperInfo = AppService.UserShipperService.GetById(id.ToString());
                string userTel = shipperInfo?.tel;
                if (usertype == 1)
                {
                    var driverInfo = AppService.UserBusinessService.GetById(id.ToString());
                    userTel = driverInfo?.tel;
                }
                else if (usertype == 3)
                {
                    var workerInfo = AppService.UserWorkerService.GetById(id.ToString());
                    userTel = workerInfo?.tel;
                }
                return userTel;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Reads only the shipper table.
        /// </summary>
        public string GetUserTel(object id)
        {
            if (id == null)
            {
                return "";
            }
            try
            {
                var userInfo = AppService.UserShipperService.GetById(id.ToString());

                // A missing record makes this dereference throw, and the catch turns that into an
                // empty string.
                return userInfo.tel;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Same result as GetCarCity: the city from the driver record, or an empty string on a null
        /// id, a miss or an exception.
        /// </summary>
        public string GetBusinessCity(object id)
        {
            if (id == null)
            {
                return "";
            }
            try
            {
                UserBusiness business = AppService.UserBusinessService.GetById(id.ToString());
                return business.city;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// A missing driver record throws on .tel, and the catch returns an empty string.
        /// </summary>
        public string GetBusinessTel(object id)
        {
            if (id == null)
            {
                return "";
            }
            try
            {
                var business = AppService.UserBusinessService.GetById(id.ToString());

                return business.tel;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Null id or any exception gives 0, so a zero count does not tell a worker with no orders
        /// apart from a failed query.
        /// </summary>
        public int getWorkerTotalOrderCount(object id)
        {
            if (id == null)
            {
                return 0;
            }
            try
            {
                return new OrderService().GeWorkerSnapTotalCount(id.ToString());
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Same contract as the worker count, using the driver count query.
        /// </summary>
        public int getDriverTotalOrderCount(object id)
        {
            if (id == null)
            {
                return 0;
            }
            try
            {
                return new OrderService().GetDriverSnapTotalCount(id.ToString());
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// A missing worker record throws on .tel, and the catch returns an empty string.
        /// </summary>
        public string GetWorkerTel(object id)
        {
            if (id == null)
            {
                return "";
            }
            try
            {
                var worker = AppService.UserWorkerService.GetById(id.ToString());

                return worker.tel;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Counts worker VIP purchases in one calendar month. Empty year or month gives 0.
        /// </summary>
        public int getWorkerVipBuyCount(string year, string month)
        {
            if (string.IsNullOrEmpty(year) || string.IsNullOrEmpty(month))
            {
                return 0;
            }
            // Builds the half-open range from the first of the month to the first of the next
            // month. Month "12" gives an end in January of the following year. The parse sits
            // outside the try, so unparseable input throws to the caller instead of returning 0.
            var start = DateTime.Parse(year + "-" + month + "-1");
            var end = start.AddMonths(1);
            try
            {
                return new WorkerVIPAccountLogService().GeWorkerMonthVipCount(start, end);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Same month range as the worker count, queried against the driver VIP account log.
        /// </summary>
        public int getDriverVipBuyCount(string year, string month)
        {
            if (string.IsNullOrEmpty(year) || string.IsNullOrEmpty(month))
            {
                return 0;
            }
            var start = DateTime.Parse(year + "-" + month + "-1");
            var end = start.AddMonths(1);
            try
            {
                return new UserVIPAccountLogService().GeDriverMonthVipCount(start, end);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Same month range and failure rules, counting worker snap-buy VIP records.
        /// </summary>
        public int getWorkerVipSnapBuyCount(string year, string month)
        {
            if (string.IsNullOrEmpty(year) || string.IsNullOrEmpty(month))
            {
                return 0;
            }
            var start = DateTime.Parse(year + "-" + month + "-1");
            var end = start.AddMonths(1);
            try
            {
                return new WorkerVIPSnapBuyLogService().GeWorkerSnapVipCount(start, end);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Same month range and failure rules, counting driver snap-buy VIP records.
        /// </summary>
        public int getDriverVipSnapBuyCount(string year, string month)
        {
            if (string.IsNullOrEmpty(year) || string.IsNullOrEmpty(month))
            {
                return 0;
            }
            var start = DateTime.Parse(year + "-" + month + "-1");
            var end = start.AddMonths(1);
            try
            {
                return new UserVIPSnapBuyLogService().GeDriverSnapVipCount(start, end);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns the worker VIP amount for the month range. Empty input or a failed query gives
        /// 0, while a bad date string still throws.
        /// </summary>
        public decimal getWorkerVipBuyAmount(string year, string month)
        {
            if (string.IsNullOrEmpty(year) || string.IsNullOrEmpty(month))
            {
                return 0;
            }
            var start = DateTime.Parse(year + "-" + month + "-1");
            var end = start.AddMonths(1);
            try
            {
                return new WorkerVIPAccountLogService().GeWorkerMonthVipAmount(start, end);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Same range and rules, calling GeWorkerMonthVipAmount on the driver VIP account log
        /// service.
        /// </summary>
        public decimal getDriverVipBuyAmount(string year, string month)
        {
            if (string.IsNullOrEmpty(year) || string.IsNullOrEmpty(month))
            {
                return 0;
            }
            var start = DateTime.Parse(year + "-" + month + "-1");
            var end = start.AddMonths(1);
            try
            {
                return new UserVIPAccountLogService().GeWorkerMonthVipAmount(start, end);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Same range and rules, calling GeWorkerMonthVipAmount on the worker snap-buy log service.
        /// </summary>
        public decimal getWorkerVipSnapBuyAmount(string year, string month)
        {
            if (string.IsNullOrEmpty(year) || string.IsNullOrEmpty(month))
            {
                return 0;
            }
            var start = DateTime.Parse(year + "-" + month + "-1");
            var end = start.AddMonths(1);
            try
            {
                return new WorkerVIPSnapBuyLogService().GeWorkerMonthVipAmount(start, end);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Same range and rules for the driver snap-buy amount.
        /// </summary>
        public decimal getDriverVipSnapBuyAmount(string year, string month)
        {
            if (string.IsNullOrEmpty(year) || string.IsNullOrEmpty(month))
            {
                return 0;
            }
            var start = DateTime.Parse(year + "-" + month + "-1");
            var end = start.AddMonths(1);
            try
            {
                return new UserVIPSnapBuyLogService().GeDriverSnapVipAmount(start, end);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns the worker record, or null for a null id, a miss or an exception. Callers must
        /// null-check.
        /// </summary>
        public UserWorker GetWorker(object id)
        {
            if (id == null)
            {
                return null;
            }
            try
            {
                var worker = AppService.UserWorkerService.GetById(id.ToString());

                return worker;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the driver record, or null for a null id, a miss or an exception.
        /// </summary>
        public RENVENIX.Content.Model.UserBusiness GetDriver(object id)
        {
            if (id == null)
            {
                return null;
            }
            try
            {
                var business = AppService.UserBusinessService.GetById(id.ToString());

                return business;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// A missing worker throws on .city, which the catch turns into an empty string.
        /// </summary>
        public string GetWorkerCity(object id)
        {
            if (id == null)
            {
                return "";
            }
            try
            {
                UserWorker worker = AppService.UserWorkerService.GetById(id.ToString());
                return worker.city;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Reads city from the driver record. A miss or exception gives an empty string.
        /// </summary>
        public string GetCarCity(object id)
        {
            if (id == null)
            {
                return "";
            }
            try
            {
                UserBusiness business = AppService.UserBusinessService.GetById(id.ToString());
                return business.city;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Treats id as a city id and returns the matching area name. Null, a miss or an exception
        /// all give an empty string.
        /// </summary>
        public string GetCarAreaNameById(object id)
        {
            if (id == null)
            {
                return "";
            }
            try
            {
                var area = AppService.AreaService.GetAreaByCityId(id.ToString());
                return area?.name ?? "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// An id that is not a GUID makes Guid.Parse throw, which gives an empty string. A valid
        /// GUID with no record gives the explicit not-recorded label.
        /// </summary>
        public string GetCarNameById(object id)
        {
            if (id == null)
            {
                return "";
            }
            try
            {
                var carInfo = new CarTypeDictionaryService().GetModel(Guid.Parse(id.ToString()));
                return carInfo == null ? "未记录车型" : carInfo.name ;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Unlike GetCarNameById, both a bad GUID and a missing record give an empty string.
        /// </summary>
        public string GetWorkerNameById(object id)
        {
            if (id == null)
            {
                return "";
            }
            try
            {
                var carInfo = new WorkerTypeDictionaryService().GetModel(Guid.Parse(id.ToString()));
                return carInfo?.name ?? "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 获取司机当前位置
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetDriverCurrentArea(object id)
        {
            // Returns the city from the driver's stored position. Null id, no position or an
            // exception all give an empty string.
            if (id == null)
            {
                return "";
            }
            try
            {
                var point = new DriverPointService().GetDriverPoint(id.ToString());
                return point?.city ?? "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 获取工人当前位置
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetWorkerCurrentArea(object id)
        {
            // Same as the driver version, using the worker position table.
            if (id == null)
            {
                return "";
            }
            try
            {
                var point = new WorkerPointService().GetWorkerPoint(id.ToString());
                return point?.city ?? "";
            }
            catch
            {
                return "";
            }
        }


        /// <summary>
        /// Returns an empty string when there is no device record or its system type is empty.
        /// Otherwise it joins terminal label, system version, app version and flag with "—".
        /// </summary>
        public string GetDeviceInfoByUserid(object id)
        {
            if (id == null)
            {
                return "";
            }
            try
            {
                var model = new DeviceService().GetByUserid(id.ToString());
                if (model == null)
                    return "";
                if (!string.IsNullOrEmpty(model.DevicesSysType))
                {
                    // isCarGroup is passed as 0, so the car-group override never applies. Example:
                    // type "2" with versions A and B and flag F gives "Android—A—B—F". For type
                    // "1" the last part is empty, leaving a trailing "—". A non-numeric type
                    // throws in Convert.ToInt32, and the catch returns an empty string.
                    return GetOrderTerminalType(Convert.ToInt32(model.DevicesSysType),0) + "—" + model.DevicesSysVersion + "—" + model.AppVersion + "—" +(model.DevicesSysType == "1" ? "": model.Flag);
                   
                }

            }
            catch
            {
                return "";
            }
            return "";
        }

        /// <summary>
        /// 司机获取学员徽章
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public int GetStudyCountByUserid(Guid userid)
        {
            // Returns a badge level from the user's reading records: 1 if any record has
            // StudyCount 1, else 2 if any has 2, else 3 if any has 3 or more. It returns 0 when
            // there are no records or on an exception.
            int count = 0;
            try
            {
                var model = new DriverSchoolSettingReadService().GetListAllByType(userid.ToString());
                decimal totleCount = new decimal(0);
                int complete = 0;
                int badge = 0;
                int percent = 0;
                // Each record only sets a flag. Which flag wins is decided after the loop, so
                // record order does not matter.
                foreach (DriverSchoolSettingRead item in model)
                {
                    if (item.StudyCount == 1)
                    {
                        totleCount += 1;
                        complete = 1;
                     }
                    else if (item.StudyCount == 2)
                    {
                        totleCount += new decimal(1.25);
                        badge = 1;
                    }
                    else if (item.StudyCount >= 3)
                    {
                        totleCount += new decimal(1.50);
                        percent = 1;
                    }
                }
                // Precedence example: counts [3, 2] set badge and percent but not complete, so the
                // result is 2. Counts [3, 1] give 1, because complete beats the others.
                if (complete == 1)
                {
                    count = 1;
                }
                if (badge == 1 && complete == 0)
                {
                    count = 2;
                }
                if (percent == 1 && complete == 0 && badge == 0)
                {
                    count = 3;
                }
            }
            catch
            {
                return count;
            }

            return count;
        }

        /// <summary>
        /// A boxed bool prints as "True" or "False", so lowercasing lets both bools and "true"
        /// strings select the disabled label. Anything else is shown as enabled.
        /// </summary>
        public string GetUserLockName(object flag)
        {
            if (flag.ToString().ToLower() == "true")
            {
                return "禁用";
            }
            else
            {
                return "启用";
            }
        }

        /// <summary>
        /// 0, 1 and 2 get fixed labels. Every other value, negatives included, is shown as under
        /// review.
        /// </summary>
        public string GetWorkerStatusName(int flag)
        {
            if (flag == 0)
            {
                return "待认证";
            }
            else if (flag == 1)
            {
                return "认证成功";
            }
            else if (flag == 2)
            {
                return "认证失败";
            }
            else
            {
                return "审核中";
            }

        }
        /// <summary>
        /// Same string test as GetUserLockName: "true" in any case is frozen, anything else is
        /// normal.
        /// </summary>
        public string GetUserBlockName(object flag)
        {
            if (flag.ToString().ToLower() == "true")
            {
                return "冻结";
            }
            else
            {
                return "正常";
            }
        }
        /// <summary>
        /// 判断是否为管理员
        /// </summary>
        /// <returns></returns>
        public bool IsAdminLogin()
        {
            // Logged in means ManagerUtils returns a current manager. No role or flag is inspected
            // here.
            if (ManagerUtils.GetCurrentUser() != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Calls GetCurrentUser twice, once through IsAdminLogin and once here. Returns null when
        /// nobody is logged in.
        /// </summary>
        public Manager GetAdminInfo()
        {
            if (IsAdminLogin())
            {
                Manager manager = ManagerUtils.GetCurrentUser();
                if (manager != null)
                {
                    return manager;
                }
            }
            return null;
        }
        /// <summary>
        /// 根据nav_name判断当前管理员是否有操作权限    新添加了action_type  的一个方法
        /// </summary>
        /// <param name="nav_name">导航名称</param>
        /// <returns></returns>
        public bool ChkUserRole(string nav_name, string action_type)
        {
            // Assumes a logged-in manager, since manager is dereferenced without a null check. The
            // result is the role lookup for this navigation name and action.
            Manager manager = GetAdminInfo();

            bool exists = AppService.ManagerRoleService.Exists(manager.role_id, nav_name, action_type);
            if (exists == true)
            {
                if (manager.user_name.ToLower().Contains("sf"))
                    return true;
            }
            return exists;
        }

        /// <summary>
        /// 根据nav_name判断当前管理员是否有操作权限    新添加了action_type  的一个方法
        /// </summary>
        /// <param name="nav_name">导航名称</param>
        /// <returns></returns>
        public bool ChkInsideUserRole(string nav_name, string action_type)
        {
            // Grants access when the role holds the navigation and action pair, and otherwise when
            // role_type is 1. Also assumes a logged-in manager.
            Manager manager = GetAdminInfo();

            bool exists = AppService.ManagerRoleService.Exists(manager.role_id, nav_name, action_type);
            if (exists == true)
            {
                return true;
            }
            else if (manager.role_type == 1)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// 根据nav_name判断当前管理员是否有操作权限
        /// </summary>
        /// <param name="nav_name">导航名称</param>
        /// <param name="action_type">导航名称</param>
        public void ChkAdminLevel(string nav_name, string action_type)
        {
            // Reads the current manager without a null check, so this must only run after a login
            // check. Load calls it only in its logged-in branch.
            Manager manager = GetAdminInfo();

            //超级管理员跳过过滤
            if (manager.role_type == 1)
            {
                return;
            }
            // A null, empty or whitespace action checks the navigation entry alone through the
            // two-argument Exists. Otherwise the action must also be granted.
            bool exists = string.IsNullOrWhiteSpace(action_type) ? AppService.ManagerRoleService.Exists(manager.role_id, nav_name) : AppService.ManagerRoleService.Exists(manager.role_id, nav_name, action_type);
            //管理员没有权限
            if (exists == false)
            {
                // Shows the refusal in the parent frame's dialog, then Response.End stops the page
                // so none of its content is rendered.
                string strScript = "parent.jsdialog(\"错误提示\", \"您没有管理该页面的权限，请勿非法进入！\", \"back\")";
                Response.Write("<script type=\"text/javascript\">" + strScript + "</script>");
                Response.End();
            }
        }

        /// <summary>
        /// 判断是否是外网ip，不是则跳转到错误页面
        /// </summary>
        public void IsAreaNetWork()
        {
            //判断登陆ip是否在设置范围内可以登陆
            var ManagerSetttings = new ManagerSetttingsService().GetManagerSetttingsByManagerId(ManagerUtils.GetCurrentUser().id);
            // A manager with no settings record gets no network restriction at all.
            if (ManagerSetttings != null)
            {
                //外网访问权限  1：开启   2：关闭 
                if (ManagerSetttings.isAllowOpen == 1)
                {
                    // Takes the current time of day as a TimeSpan to compare against the
                    // configured window.
                    TimeSpan nowTime = TimeSpan.Parse(DateTime.Now.ToShortTimeString());
                    // With access open (isAllowOpen == 1), the IP check runs only outside the
                    // window: now at or before openStartTime, or at or after openEndTime. Example:
                    // window 09:00 to 18:00; at 10:30 no check runs, at 20:00 the check runs.
                    if (ManagerSetttings.openStartTime >= nowTime || nowTime >= ManagerSetttings.openEndTime)
                    {
                        string ClientIP = RENVENIX.Common.DTRequest.GetIP();
                        // Any address containing ':' is handled as IPv6. Only "::1" is let
                        // through; every other IPv6 address is redirected to isAreaNetWork.html.
                        if (ClientIP.Contains(":"))
                        {
                            if (ClientIP != "::1")
                            {
                                Response.Redirect("isAreaNetWork.html");
                            }
                            return;
                        }
                        string MinIP = "203.0.113.98";
                        string MaxIP = "203.0.113.99";
                        if (!isinip(ClientIP, MinIP, MaxIP))
                        {
                            if (ClientIP == "127.0.0.1")
                            {
                                return;
                            }
                            Response.Redirect("isAreaNetWork.html");
                        }
                    }
                }
                else
                {
                    // For any isAllowOpen value other than 1, the same IP rules apply at all
                    // times, with no time window.
                    string ClientIP = RENVENIX.Common.DTRequest.GetIP();
                    if (ClientIP.Contains(":"))
                    {
                        if (ClientIP != "::1")
                        {
                            Response.Redirect("isAreaNetWork.html");
                        }
                        return;
                    }
                    string MinIP = "203.0.113.98";
                    string MaxIP = "203.0.113.99";
                    if (!isinip(ClientIP, MinIP, MaxIP))
                    {
                        if (ClientIP == "127.0.0.1")
                        {
                            return;
                        }
                        Response.Redirect("isAreaNetWork.html");
                    }
                }

            }

        }


        /// <summary>
        /// Decides whether ip lies between begip and endip. Any ip with the same first three octets
        /// as the hard-coded prefix is accepted outright. Otherwise octets are compared from the
        /// first, and the first octet that is strictly inside or outside the bounds decides the
        /// result.
        /// </summary>
        protected bool isinip(string ip, string begip, string endip)
        {
            int[] g_clientip, g_begip, g_endip;

            g_clientip = getIp(ip);    //获取客户端IP
            g_begip = getIp(begip);    //获取起始IP
            g_endip = getIp(endip);    //获取结束IP

            // All three conversions run before this shortcut, so an ip getIp cannot parse still
            // throws even when the prefix would match.
            if (ip.StartsWith("203.0.113."))
            {
                return true;
            }
            for (int i = 0; i < 4; i++)
            {
                if (g_clientip[i] < g_begip[i]
                    || g_clientip[i] > g_endip[i])
                {
                    return false;
                }
                else if (g_clientip[i] > g_begip[i]
                    || g_clientip[i] < g_endip[i])
                {
                    return true;
                }

            }
            return true;
        }

        protected int[] getIp(string ip)
        {
            int[] start = new int[4];
            for (int i = 0, j = 0; i < ip.Length; i++)
            {
                char c = ip[i];

                if ((c != '.') && (c != ':'))
                {
                    start[j] = start[j] * 10 + int.Parse(c.ToString());
                }
                else
                {
                    j = j + 1;
                }
            }

            return start;
        }


        /// <summary>
        /// 根据nav_name判断当前管理员是否有操作权限
        /// </summary>
        /// <param name="nav_name">导航名称</param>
        public void ChkAdminLevel(string nav_name)
        {
            // The empty action makes the two-argument overload check the navigation entry alone,
            // without an action type.
            ChkAdminLevel(nav_name, "");
        }

        /// <summary>
        /// 记录管理员操作的日志
        /// </summary>
        /// <param name="action_type">执行的操作类型</param>
        /// <param name="remark">操作备注</param>
        /// <param name="content_key">内容主键</param>
        /// <param name="contnet_category">内容类型</param>
        /// <returns></returns>
        public bool AddAdminLog(string action_type, string remark, string content_key = null, int contnet_category = 0)
        {
            // Writes the entry under the current manager's id and user name, so a manager must be
            // logged in. Returns true only when the log service reports more than 0.
            Manager manager = GetAdminInfo();
            int result = AppService.ManagerLogService.Add(manager.id,
                   manager.user_name, action_type, remark
                   , content_key, contnet_category);
            if (result > 0) { return true; }
            return false;
        }
        /// <summary>
        /// 跳转
        /// </summary>
        /// <param name="msgtitle"></param>
        /// <param name="url"></param>
        protected void JscriptMsg(string msgtitle, string url)
        {
            // Registers a full script tag under the key "linkUrl". msgtitle and url sit inside
            // double quotes as given, so they must not contain a double quote.
            string strScript = "<script>linkUrl(\"" + msgtitle + "\", \"" + url + "\")</script>";
            ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "linkUrl", strScript);
        }

        protected void JscriptMsg(string msgtitle, string url, string callback)
        {
            // callback is inserted as raw script, not as a quoted string. This overload and the
            // one-argument one share the key "JsPrint" on the same page type, so only the first of
            // them registered in a request is emitted.
            string strScript = "parent.jsprint(\"" + msgtitle + "\", \"" + url + "\", " + callback + ")";
            ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "JsPrint", strScript, true);
        }

        protected void JscriptMsg(string msgtitle)
        {
            // The title is placed between double quotes as it is, and uses the same "JsPrint" key
            // as the callback overload.
            string strScript = "parent.alert(\"" + msgtitle + "\")";
            ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "JsPrint", strScript, true);
        }
        /// <summary>
        /// 记录用户的操作日志
        /// </summary>
        /// <param name="action_type">执行的操作类型</param>
        /// <param name="remark">操作备注</param>
        /// <returns></returns>
        public bool AddUserControlLog(string user, string action_type, string remark)
        {
            // Logs under the current manager, not under the user argument. It has no content key
            // and category 0, and it requires a logged-in manager.
            Manager manager = GetUserInfo();
            int result = AppService.ManagerLogService.Add(manager.id,
                   manager.user_name, action_type, remark, null, 0);
            if (result > 0) { return true; }
            return false;
        }

        /// <summary>
        /// Performs the same lookup as GetAdminInfo and returns null when nobody is logged in.
        /// </summary>
        public Manager GetUserInfo()
        {
            if (IsAdminLogin())
            {
                Manager manger = ManagerUtils.GetCurrentUser();
                if (manger != null)
                {
                    return manger;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the table to an .xls stream: column names go in row 0 and each data row i goes in
        /// sheet row i + 1. Every value is written as text through ToString, so numbers and dates
        /// are not typed cells. Response.End is called inside, so nothing after a call to this
        /// method runs.
        /// </summary>
        public void ExportExcel(System.Data.DataTable dtSource, String name)
        {
            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            ISheet sheet = hssfworkbook.CreateSheet();
            //列头
            IRow headerRow = sheet.CreateRow(0);

            //行列转换...  
            foreach (DataColumn column in dtSource.Columns)
            {
                headerRow.CreateCell(column.Ordinal).SetCellValue(column.ColumnName);
            }
            // An empty table still produces a file with just the header row.
            for (int i = 0; i < dtSource.Rows.Count; i++)
            {
                IRow row = sheet.CreateRow(i + 1);
                for (int j = 0; j < dtSource.Columns.Count; j++)
                {
                    row.CreateCell(j).SetCellValue(dtSource.Rows[i][j].ToString());
                }
            }
            sheet.ForceFormulaRecalculation = true;

            // Headers are set before Response.Clear. Clear empties buffered body output, which
            // drops any page markup written so far while keeping these headers.
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", name + ".xls"));

            // Response.End runs inside the using block, and the stream is disposed as the request
            // ends.
            Response.Clear();
            using (MemoryStream ms = new MemoryStream())
            {
                hssfworkbook.Write(ms);
                Response.BinaryWrite(ms.GetBuffer());
                Response.End();
            }

        }

        /// <summary>
        /// 格式化货主电话给运营系统下载报表服务
        /// </summary>
        /// <param name="tel"></param>
        /// <returns></returns>
        public string FormatShipperTel(string tel)
        {
            // Masks the middle of a phone number. Null or empty gives an empty string.
            if (!string.IsNullOrEmpty(tel))
            {
                // Each run of 11 digits keeps its first and last three digits around "***". For
                // example, "12345678901" becomes "123***901". Shorter digit runs are left
                // unchanged.
                return System.Text.RegularExpressions.Regex.Replace(tel, @"(\d{3})\d{5}(\d{3})", "$1***$2");
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Builds a fixed two-part report layout from the first row of dtSource. That row must
        /// exist and have at least 17 columns (indexes 0 to 16), otherwise indexing throws before
        /// any output is written. Each amount cell reads a fixed column index, so the query's
        /// column order must match the layout below.
        /// </summary>
        public void ExportFixedStyleExcel(System.Data.DataTable dtSource, String name)
        {
            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            ISheet sheet = hssfworkbook.CreateSheet();

            ICellStyle style = hssfworkbook.CreateCellStyle();
            style.Alignment = HorizontalAlignment.Center;
            style.VerticalAlignment = VerticalAlignment.Center;

            //列合并
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(0, 0, 0, 5));

            //表头
            IRow headerRow0 = sheet.CreateRow(0);
            // The title cell spans columns 0 to 5 through the merge added just before. The
            // centered style is applied to the first cell of each merged block.
            headerRow0.CreateCell(0).SetCellValue("月平台损益明细");
            headerRow0.GetCell(0).CellStyle = style;
            IRow headerRow1 = sheet.CreateRow(1);
            headerRow1.CreateCell(0).SetCellValue("收益");
            headerRow1.CreateCell(3).SetCellValue("支出");
            headerRow1.GetCell(0).CellStyle = style;
            headerRow1.GetCell(3).CellStyle = style;
            //列合并
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(1, 1, 0, 2));
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(1, 1, 3, 5));
            IRow headerRow2 = sheet.CreateRow(2);
            headerRow2.CreateCell(0).SetCellValue("类别");
            headerRow2.CreateCell(1).SetCellValue("项目");
            headerRow2.CreateCell(2).SetCellValue("金额");
            headerRow2.CreateCell(3).SetCellValue("类别");
            headerRow2.CreateCell(4).SetCellValue("项目");
            headerRow2.CreateCell(5).SetCellValue("金额");

            IRow Row3 = sheet.CreateRow(3);
            Row3.CreateCell(0).SetCellValue("平台运营");
            Row3.CreateCell(1).SetCellValue("平台抽成");
            // Column 0 of the source row fills the first income amount, and column 7 fills the
            // first expense amount on the same line.
            Row3.CreateCell(2).SetCellValue(dtSource.Rows[0][0].ToString());
            Row3.CreateCell(3).SetCellValue("销售费用");
            Row3.CreateCell(4).SetCellValue("代金券");
            Row3.CreateCell(5).SetCellValue(dtSource.Rows[0][7].ToString());

            IRow Row4 = sheet.CreateRow(4);
            Row4.CreateCell(0).SetCellValue("平台运营");
            Row4.CreateCell(1).SetCellValue("会员费收入");
            Row4.CreateCell(2).SetCellValue(dtSource.Rows[0][6].ToString());
            Row4.CreateCell(3).SetCellValue("辅助宣传");
            Row4.CreateCell(4).SetCellValue("代言人");
            Row4.CreateCell(5).SetCellValue(dtSource.Rows[0][2].ToString());


            IRow Row5 = sheet.CreateRow(5);
            Row5.CreateCell(0).SetCellValue("");
            Row5.CreateCell(1).SetCellValue("");
            Row5.CreateCell(2).SetCellValue("");
            Row5.CreateCell(3).SetCellValue("应付司机");
            Row5.CreateCell(4).SetCellValue("车贴奖励");
            Row5.CreateCell(5).SetCellValue(dtSource.Rows[0][3].ToString());
            // The label in column 3 is merged down rows 5 to 7, so rows 6 and 7 leave that column
            // without a cell.
            Row5.GetCell(3).CellStyle = style;
            //列合并
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(5, 7, 3, 3));

            IRow Row6 = sheet.CreateRow(6);
            Row6.CreateCell(0).SetCellValue("");
            Row6.CreateCell(1).SetCellValue("");
            Row6.CreateCell(2).SetCellValue("");
            Row6.CreateCell(4).SetCellValue("订单奖励");
            Row6.CreateCell(5).SetCellValue(dtSource.Rows[0][4].ToString());

            IRow Row7 = sheet.CreateRow(7);
            Row7.CreateCell(0).SetCellValue("");
            Row7.CreateCell(1).SetCellValue("");
            Row7.CreateCell(2).SetCellValue("");
            Row7.CreateCell(4).SetCellValue("推荐奖励");
            Row7.CreateCell(5).SetCellValue(dtSource.Rows[0][5].ToString());

            // Column 1 of the source row fills the order total. The handling-fee amount in column
            // 5 is always left blank.
            IRow Row8 = sheet.CreateRow(8);
            Row8.CreateCell(0).SetCellValue("该笔总订单");
            Row8.CreateCell(2).SetCellValue(dtSource.Rows[0][1].ToString());
            Row8.CreateCell(3).SetCellValue("手续费");
            Row8.CreateCell(4).SetCellValue("支付宝、微信");
            Row8.CreateCell(5).SetCellValue("");

            IRow Row9 = sheet.CreateRow(9);
            Row9.CreateCell(0).SetCellValue("合计");
            Row9.CreateCell(1).SetCellValue("");
            Row9.CreateCell(2).SetCellValue(dtSource.Rows[0][15].ToString());
            Row9.CreateCell(3).SetCellValue("合计");
            Row9.CreateCell(4).SetCellValue("");
            Row9.CreateCell(5).SetCellValue(dtSource.Rows[0][16].ToString());

            // Row 10 has labels only. Its merged area over columns 1 to 5 carries no value.
            IRow Row10 = sheet.CreateRow(10);
            Row10.CreateCell(0).SetCellValue("总计损益");
            Row10.CreateCell(1).SetCellValue("");
            Row10.GetCell(0).CellStyle = style;
            Row10.GetCell(1).CellStyle = style;
            //列合并
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(10, 10, 1, 5));
            //列合并
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(11, 11, 0, 5));
            IRow Row11 = sheet.CreateRow(11);
            Row11.CreateCell(0).SetCellValue("平台往来款项明细");
            Row11.GetCell(0).CellStyle = style;

            IRow Row12 = sheet.CreateRow(12);
            Row12.CreateCell(0).SetCellValue("类别");
            Row12.CreateCell(1).SetCellValue("内容");
            Row12.CreateCell(2).SetCellValue("金额");
            Row12.CreateCell(3).SetCellValue("类别");
            Row12.CreateCell(4).SetCellValue("内容");
            Row12.CreateCell(5).SetCellValue("金额");

            IRow Row13 = sheet.CreateRow(13);
            Row13.CreateCell(0).SetCellValue("平台运营");
            Row13.CreateCell(1).SetCellValue("应付司机");
            Row13.CreateCell(2).SetCellValue(dtSource.Rows[0][9].ToString());
            Row13.CreateCell(3).SetCellValue("保证金");
            Row13.CreateCell(4).SetCellValue("总计缴纳");
            Row13.CreateCell(5).SetCellValue(dtSource.Rows[0][12].ToString());
            Row13.GetCell(0).CellStyle = style;
            Row13.GetCell(3).CellStyle = style;
            // Columns 0 and 3 are merged down rows 13 to 15, which is why rows 14 and 15 only
            // create cells in columns 1, 2, 4 and 5.
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(13, 15, 0, 0));
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(13, 15, 3, 3));
            IRow Row14 = sheet.CreateRow(14);
            Row14.CreateCell(1).SetCellValue("司机已提取");
            Row14.CreateCell(2).SetCellValue(dtSource.Rows[0][10].ToString());
            Row14.CreateCell(4).SetCellValue("已提取");
            Row14.CreateCell(5).SetCellValue(dtSource.Rows[0][13].ToString());

            IRow Row15 = sheet.CreateRow(15);
            Row15.CreateCell(1).SetCellValue("未提取");
            Row15.CreateCell(2).SetCellValue(dtSource.Rows[0][11].ToString());
            Row15.CreateCell(4).SetCellValue("未提取");
            Row15.CreateCell(5).SetCellValue(dtSource.Rows[0][14].ToString());

            IRow Row16 = sheet.CreateRow(16);
            Row16.CreateCell(0).SetCellValue("说明");
            Row16.CreateCell(1).SetCellValue("");
            Row16.CreateCell(3).SetCellValue("说明");
            Row16.CreateCell(4).SetCellValue("");
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(16, 16, 1, 2));
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(16, 16, 4, 5));
            sheet.ForceFormulaRecalculation = true;

            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", name + ".xls"));

            Response.Clear();
            using (MemoryStream ms = new MemoryStream())
            {
                hssfworkbook.Write(ms);
                Response.BinaryWrite(ms.GetBuffer());
                Response.End();
            }

        }

        /// <summary>
        /// Writes the table under two title rows. Row 0 is merged across columns 0 to 12, and row 1
        /// holds three group headings. The column names go in row 2 and the data starts at row 3.
        /// </summary>
        public void ExportTitleStyleExcel(System.Data.DataTable dtSource, String name)
        {
            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            ISheet sheet = hssfworkbook.CreateSheet();

            //列合并
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(0, 0, 0, 12));


            // This style is shared by every centered title cell in this workbook.
            ICellStyle style = hssfworkbook.CreateCellStyle();
            style.Alignment = HorizontalAlignment.Center;
            style.VerticalAlignment = VerticalAlignment.Center;

            //表头
            IRow headerRow0 = sheet.CreateRow(0);
            headerRow0.CreateCell(0).SetCellValue("年度平台运营汇总");
            headerRow0.GetCell(0).CellStyle = style;
            IRow headerRow1 = sheet.CreateRow(1);
            headerRow1.CreateCell(0).SetCellValue("平台运营数据");
            headerRow1.CreateCell(7).SetCellValue("提现");
            headerRow1.CreateCell(10).SetCellValue("保证金");
            headerRow1.GetCell(0).CellStyle = style;
            headerRow1.GetCell(7).CellStyle = style;
            headerRow1.GetCell(10).CellStyle = style;

            //列合并
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(1, 1, 0, 6));
            // The group spans 0 to 6, 7 to 9 and 10 to 12 assume dtSource has 13 columns in that
            // order. Extra columns are still written but sit outside every group heading.
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(1, 1, 7, 9));
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(1, 1, 10, 12));

            //列头
            IRow headerRow = sheet.CreateRow(2);

            //行列转换...  
            foreach (DataColumn column in dtSource.Columns)
            {
                headerRow.CreateCell(column.Ordinal).SetCellValue(column.ColumnName);
            }
            for (int i = 0; i < dtSource.Rows.Count; i++)
            {
                // The data offset is 3 because rows 0 to 2 are taken by the titles and column
                // names. Every value is written as text.
                IRow row = sheet.CreateRow(i + 3);
                for (int j = 0; j < dtSource.Columns.Count; j++)
                {
                    row.CreateCell(j).SetCellValue(dtSource.Rows[i][j].ToString());
                }
            }
            sheet.ForceFormulaRecalculation = true;

            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", name + ".xls"));

            Response.Clear();
            using (MemoryStream ms = new MemoryStream())
            {
                hssfworkbook.Write(ms);
                Response.BinaryWrite(ms.GetBuffer());
                Response.End();
            }

        }

    }
}
