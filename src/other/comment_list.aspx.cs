/*
 * Paged comment list searchable by one chosen column plus an optional content flag, with the
 * search state kept in Session under pageCode. ddlColoum picks the column: phone-number columns
 * are turned into user ids through the shipper, business and worker services, and other columns
 * filter on the typed key directly. BindData also limits results to one car type for users with
 * the Verify right, accepts a pageSize query value, and orders newest first.
 */
using RENVENIX.Common;
using RENVENIX.Common.Enum;
using RENVENIX.Content;
using RENVENIX.Content.Enum;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Text;

namespace RENVENIX.Web.admin.other
{
    public partial class comment_list : ManagePage
    {
        public string pageCode = "comment_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// Name looked up in CarTypeDictionaryService to get the car-type code used by the Verify
        /// filter.
        /// </summary>
        public const  string carType = "顺丰车";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The drop-down must be bound before InitSearch restores its selected value.
                DropDownListBind();
                InitSearch();
            }
        }
        #region 搜索==============================

        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = (Session[pageCode] as Dictionary<string, string>);
                //分页参数，需要检验
                string page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    // Unlike the article list, a page change keeps the stored key.
                    searchDic["page"] = page;
                }
                // Relies on LoadSearch having stored "key" in this session dictionary.
                this.txtKey.Text = searchDic["key"];
                DropDownListBind();
                if (searchDic.ContainsKey("value"))
                {
                    this.ddlColoum.SelectedValue = searchDic["value"];
                }

                if (searchDic.ContainsKey("content"))
                {
                    // The content box is restored as checked only when a non-empty "content" entry
                    // was stored.
                    if (string.IsNullOrEmpty(searchDic["content"]))
                    {
                        this.ckContent.Checked = false;
                    }
                    else
                    {
                        this.ckContent.Checked = true;
                    }
                }
                else
                {
                    this.ckContent.Checked = false;
                }


                BindData();
            }
        }

        private void LoadSearch()
        {
            searchDic["key"] = txtKey.Text.Trim();
            searchDic["page"] = "1";
            searchDic["value"] = ddlColoum.SelectedValue;
            if (ckContent.Checked)
            {
                // "content" is written only when the box is checked, and BindData uses it only
                // while the box is still checked.
                searchDic["content"] = "valid";
            }
            Session[pageCode] = searchDic;
            BindData();
        }

        public string GetClassName(string status)
        {
            // Only "1" maps to "disable"; every other status maps to "success".
            switch (status)
            {
                case ("1"):
                    return "disable";
                default:
                    return "success";
            }
        }
        public void BindData()
        {
            int curPageIndex = StringExt.ToInt(searchDic["page"], 1);
            string requestPageSize = DTRequest.GetString("pageSize");
            int _default_size = 0;
            if (string.IsNullOrEmpty(requestPageSize))
            {
                _default_size = GetPageSize(10);
            }
            else
            {
                // A pageSize query value is saved in the cookie for later requests and becomes the
                // fallback passed to GetPageSize.
                Utils.WriteCookie(pageCode, "RENVENIXPage", requestPageSize.ToString(), 14400);
                _default_size = GetPageSize(requestPageSize.ToInt());
            }
            Dictionary<string, string> _countStrWhere = new Dictionary<string, string>();
            // Filtering needs both a key and a chosen column; the empty "请选择" entry turns column
            // filtering off.
            if (!string.IsNullOrEmpty(searchDic["key"]) && !string.IsNullOrEmpty(ddlColoum.SelectedValue))
            {
                if (ddlColoum.SelectedValue == "shipperId")
                {
                    // Phone numbers are looked up to user ids; with no match the ?. chain adds a
                    // null value under the column name.
                    _countStrWhere.Add(ddlColoum.SelectedValue, new UserShipperService().GetByTel(searchDic["key"])?.id.ToString());
                }
                else if (ddlColoum.SelectedValue == "driverId")
                {
                    _countStrWhere.Add(ddlColoum.SelectedValue, new UserBusinessService().GetByTel(searchDic["key"])?.id.ToString());
                }
                else if (ddlColoum.SelectedValue == "workerId")
                {
                    // Worker ids are filtered under the "driverId" column, not "workerId".
                    _countStrWhere.Add("driverId", new UserWorkerService().GetByTel(searchDic["key"])?.id.ToString());
                }
                else
                {
                    _countStrWhere.Add(ddlColoum.SelectedValue, searchDic["key"]);
                }
            }
            // Holders of the Verify right see only comments for the carType constant's car type.
            if (ChkUserRole(pageCode, DTEnums.ActionEnum.Verify.ToString()))
            {
                _countStrWhere.Add("carType", new CarTypeDictionaryService().GetCarIdByName(carType)?.code.ToString());
            }
            if (ckContent.Checked)
            {
                if (!string.IsNullOrEmpty(searchDic["content"]))
                {
                    _countStrWhere.Add("content", searchDic["content"]);
                }
            }
            // Newest comments come first.
            var commentList = new CommentService().Page(curPageIndex, _default_size, _countStrWhere, " order by createTime desc");
            rptList.DataSource = commentList.Items;
            rptList.DataBind();
            // In ASP.NET the page size must be one of this list's values, or setting SelectedValue
            // throws.
            ddltxtPageNum.SelectedValue = _default_size.ToString();

            string pageUrl = Utils.CombUrlTxt("comment_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(_default_size, curPageIndex, commentList.TotalItems, pageUrl);
        }

        /// <summary>
        /// 搜索
        /// </summary>
        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }


        public void DropDownListBind()
        {
            // Items show their label and post back their key, which is the column name BindData
            // filters on.
            List<DropDownColnum> ddc = GetListByDictionary();
            ddlColoum.DataSource = ddc;
            ddlColoum.DataTextField = "value";
            ddlColoum.DataValueField = "key";
            ddlColoum.DataBind();
        }

        /// <summary>
        /// 下拉框绑定
        /// </summary>
        /// <returns></returns>
        private List<DropDownColnum> GetListByDictionary()
        {
            List<DropDownColnum> adc = new List<DropDownColnum>();
            DropDownColnum ddc = new DropDownColnum { key = "", value = "请选择" };
            DropDownColnum ddc1 = new DropDownColnum { key = "orderNo", value = "订单号" };
            DropDownColnum ddc2 = new DropDownColnum { key = "shipperId", value = "评价方手机号" };
            DropDownColnum ddc3 = new DropDownColnum { key = "driverId", value = "被评价司机手机号" };
            DropDownColnum ddc4 = new DropDownColnum { key = "workerId", value = "被评价工人手机号" };
            DropDownColnum ddc5 = new DropDownColnum { key = "star", value = "星级" };
            // The "contents" column key is separate from the "content" entry that the checkbox
            // adds.
            DropDownColnum ddc6 = new DropDownColnum { key = "contents", value = "评价内容" };
            adc.Add(ddc);
            adc.Add(ddc1);
            adc.Add(ddc2);
            adc.Add(ddc3);
            adc.Add(ddc4);
            adc.Add(ddc5);
            adc.Add(ddc6);
            return adc;
        }

        #endregion

        //获取分页数
        private int GetPageSize(int _default_size)
        {
            int _cookiepagesize;
            // A positive cookie value wins, e.g. "30" gives 30; a missing, non-numeric or
            // non-positive value returns the argument.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _cookiepagesize))
            {
                if (_cookiepagesize > 0)
                {
                    return _cookiepagesize;
                }
            }
            return _default_size;
        }
    }
}
