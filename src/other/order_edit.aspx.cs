/*
 * Back-office page that shows one order, chosen by the "no" query value, and lets a user with the
 * right role change its status, flags, notes and booking time. Page_Load first sets the button and
 * flag state through RoleControlCheck. On the first request it then loads the order with its
 * estimate, stop addresses and dispatch records, selects the current status and builds HTML image
 * strings from comma-separated picture lists. On every request it rebuilds the map path strings
 * and the call log. btnSubmit_Click reloads the stored order, applies the form values, saves it
 * and may force-assign it to a driver or worker found by phone number, while the remaining helpers
 * format related records as strings or copy a voice recording into object storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using RENVENIX.Content.Model;
using RENVENIX.Common;
using RENVENIX.Content.Service;
using System.IO;
using System.Net;
using RENVENIX.Common.Aliyun.OSS;
using System.Data.OleDb;
using NPOI.HSSF.UserModel;

namespace RENVENIX.Web.admin.other
{
    /// <summary>
    /// 修改订单状态
    /// </summary>
    public partial class order_edit : ManagePage
    {
        /// <summary>
        /// Filled only on the first request; when no estimate is stored an empty one replaces null,
        /// so reading its fields never meets a null model.
        /// </summary>
        public OrderEstimate OrderEstimateModel = new OrderEstimate();
        /// <summary>
        /// Replaced by the stored order on the first request and by a fresh reload on submit; if
        /// loading throws it becomes an empty order with an empty package list.
        /// </summary>
        public Order OrderModel = new Order();
        public List<OrderStopAddressInfo> OrderStopAddressInfoModel = new List<OrderStopAddressInfo>();
        /// <summary>
        /// Path points built by GetOrderMapData: sorted by insert time, with the order's start and
        /// end coordinates added at the two ends when all four are positive.
        /// </summary>
        private List<OrderLocation> locations = new List<OrderLocation>();
        /// <summary>
        /// When false, GetOrderMapData leaves OrderLocationJsonData, OrderItemLocationData and
        /// pathDateTimeString as they are.
        /// </summary>
        public bool isOpenLoadOrderMap = true;
        /// <summary>
        /// Set true by RoleControlCheck when the user name contains "admin", the user has the
        /// inside edit right on order_list, or the user has the cancel-service right.
        /// </summary>
        public bool isAdminControl = false;
        public List<UserBusiness> driverList = new List<UserBusiness>();//抢单起重司机
        public List<UserWorker> workerList = new List<UserWorker>();//抢单搬运工
        /// <summary>
        /// Dispatch records for the order, loaded on the first request through GetListByno.
        /// </summary>
        public List<EnterSnapRecord> enterSnapList = new List<EnterSnapRecord>();//抢单规矩
        /// <summary>
        /// Set by RoleControlCheck for admin-named users or users holding the GetMP3 right.
        /// </summary>
        private bool isCanGetVoice = false;
        //订单程序活动路径时间
        public string pathDateTimeString = string.Empty;

        //订单活动路径坐标
        public string OrderLocationJsonData = string.Empty;

        //订单某个服务项坐标
        public string OrderItemLocationData = string.Empty;

        //叫车照片
        public string OrderPhoto = string.Empty;

        //叫车司机照片
        public string OrderPhotoShipper = string.Empty;

        /// <summary>
        /// 订单完成之后还原回单
        /// </summary>
        public string BackOrderPhoto = string.Empty;//还原回单

        /// <summary>
        /// 搬运工实时照片
        /// </summary>
        public string WorkerPhoto = string.Empty;

        /// <summary>
        /// 乘客最终评价照片
        /// </summary>
        public string CommentPic = string.Empty;

        /// <summary>
        /// 隐私保护列表信息
        /// </summary>
        public List<OrderPrivacyVoiceResource> OrderPrivacyVoiceResourceList = new List<OrderPrivacyVoiceResource>();

        /// <summary>
        /// 隐私保护列表信息
        /// </summary>
        public List<OrderDyplsapiVoiceResource> OrderDyplsapiVoiceResourceList = new List<OrderDyplsapiVoiceResource>();

        //订单状态
        public string selStatus = "";
        //板车类型
        public string reasonType = "";
        //投诉状态
        public string tsType = "";
        //抢单订单
        public string matchType = "";
        //后续订单
        public string followOrder = "";
        //线下订单
        public string offLine = "";
        //系统审核
        public string review = "";

        /// <summary>
        /// 虚拟电话线路
        /// </summary>
        public List<VirtualMobileCallLog> VirtualMobileCallLogList = new List<VirtualMobileCallLog>();

        public string pageCode = "order_edit";

        /// <summary>
        /// Builds the page for the order named in the query string: role flags first, form values
        /// only on the first request, and the map and call log on every request, including
        /// postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the postback check so the submit button visibility and admin flags are
            // decided on every request, submits included.
            RoleControlCheck();

            // The same query key is read again in btnSubmit_Click, so both the display and the
            // save act on the order named in the URL.
            string orderNo = DTRequest.GetString("no").ToString();

            string isEdit = DTRequest.GetString("isEdit").ToString();
            // The confirm returns false when the user cancels, which stops the postback, so
            // btnSubmit_Click runs only after the user agrees.
            btnSubmit.Attributes["onClick"] = "javascript:return confirm('你确认要修改订单状态或者服务项吗？');";
            new OrderService().Execute(" update [order] set ispay=1 ,status=30700,finishtime=getdate() where   ispay=0 and orderno in(select orderno from accountlog) and status=30601 and createTime>'2024-11-19'  and ordertypes=3 ");
            new OrderService().Execute(" update [order] set ispay=1 ,status=11000,finishtime=getdate() where   ispay=0 and orderno in(select orderno from accountlog) and status=10901 and createTime>'2024-11-19'  and ordertypes=1 ");
            new OrderService().Execute(" update [order] set ispay=1 ,status=20700,finishtime=getdate() where   ispay=0 and orderno in(select orderno from accountlog) and status=20601 and createTime>'2024-11-19'  and ordertypes=2 ");
            // Form fields are filled only on the first request; on a postback the controls keep
            // the user's edits, which btnSubmit_Click then reads instead of stored values.
            if (!IsPostBack)
            {
                try
                {
                    // Any non-empty isEdit value leaves the form editable; without it the submit
                    // button is hidden and the status, note and package fields are locked.
                    if (string.IsNullOrEmpty(isEdit))
                    {
                        btnSubmit.Visible = false;
                        ddlStatus.Enabled = false;
                        txtChangeStatusNote.ReadOnly = true;
                        txtPackageCount.ReadOnly = true;
                    }

                    //订单照片
                    OrderPhoto = new PhotoRecordService().GetModelByOrderno(orderNo)?.PictureId.ToString();

                    // GetOrderInfo is called again in GetOrderMapData and btnSubmit_Click, each
                    // time with the same order number.
                    OrderModel = new OrderService().GetOrderInfo(orderNo);
                    OrderStopAddressInfoModel = new OrderStopAddressInfoService().GetOrderLocationList(orderNo);

                    OrderEstimateModel = new OrderEstimateService().GetOrderByOrderNo(orderNo);
                    // An empty estimate stands in for a missing one.
                    if (OrderEstimateModel == null)
                    {
                        OrderEstimateModel = new OrderEstimate();
                    }

                    enterSnapList = new EnterSnapRecordService().GetListByno(orderNo);//叫车记录

                    //初始化当前订单状态
                    if (OrderModel.cancelStatus.Equals(1))
                    {
                        // cancelStatus 1 and 3 pick the status entry by position, not by value, so
                        // reordering the dropdown items changes which entry is shown for them.
                        ddlStatus.SelectedIndex = 18;
                    }
                    else if (OrderModel.cancelStatus.Equals(3))
                    {
                        ddlStatus.SelectedIndex = 16;
                    }
                    else
                    {
                        // Setting SelectedValue to a status not among the list values throws; the
                        // catch below then resets OrderModel and the remaining fields are not
                        // filled.
                        ddlStatus.SelectedValue = OrderModel.status.ToString();
                    }

                    //初始化板车类型
                    reasonType = OrderModel.ReasonType.ToString();
                    //初始化投诉状态
                    tsType = OrderModel.LockStatus.ToString();
                    //初始化是否抢单
                    matchType = OrderModel.IsMatchOrder.ToString();
                    //初始化是后续订单
                    followOrder = OrderModel.FollowOrder.ToString();
                    //初始化线下订单
                    offLine = OrderModel.OffLine.ToString();
                    //订单系统审核
                    review = OrderModel.reviewStatus.ToString();

                    //取完成单图片
                    if (!string.IsNullOrEmpty(OrderModel.OrderFeatureDic) && OrderModel.OrderFeatureDic.Contains("-"))
                    {
                        var arrList = OrderModel.OrderFeatureDic.Split(',');
                        foreach (var arrItem in arrList)
                        {
                            if (!string.IsNullOrEmpty(arrItem))
                            {
                                if (arrItem.StartsWith("http"))
                                {
                                    // The value is HTML-encoded because it is placed inside a
                                    // single-quoted attribute of markup built as a string.
                                    OrderPhotoShipper += $"<img src='{HttpUtility.HtmlEncode(arrItem)}' style='border-radius: 50px; width: 300px; '/>";
                                }
                                else
                                {
                                    // An id with no matching picture adds nothing to the string.
                                    Picture picture = new PictureService().GetPicture(arrItem);

                                    if (picture != null)
                                    {
                                        OrderPhotoShipper += $"<img src='https://media.example/{HttpUtility.HtmlEncode(picture.path)}' style='border-radius: 50px; width: 300px; '/>";
                                    }
                                }
                            }
                        }
                    }

                    //取订单搬运工图片
                    if (!string.IsNullOrEmpty(OrderModel.WorkerPic) && OrderModel.WorkerPic.Contains("-"))
                    {
                        // Same parsing as the completion pictures above; the supply-note pictures
                        // below append to this same WorkerPhoto string, so both sets render
                        // together.
                        var arrList2 = OrderModel.WorkerPic.Split(',');
                        foreach (var arrItem in arrList2)
                        {
                            if (!string.IsNullOrEmpty(arrItem))
                            {
                                if (arrItem.StartsWith("http"))
                                {
                                    WorkerPhoto += $"<img src='{HttpUtility.HtmlEncode(arrItem)}' style='border-radius: 50px; width: 300px; '/>";
                                }
                                else
                                {
                                    Picture picture21 = new PictureService().GetPicture(arrItem);

                                    if (picture21 != null)
                                    {
                                        WorkerPhoto += $"<img src='https://media.example/{HttpUtility.HtmlEncode(picture21.path)}' style='border-radius: 50px; width: 300px; '/>";
                                    }
                                }
                            }
                        }
                    }

                    //补单实时摆放图片
                    if (!string.IsNullOrEmpty(OrderModel.supplyNotePic) && OrderModel.supplyNotePic.Contains("-"))
                    {
                        // Appends to WorkerPhoto, after any worker pictures already added.
                        var arrList2 = OrderModel.supplyNotePic.Split(',');
                        foreach (var arrItem in arrList2)
                        {
                            if (!string.IsNullOrEmpty(arrItem))
                            {
                                if (arrItem.StartsWith("http"))
                                {
                                    WorkerPhoto += $"<img src='{HttpUtility.HtmlEncode(arrItem)}' style='border-radius: 50px; width: 300px; '/>";
                                }
                                else
                                {
                                    Picture picture21 = new PictureService().GetPicture(arrItem);

                                    if (picture21 != null)
                                    {
                                        WorkerPhoto += $"<img src='https://media.example/{HttpUtility.HtmlEncode(picture21.path)}' style='border-radius: 50px; width: 300px; '/>";
                                    }
                                }
                            }
                        }
                    }

                    //取评价图片
                    var commentModel = new CommentService().GetModelByNo(OrderModel.orderNo);
                    // With no comment record, CommentPic stays empty.
                    if (commentModel != null)
                    {
                        if (!string.IsNullOrEmpty(commentModel.pics) && commentModel.pics.Contains("-"))
                        {
                            var arrList2 = commentModel.pics.Split(',');
                            foreach (var arrItem in arrList2)
                            {
                                if (!string.IsNullOrEmpty(arrItem))
                                {
                                    if (arrItem.StartsWith("http"))
                                    {
                                        CommentPic += $"<img src='{HttpUtility.HtmlEncode(arrItem)}' style='border-radius: 50px; width: 300px; '/>";
                                    }
                                    else
                                    {
                                        Picture picture21 = new PictureService().GetPicture(arrItem);

                                        if (picture21 != null)
                                        {
                                            CommentPic += $"<img src='https://media.example/{HttpUtility.HtmlEncode(picture21.path)}' style='border-radius: 50px; width: 300px; '/>";
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //取被完成之前的订单图片
                    var photoModel = new PhotoRecordService().GetModelByOrderno(OrderModel.orderNo);
                    if (photoModel != null)
                    {
                        if (!string.IsNullOrEmpty(photoModel.backOrderPic) && photoModel.backOrderPic.Contains("-"))
                        {
                            // Unlike the lists above, entries are not checked for an http prefix
                            // or emptiness; every entry goes to GetPicture and only pictures that
                            // are found are added.
                            var arrList2 = photoModel.backOrderPic.Split(',');
                            foreach (var arrItem in arrList2)
                            {

                                Picture picture21 = new PictureService().GetPicture(arrItem);

                                if (picture21 != null)
                                {
                                    BackOrderPhoto += $"<img src='https://media.example/{HttpUtility.HtmlEncode(picture21.path)}' style='border-radius: 50px; width: 300px; '/>";
                                }
                            }
                        }
                    }


                    // Null notes become empty strings so the text boxes show blank instead of
                    // null.
                    txtChangeStatusNote.Text = OrderModel.changeStatusNote == null ? "" : OrderModel.changeStatusNote;
                    txtSurvivalRemark.Text = OrderModel.survivalRemark == null ? "" : OrderModel.survivalRemark;
                    tbremark.Text = OrderModel.remark2;

                    //订单预计开始时间
                    txtBookTime.Text = OrderModel.bookTime.ToString();

                    // Only the first package's count is shown; with no packages the box keeps its
                    // markup value.
                    if (OrderModel.Packages != null)
                    {
                        if (OrderModel.Packages.Count() > 0)
                        {
                            txtPackageCount.Text = OrderModel.Packages[0].count.ToString();
                        }
                    }

                    if (OrderModel == null)
                    {
                        OrderModel = new Order();
                    }
                }
                catch (Exception)
                {
                    // Any failure while loading leaves an empty order with an empty package list,
                    // and controls not yet filled keep their markup values.
                    OrderModel = new Order();
                    OrderModel.Packages = new List<OrderPackage>();
                }
            }

            // Runs outside the first-request block, so the path strings are rebuilt on postbacks
            // as well.
            GetOrderMapData(orderNo);//绘制地图

            // Reloaded on every request, postbacks included.
            VirtualMobileCallLogList = new VirtualMobileALiService().GetCallLog(orderNo);//虚拟电话线路

        }

        /// <summary>
        /// 权限控制
        /// </summary>
        void RoleControlCheck()
        {
            //判断是否系统管理员admin
            if (GetAdminInfo().user_name.ToLower().Contains("admin"))
            {
                // The check ignores case and matches anywhere in the name, so "SuperAdmin"
                // lowercased to "superadmin" turns on both flags whatever the role checks below
                // return.
                isAdminControl = true;
                isCanGetVoice = true;
            }

            // Without the inside edit right on order_list the submit button is hidden, even for
            // admin-named users.
            if (!ChkInsideUserRole("order_list", DTEnums.ActionEnum.Edit.ToString()))
            {
                btnSubmit.Visible = false;
            }
            else
            {
                isAdminControl = true;
            }

            //取消服务显示
            if (ChkUserRole("order_list", DTEnums.ActionEnum.CancelService.ToString()))
            {
                // Only widens isAdminControl; it does not make a hidden submit button visible
                // again.
                isAdminControl = true;
            }

            if (ChkUserRole("order_list", DTEnums.ActionEnum.GetMP3.ToString()))
            {
                isCanGetVoice = true;
            }
        }

        /// <summary>
        /// Joins the titles of the order's stops, each followed by a pipe: stops A and B give
        /// "A|B|", and no stops give an empty string.
        /// </summary>
        public string GetOrderListData(string no)
        {
            var list = new OrderItemService().GetStopListByOrderNo(no);

            var str = "";
            foreach (var item in list)
            {
                str += item.title + "|";
            }
            return str;
        }

        /// <summary>
        /// Fills the map strings for the order: tracked points between the order's service start
        /// and completion times, item positions, and the matching timestamps.
        /// </summary>
        void GetOrderMapData(string no)
        {
            //加载地图
            if (isOpenLoadOrderMap)
            {
                OrderLocationJsonData = "";

                // Loaded here on its own, so the time range does not depend on OrderModel; when
                // the order is not found, both time arguments are null.
                var orderModel = new OrderService().GetOrderInfo(no);//offcieRunning 当前订单

                // Points are selected by the service time window, not by order number.
                locations = new OrderLocationService().GetLocationListByTime(orderModel?.serviceTime.ToString(), orderModel?.serviceCompletedTime.ToString());		//获取路径点根据时间

                // Sorted by insertTime so the path draws in the order the points were recorded.
                locations = locations.OrderBy(s => s.insertTime).ToList();

                var OrderItemList = new OrderItemService().GetListByOrderNo(no);

                var orderLocationsString = new StringBuilder();

                //获取订单子项位置
                foreach (var item in OrderItemList)
                {
                    // Each item adds "lng,lat-", so two items give "lng1,lat1-lng2,lat2-", ending
                    // in a hyphen.
                    orderLocationsString.Append($"{item.lng},{item.lat}-");
                }
                OrderItemLocationData = orderLocationsString.ToString();

                // Start and end come from OrderModel as set earlier in this request; a zero or
                // negative value in any of the four coordinates skips both ends.
                if (OrderModel != null && OrderModel.StartAddressesLat > 0 && OrderModel.StartAddressesLng > 0 && OrderModel.EndAddressesLat > 0 && OrderModel.EndAddressesLng > 0)
                {
                    locations.Insert(0, new OrderLocation() { lat = OrderModel.StartAddressesLat, lng = OrderModel.StartAddressesLng, course = 0, speed = 0 });
                    // Inserting at Count appends, so the end address becomes the last point after
                    // the tracked ones.
                    locations.Insert(locations.Count, new OrderLocation() { lat = OrderModel.EndAddressesLat, lng = OrderModel.EndAddressesLng, course = 0, speed = 0 });
                }


                //取回地址路径
                if (locations?.Any() == true)
                {
                    var str = new StringBuilder();
                    var dateTimeString = new StringBuilder();
                    foreach (var item in locations)
                    {
                        str.Append($"{item.lng},{item.lat}-");
                        dateTimeString.Append($"{item.insertTime}-");
                    }
                    OrderLocationJsonData = str.ToString();

                    pathDateTimeString = dateTimeString.ToString();


                    dateTimeString.Clear();
                    str.Clear();
                }
            }
        }


        /// <summary>
        /// Applies the form to the stored order, logs the status change, saves, then force-assigns
        /// the order when a phone number is entered.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string orderNo = DTRequest.GetString("no").ToString();
            // Reloaded from storage, so fields the form does not cover keep their stored values.
            OrderModel = new OrderService().GetOrderInfo(orderNo);
            string status_note = txtChangeStatusNote.Text.Trim();
            string survivalRemark = txtSurvivalRemark.Text.Trim();
            // A changed status needs a note; saving with the same status and no note is allowed.
            // The alert sends the user back to this page in edit mode.
            if (OrderModel.status != Convert.ToInt32(ddlStatus.SelectedValue) && string.IsNullOrEmpty(status_note))
            {
                JscriptMsg("请先填写状态修改备注信息！", $"order_edit.aspx?no={OrderModel.orderNo}&isEdit=true");
                txtChangeStatusNote.Focus();
                return;
            }
            OrderModel.changeStatusNote = status_note;
            // Parse throws on text that is not a date, and nothing is saved in that case.
            OrderModel.bookTime = DateTime.Parse(txtBookTime.Text);
            //记录操作日志            
            AddAdminLog(DTEnums.ActionEnum.Edit.ToString(), string.Format("用户:{0} 将订单 {1} 的 {2} 状态修改为: {3} 状态,原因:{4}", GetAdminInfo().user_name, OrderModel.orderNo, GetOrderStatusName(OrderModel.status, OrderModel.cancelStatus), GetOrderStatusName(Convert.ToInt32(ddlStatus.SelectedValue), OrderModel.cancelStatus), status_note), OrderModel.orderNo, 2);

            // The log above was written before any change, so it records the old and requested
            // status names, both using the stored cancelStatus; the editor's name is then stored
            // as the follower.
            OrderModel.FollowUser = GetAdminInfo().user_name;
            // The values 11, 9 and 10 only set cancelStatus and keep the stored status; for
            // example, choosing 9 sets cancelStatus 3 and leaves status as it was. Any other
            // non-negative value becomes the new status.
            if (Convert.ToInt32(ddlStatus.SelectedValue).Equals(11))
            {
                OrderModel.cancelStatus = 1;
            }
            else if (Convert.ToInt32(ddlStatus.SelectedValue).Equals(9))
            {
                OrderModel.cancelStatus = 3;
            }
            else if (Convert.ToInt32(ddlStatus.SelectedValue).Equals(10))
            {
                OrderModel.cancelStatus = 0;
            }
            else
            {
                // A negative value changes neither status nor cancelStatus.
                if (Convert.ToInt32(ddlStatus.SelectedValue) >= 0)
                {
                    var orderStatus = Convert.ToInt32(ddlStatus.SelectedValue);
                    // A selection of 10502 is stored as 10600.
                    if (orderStatus == 10502)
                    {
                        orderStatus = 10600;
                    }

                    // For these three statuses finishTime is set to now only when it is empty, so
                    // saving an order again keeps its first finish time.
                    if (orderStatus == 11000
                        || orderStatus == 20700
                        || orderStatus == 30700)
                    {
                        if (OrderModel.finishTime == null)
                        {
                            OrderModel.finishTime = DateTime.Now;
                        }
                    }
                    OrderModel.status = orderStatus;

                }
            }

            // Each dropdown value is converted with Convert.ToInt32, so a value that is not a
            // number throws before the save.
            OrderModel.ReasonType = Convert.ToInt32(ddlReasonType.SelectedValue);
            OrderModel.LockStatus = Convert.ToInt32(ddltousu.SelectedValue);
            OrderModel.IsMatchOrder = Convert.ToInt32(ddlmatch.SelectedValue);
            OrderModel.FollowOrder = Convert.ToInt32(ddlFollowOrder.SelectedValue);
            OrderModel.OffLine = Convert.ToInt32(ddlOffline.SelectedValue);
            OrderModel.reviewStatus = Convert.ToInt32(ddlReview.SelectedValue);
            // The two hidden field values are joined with no separator.
            OrderModel.TelRecord = jobcheckStr.Value + driverTelStr.Value;
            OrderModel.survivalRemark = survivalRemark;
            // survivalState is 1 when a survival remark is entered and 0 when the box is blank.
            OrderModel.survivalState = txtSurvivalRemark.Text.Trim() == "" ? 0 : 1;
            OrderModel.remark2 = tbremark.Text.Trim();

            // Saved before the forced assignment below, which reuses the order number and distance
            // of this model.
            new OrderService().Save(OrderModel);

            // Order type 3 looks the number up among workers; any other type looks it up among
            // drivers. Both need a matching account and a stored point, whose coordinates are
            // passed as the assignee's location; without either, nothing is assigned.
            if (txtSpecialTel.Text.Trim() != "")
            {
                //抢单
                if (OrderModel.OrderTypes == 3)
                {
                    var workerModel = new UserWorkerService().GetByTel(txtSpecialTel.Text.Trim());
                    if (workerModel != null)
                    {
                        var point = new WorkerPointService().GetWorkerPoint(workerModel.id.ToString());
                        if (point != null)
                        {
                            try
                            {
                                //强制抢单
                                new OrderService().SnapWorkerOrderHt(workerModel.id.ToString(), OrderModel.orderNo, OrderModel.totalDistance, point.lng, point.lat);
                            }
                            catch (Exception)
                            { }
                        }
                    }
                }
                else
                {
                    var driverModel = new UserBusinessService().GetByTel(txtSpecialTel.Text.Trim());
                    if (driverModel != null)
                    {
                        var point = new DriverPointService().GetDriverPoint(driverModel.id.ToString());
                        if (point != null)
                        {
                            try
                            {
                                //强制抢单
                                new OrderService().SnapOrderHt(driverModel.id.ToString(), OrderModel.orderNo, OrderModel.totalDistance, point.lng, point.lat);
                            }
                            catch (Exception)
                            { }
                        }
                    }
                }
            }

            // Shows the success message and goes to the order list.
            JscriptMsg("修改成功！", "../trip/order_list.aspx");
        }

        /// <summary>
        /// 获取订单语音地址
        /// </summary>
        /// <param name="orderVoiceResource"></param>
        /// <returns></returns>
        public string GetOrderVoicePath(OrderPrivacyVoiceResource orderVoiceResource)
        {
            // A recording already saved gets a temporary address for its stored object path;
            // otherwise, including a null resource, the original download address or null is
            // returned.
            var helper = new AliyunOSSHelper(ConfigService.IsDev);
            return orderVoiceResource?.isDownload == true
                        ? helper.GetTempUrl(orderVoiceResource?.saveUrl)
                        : orderVoiceResource?.downloadUrl;

        }

        /// <summary>
        /// 获取订单语音地址
        /// </summary>
        /// <param name="orderVoiceResource"></param>
        /// <returns></returns>
        public string GetOrderMoveVoicePath(OrderDyplsapiVoiceResource orderVoiceResource)
        {
            // Same choice as GetOrderVoicePath, for the other recording type.
            var helper = new AliyunOSSHelper(ConfigService.IsDev);
            return orderVoiceResource?.isDownload == true
                        ? helper.GetTempUrl(orderVoiceResource?.saveUrl)
                        : orderVoiceResource?.downloadUrl;
        }

        /// <summary>
        ///  保存语音到本地私有服务器
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="voiceResource"></param>
        /// <param name="i"></param>
        private void SavePathMoveToLocal(string orderNo, OrderDyplsapiVoiceResource voiceResource, int i)
        {
            var helper = new AliyunOSSHelper(ConfigService.IsDev);

            //获取存储路径
            var path = System.IO.Path.Combine("upload/orderVoice/", orderNo, i + ".mp3").Replace('\\', '/');

            // The path is upload/orderVoice/{orderNo}/{i}.mp3 with backslashes made forward
            // slashes, so order 42 and i 3 give upload/orderVoice/42/3.mp3. The record is changed
            // and saved only when the upload reports success; otherwise it stays as it was.
            if (helper.PutObject(DownLoadFielToMemoryStream(voiceResource.downloadUrl), path))
            {
                voiceResource.saveUrl = path;
                voiceResource.isDownload = true;
                voiceResource.remorks = "已保存";
                new OrderDyplsapiVoiceResourceService().Save(voiceResource);
            }
        }


        /// <summary>
        ///  保存语音到本地私有服务器
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="voiceResource"></param>
        /// <param name="i"></param>
        private void SavePathToLocal(string orderNo, OrderPrivacyVoiceResource voiceResource, int i)
        {

            var helper = new AliyunOSSHelper(ConfigService.IsDev);

            //获取存储路径
            var path = System.IO.Path.Combine("upload/orderVoice/", orderNo, i + ".mp3").Replace('\\', '/');

            // Same as SavePathMoveToLocal for the other record type: on a successful upload,
            // saveUrl, isDownload and remorks are set and the record is saved.
            if (helper.PutObject(DownLoadFielToMemoryStream(voiceResource.downloadUrl), path))
            {
                voiceResource.saveUrl = path;
                voiceResource.isDownload = true;
                voiceResource.remorks = "已保存";
                new OrderPrivacyVoiceResourceService().Save(voiceResource);
            }
        }


        /// <summary>
        /// 叫车列表
        /// </summary>
        /// <param name="snapdriverids"></param>
        /// <returns></returns>
        public string GetSnapWorkers(string snapdriverids, int ordertypes)
        {
            // Order type 3 reads the ids as worker ids; any other type reads them as driver ids.
            // Empty entries and ids with no record are skipped, and each name is followed by a
            // comma, so "5,,7" with only 5 found gives that name plus a comma.
            var workerNames = "";

            if (string.IsNullOrEmpty(snapdriverids))
            {
                workerNames = "";
            }
            else
            {
                if (ordertypes == 3)
                {
                    var workerIds = snapdriverids.Split(',');
                    foreach (var item in workerIds)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            var model = new UserWorkerService().GetById(item);

                            if (model != null)
                            {
                                workerNames += model.name + ",";
                            }
                        }
                    }
                }
                else
                {
                    var driverIds = snapdriverids.Split(',');
                    foreach (var item in driverIds)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            var model = new UserBusinessService().GetById(item);

                            if (model != null)
                            {
                                workerNames += model.name + ",";
                            }
                        }
                    }
                }
            }


            return workerNames;
        }

        /// <summary>  
        /// 下载文件到内存中  
        /// </summary>  
        /// <param name="url">URL文件路径</param>  
        /// <returns>文件内容</returns>  
        private MemoryStream DownLoadFielToMemoryStream(string url)
        {
            // Downloads the whole body into one buffer and returns it as a stream for upload.
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            HttpWebResponse response = request.GetResponse() as HttpWebResponse;
            MemoryStream ms = null;
            using (Stream stream = response.GetResponseStream())
            {
                // The buffer is sized from the response's Content-Length header.
                byte[] bs = new byte[response.ContentLength];
                int length = 0;
                int read = 0;
                do
                {
                    // Reads repeatedly into the unfilled part of the buffer; the loop ends when
                    // Read returns 0, which also happens once the buffer is full because the
                    // requested count is then 0.
                    read = stream.Read(bs, length, bs.Length - length);
                    length += read;
                } while (read > 0);

                // The stream wraps the filled buffer and starts at position 0.
                ms = new MemoryStream(bs);
            }
            // The response is closed once the body is in the buffer; the returned stream does not
            // depend on it.
            response.Close();
            return ms;

        }
    }
}
