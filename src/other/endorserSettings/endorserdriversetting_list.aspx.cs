/*
 * An admin page that lists settings records, each holding a city, a car type, an amount and a
 * finished-order amount. It can filter that list and add new records. The filters live in a
 * dictionary stored in Session under pageCode, so a return visit or a pager link rebuilds the same
 * search. Page_Load binds the two dropdowns before InitSearch, because restoring a stored
 * selection needs the items to exist. The page size comes from a cookie that
 * txtPageNum_TextChanged writes and GetPageSize reads.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using RENVENIX.Repository;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;

namespace RENVENIX.Web.admin.other.endorserSettings
{
    public partial class endorserdriversetting_list : ManagePage
    {
        /// <summary>
        /// Used both as the Session key for the search state and as the cookie name for the page
        /// size, so every search and paging path on this page depends on it.
        /// </summary>
        public string pageCode = "endorserdriversetting_list";
        /// <summary>
        /// Holds the keys key, orderAmount, page, car and city. LoadSearch writes all five and then
        /// puts this same dictionary into Session.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first GET. Postbacks go straight to the button or text-changed
            // handlers.
            if (!IsPostBack)
            {
                DropDownListBind();
                InitSearch();
            }
        }
        
        #region Event
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        /// <summary>
        /// With no stored state, this reads the still-empty controls through LoadSearch. Otherwise
        /// it copies the stored filters back into the controls before binding.
        /// </summary>
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                //保持搜索状态
                searchDic = Session[pageCode] as Dictionary<string, string>;

                // A page value in the query string comes from a pager link built in BindData. It
                // replaces the stored page number.
                var page = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
                // key and orderAmount are read without a ContainsKey check, because LoadSearch
                // always writes them.
                txtKey.Text = searchDic["key"];
                txtOrderAmount.Text = searchDic["orderAmount"];
                if (searchDic.ContainsKey("car"))
                {
                    // If the stored value is no longer in the list, FindByValue gives null and
                    // IndexOf gives -1, which clears the selection.
                    ddlOpenCar.SelectedIndex = this.ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["car"]));
                }
                if (searchDic.ContainsKey("city"))
                {
                    ddlOpenCity.SelectedIndex = this.ddlOpenCity.Items.IndexOf(ddlOpenCity.Items.FindByValue(searchDic["city"]));
                }
                BindData();
            }
        }
        /// <summary>
        /// Puts the page back to "1", so each new search starts at the first page of results.
        /// </summary>
        private void LoadSearch()
        {
            // Shows an error message when a box holds non-numeric text. The steps below still run.
            isDouble();
            searchDic["key"] = txtKey.Text;
            searchDic["orderAmount"] = txtOrderAmount.Text;
            searchDic["page"] = "1";
            searchDic["car"] = this.ddlOpenCar.SelectedValue;
            searchDic["city"] = this.ddlOpenCity.SelectedValue;
            Session[pageCode] = searchDic;

            BindData();
        }
        #endregion

        #region Function
        /// <summary>
        /// Turns searchDic into the filter keys the service takes. Non-numeric amounts and
        /// placeholder dropdown values are left out, and orderAmount is sent as
        /// finishedOrderAmount.
        /// </summary>
        public void BindData()
        {
            Dictionary<string, string> searchs = new Dictionary<string, string>();

            // A key of "abc" or an empty key is not added, so only a number such as "5" filters
            // the list.
            if (!string.IsNullOrEmpty(searchDic["key"]) && IsNumberic(searchDic["key"]))
            {
                searchs.Add("key", searchDic["key"]);
            }
            if (!string.IsNullOrEmpty(searchDic["orderAmount"]) && IsNumberic(searchDic["orderAmount"]))
            {
                searchs.Add("finishedOrderAmount", searchDic["orderAmount"]);
            }
            // Guid.Empty is the value of the placeholder item inserted by DropDownListBind, so
            // choosing the placeholder means no car filter.
            if (searchDic.ContainsKey("car") && !searchDic["car"].Equals("") && !searchDic["car"].Equals(Guid.Empty.ToString()))
            {
                searchs.Add("car", searchDic["car"]);
            }
            // "-1" is the city placeholder value from DropDownListBind.
            if (searchDic.ContainsKey("city") && !searchDic["city"].Equals("")&&!searchDic["city"].Equals("-1"))
            {
                searchs.Add("city", searchDic["city"]);
            }
            // A missing or unreadable page value is passed with 1 as the fallback.
            int pageno = searchDic["page"].ToInt(1);
            var perpage = GetPageSize(10);
            var list = new DriverInviteSettingService().Page(pageno, perpage, searchs, " order by createtime desc");
            rptList.DataSource = list.Items;
            rptList.DataBind();
            // Writes the page size in use back into the box, so txtPageNum_TextChanged only fires
            // when the user changes it.
            txtPageNum.Text = perpage.ToString();

            // The page parameter of the link template is the token __id__. A pager link built from
            // it returns with ?page=, which InitSearch reads.
            string urlparam = Utils.CombUrlTxt("endorserdriversetting_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(perpage, pageno, list.TotalItems, urlparam, 8);
        }
        #endregion

        /// <summary>
        /// Both boxes must be numeric. Then the city and car pair must not exist yet, and neither
        /// dropdown may be on its placeholder. New records get status 1 and a finishedOrderCount of
        /// 1.
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {

            // Both amounts are needed to add (an empty one made Convert.ToDecimal throw below).
            if (!IsNumberic(txtKey.Text))
            {
                JscriptMsg("输入字符不规范!", "endorserdriversetting_list.aspx");
            }
            else if (!IsNumberic(txtOrderAmount.Text))
            {
                JscriptMsg("输入字符不规范!", "endorserdriversetting_list.aspx");
            }
            else
            {
                // A count above zero means a record for this city and car type already exists.
                int isRepeat = new DriverInviteSettingService().IsRepeat(ddlOpenCity.SelectedValue.ToInt(), ddlOpenCar.SelectedValue);
                if (isRepeat > 0)
                {
                    JscriptMsg("添加信息已经存在，不可以重复添加!", "endorserdriversetting_list.aspx");
                }
                else
                {
                    string city = ddlOpenCity.SelectedValue;
                    // The car dropdown values are the Guid id fields bound in DropDownListBind.
                    Guid car = Guid.Parse(ddlOpenCar.SelectedValue);
                    // If either dropdown is on its placeholder, nothing is saved and no message is
                    // shown.
                    if (city != "-1" && car != Guid.Empty)
                    {

                        DriverInviteSetting driverInviteSetting = new DriverInviteSetting()
                        {
                            areaId = city,
                            carTypeId = car,
                            status = 1,
                            amount = Convert.ToDecimal(txtKey.Text.ToString()),
                            finishedOrderAmount = Convert.ToDecimal(txtOrderAmount.Text.ToString()),
                            finishedOrderCount = 1,
                            remorks = "",
                            createTime = DateTime.Now
                        };
                        new DriverInviteSettingService().Add(driverInviteSetting);
                        JscriptMsg("保存成功!", "endorserdriversetting_list.aspx");
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a placeholder at index 0 of each list. Its value, Guid.Empty for cars and -1 for
        /// cities, is what BindData and btnAdd treat as no selection.
        /// </summary>
        public void DropDownListBind()
        {
            var carList = new CarTypeDictionaryService().GetCarListByStatus();
            carList.Insert(0,new CarTypeDictionary {
                id=Guid.Empty,name="请选择车型"
            });
            ddlOpenCar.DataSource = carList;
            ddlOpenCar.DataTextField = "name";
            ddlOpenCar.DataValueField = "id";
            ddlOpenCar.DataBind();

            var cityList= new AreaService().GetAreaListByStatus();
            cityList.Insert(0, new Area
            {
                cityId=-1,name="请选择城市"
            });
            ddlOpenCity.DataSource = cityList;
            ddlOpenCity.DataTextField = "name";
            ddlOpenCity.DataValueField = "cityId";
            ddlOpenCity.DataBind();
        }

        /// <summary>
        /// Checks only when at least one box has text. For example, key "5" with an empty order
        /// amount fails the second test, because an empty string does not convert.
        /// </summary>
        public void isDouble()
        {
            if (txtKey.Text != "" || txtOrderAmount.Text != "")
            {
                if (!IsNumberic(txtKey.Text))
                {
                    JscriptMsg("输入字符不规范!", "endorserdriversetting_list.aspx");
                }
                else if (!IsNumberic(txtOrderAmount.Text))
                {
                    JscriptMsg("输入字符不规范!", "endorserdriversetting_list.aspx");
                }
            }
        }
        public bool IsNumberic(string oText)
        {
            try
            {
                double number = Convert.ToDouble(oText);
                return true;

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The ?. gives null when no area has this city id.
        /// </summary>
        public string GetAreaName(int id)
        {
            return new AreaService().getModelByCityId(id)?.name;
        }
        /// <summary>
        /// The ?. gives null when no car type has this id.
        /// </summary>
        public string GetCarName(Guid id)
        {
            return new CarTypeDictionaryService().GetModel(id)?.name;
        }

        /// <summary>
        /// Only a positive whole number in the cookie is used. "0", "-3" or "abc" gives the default
        /// of 10.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int pageSize;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pageSize))
            {
                if (pageSize > 0)
                {
                    return pageSize;
                }
            }
            return _default_size;
        }

        /// <summary>
        /// Stores only a positive size, then always redirects. The fresh GET runs InitSearch and
        /// rebuilds the list from Session with the new size.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int pageNum;
            if (int.TryParse(txtPageNum.Text.Trim(), out pageNum))
            {
                if (pageNum > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", pageNum.ToString(), 14400);
                }
            }
            Response.Redirect("endorserdriversetting_list.aspx");
        }
    }
}
