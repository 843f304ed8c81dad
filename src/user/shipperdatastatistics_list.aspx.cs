/*
 * Shows shipper statistics filtered by date range, app type and city. It reports the current user
 * count, the finished and cancelled order counts, their total and the finished share. Filters are
 * kept in a dictionary stored in Session under pageCode. The first visit captures the controls'
 * defaults, later visits restore the saved filters into the controls, and the search button
 * captures them again. BindData maps the filters to the query keys star, end, TerminalType and
 * city.
 */
using RENVENIX.Common;
using RENVENIX.Common.Extension;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using RENVENIX.Web.service;
using RENVENIX.Web.service.admin;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.user
{
    public partial class shipperdatastatistics_list : ManagePage
    {
        /// <summary>
        /// 查询字典
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        /// <summary>
        /// 页面编号 用于保存页面搜索条件
        /// </summary>
        public string pageCode = "shipperdatastatistics_list";

        public int currentUserCount = 0;
        /// <summary>
        /// Declared decimal so the percentage division keeps fractions. For example, 3 finished and
        /// 1 cancelled give 75.00%.
        /// </summary>
        public decimal finishedOrderCount = 0.00M;
        public decimal cancelOrderCount = 0.00M;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindCity();
                InitSearch();
            }
        }

        #region 加载查询
        private void InitSearch()
        {
            // BindCity runs first, so the city default captured on the first visit is the 请选择
            // placeholder.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = Session[pageCode] as Dictionary<string, string>;
                if (searchDic.ContainsKey("starTime"))
                {
                    this.txtStar.Text = searchDic["starTime"];
                }
                if (searchDic.ContainsKey("endTime"))
                {
                    this.txtEnd.Text = searchDic["endTime"];
                }
                // Read without a key check. LoadSearch writes all four keys, so a dictionary it
                // saved contains appType.
                this.ddlappType.SelectedValue = searchDic["appType"];
                if (searchDic.ContainsKey("city"))
                {
                    // IndexOf gives -1 when the saved city is no longer listed, which clears the
                    // selection.
                    this.ddlCity.SelectedIndex = this.ddlCity.Items.IndexOf(this.ddlCity.Items.FindByValue(searchDic["city"]));
                }
                BindData();
            }
        }

        private void LoadSearch()
        {
            searchDic["starTime"] = this.txtStar.Text;
            searchDic["endTime"] = this.txtEnd.Text;
            searchDic["appType"] = this.ddlappType.SelectedValue;
            searchDic["city"] = this.ddlCity.SelectedValue;
            Session[pageCode] = searchDic;
            BindData();
        }
        #endregion

        #region 数据绑定
        public void BindData()
        {
            Dictionary<string, string> dic = new Dictionary<string,string>();
            if(searchDic.ContainsKey("starTime") && !string.IsNullOrEmpty(searchDic["starTime"]))
            {
                DateTime star;
                // On a failed parse star stays DateTime.MinValue and is still added as a filter.
                DateTime.TryParse(searchDic["starTime"],out star);
                dic.Add("star", star.ToString());
            }
            if (searchDic.ContainsKey("endTime") && !string.IsNullOrEmpty(searchDic["endTime"]))
            {
                DateTime end;
                DateTime.TryParse(searchDic["endTime"],out end);
                // One day is added so that the whole end day is included: an end of day D becomes
                // midnight at the start of D+1.
                dic.Add("end", end.AddDays(1).ToString());
            }
            // A value of -1 or below adds no app-type filter.
            if (StringExt.ToInt(searchDic["appType"]) > -1)
            {
                dic.Add("TerminalType", searchDic["appType"]);
            }
            // 请选择 is the placeholder that BindCity inserts; choosing it adds no city filter.
            if (searchDic["city"] != "请选择")
            {
                dic.Add("city", searchDic["city"]);
            }

            currentUserCount = new UserShipperService().GetCurrentUserCount(dic);

            // Only the Count of the returned list is kept, converted to decimal.
            finishedOrderCount =  new OrderService().GetFinishedOrCancelOrderCount(dic, (int)DTEnum.OrderState.已完成,"").Count;
            cancelOrderCount = new OrderService().GetFinishedOrCancelOrderCount(dic, (int)DTEnum.OrderState.取消, "").Count;
            totalCount.InnerText = (finishedOrderCount + cancelOrderCount).ToString();
            // When there are no orders at all, the guard avoids dividing by zero and shows 0.00%.
            if ((finishedOrderCount + cancelOrderCount) != 0)
            {
                finishedPercentage.InnerText = ((finishedOrderCount / (finishedOrderCount + cancelOrderCount))*100).ToString("#0.00") + "%";
            }
            else
            {
                finishedPercentage.InnerText = "0.00%";
            }
        }

        public void BindCity()
        {
            List<Area> areaList = new AreaService().GetAreaListByStatus();
            // The placeholder's name also serves as its value, which is what BindData compares
            // against.
            areaList.Insert(0, new Area { name = "请选择" });
            this.ddlCity.DataSource = areaList;
            this.ddlCity.DataTextField = "name";
            this.ddlCity.DataValueField = "name";
            this.ddlCity.DataBind();
        }
        #endregion

        #region 查询
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Recaptures the controls into the session dictionary and rebinds.
            LoadSearch();
        }
        #endregion
    }
}
