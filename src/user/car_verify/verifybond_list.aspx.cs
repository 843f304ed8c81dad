/*
 * Manages bond award amounts per city and car type. It lists the existing settings with paging and
 * filters, and adds new ones from the same controls. The search values (key, car, city, page) live
 * in the searchDic field and are saved in Session under pageCode. Coming back to the page or
 * following a pager link restores them through InitSearch. BindData copies only the meaningful
 * filters into a new dictionary for the query and rebinds both drop-downs after the list.
 * btnAdd_Click uses txtKey as the amount and the two drop-downs as city and car.
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;


namespace RENVENIX.Web.admin.user.car_verify
{
    public partial class verifybond_list : ManagePage
    {
        public string pageCode = "verifybond_list";
        /// <summary>
        /// Filter state shared by InitSearch, LoadSearch and BindData. BindData reads the key and
        /// page entries without checking for them, so they must be filled first.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<DriverAwardSettting> DriverAward= new List<DriverAwardSettting>(); 
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {               
                InitSearch();

            }

        }

        /// <summary>
        /// 查询
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {  
            LoadSearch();
        }
          /// <summary>
        /// 初始化搜索条件
        /// </summary>
        private void InitSearch()
        {
            // First visit in this session: the current control values become the filters.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }

            else
            {
                // The stored dictionary is reused, and a page number in the query replaces the
                // stored one so that pager links work.
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string page = RENVENIX.Common.DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(page))
                {
                    searchDic["page"] = page;
                }
              
                txtKey.Text = searchDic["key"];
                if (searchDic.ContainsKey("car"))
                {
                    // FindByValue returns null for a value not in the list; IndexOf then gives -1
                    // and no item is selected.
                    ddlOpenCar.SelectedIndex = ddlOpenCar.Items.IndexOf(ddlOpenCar.Items.FindByValue(searchDic["car"]));
                }

                if (searchDic.ContainsKey("city"))
                {
                    ddlOpenCity.SelectedIndex = ddlOpenCity.Items.IndexOf(ddlOpenCity.Items.FindByValue(searchDic["city"]));
                }
                //绑定数据
                BindData();
            }

        }
        /// <summary>
        /// 添加查询条件
        /// </summary>
        private void LoadSearch()
        {
            // Every new search starts again at page 1.
            searchDic["key"] = txtKey.Text;
            searchDic["page"] = "1";
            searchDic["car"] = ddlOpenCar.SelectedValue;
            searchDic["city"] = ddlOpenCity.SelectedValue;
            Session[pageCode] = searchDic;//将搜索条件保存
            BindData();
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            Dictionary<string, string> searchDic = new Dictionary<string, string>();
            // Only non-empty filters reach the query. A car of Guid.Empty and a city of "-1" are
            // the placeholder items from DropDownListBind and mean no filter.
            if (!string.IsNullOrEmpty(this.searchDic["key"]))//金额
            {
                searchDic.Add("key", this.searchDic["key"]);
            }
            if (this.searchDic.ContainsKey("car")&&!this.searchDic["car"].Equals("")&&!this.searchDic["car"].Equals(Guid.Empty.ToString()))//车型
            {
                searchDic.Add("car", this.searchDic["car"]);
            }
            if (this.searchDic.ContainsKey("city") && !this.searchDic["city"].Equals("")&&!this.searchDic["city"].Equals("-1"))//城市
            {
                searchDic.Add("city", this.searchDic["city"]);
            }
            // The stored page text, or 1 if it is not a number.
            int pageIndex = RENVENIX.Common.StringExt.ToInt(this.searchDic["page"], 1);
            int pageSize = GetPageSize(10); //每页数量
            RENVENIX.Repository.Page<DriverAwardSettting> mapList = new DriverAwardSetttingService().GetDriverAwardSettingList(pageIndex, 
                pageSize, searchDic, " order by createtime desc");
            rptList.DataSource = mapList.Items;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();
            String url = RENVENIX.Common.Utils.CombUrlTxt("verifybond_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = RENVENIX.Common.Utils.OutPageList(pageSize, pageIndex, mapList.TotalItems, url, 8);
            // Both drop-downs are rebound after every list bind, with their placeholders first.
            DropDownListBind();
          
        }
        //添加
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // IsRepeat counts existing settings for the chosen city and car; zero or less means
            // the pair is still free.
            int count = new DriverAwardSetttingService().IsRepeat(ddlOpenCity.SelectedValue.ToInt(),
                ddlOpenCar.SelectedValue);
            if (count <= 0)
            {
                string areaId = ddlOpenCity.SelectedValue;
                Guid carId = Guid.Parse(ddlOpenCar.SelectedValue);
                // Placeholder selections (city "-1", car Guid.Empty) skip the add without any
                // message.
                if (areaId != "-1" && carId != Guid.Empty)
                {
                    decimal amount;
                    // Here txtKey holds the amount; text such as "abc" shows an error and stops.
                    if (!decimal.TryParse(txtKey.Text, out amount))
                    {
                        JscriptMsg("请输入正确的金额!", "verifybond_list.aspx");
                        return;
                    }
                    // The new setting is saved with status 1 and an empty remark.
                    DriverAwardSettting DriverAward = new DriverAwardSettting
                    {
                        areaId = areaId,
                        carTypeId = carId,
                        status = 1,
                        awardAmount = amount,
                        remorks = "",
                        createTime = DateTime.Now
                    };
                    new DriverAwardSetttingService().Add(DriverAward);
                    JscriptMsg("保存成功!", "verifybond_list.aspx");
                }
            }
            else
            {
                JscriptMsg("添加信息已经存在，不可以重复添加!", "verifybond_list.aspx");
            }
            
        }
        /// <summary>
        /// 绑定下拉框
        /// </summary>
        public void DropDownListBind()
        {
            //查询全部车型
            List<CarTypeDictionary> cardList = new CarTypeDictionaryService().GetCarListByStatus();
            // The placeholder at index 0 has Guid.Empty as its value; BindData and btnAdd_Click
            // treat that as no car chosen.
            cardList.Insert(0, new CarTypeDictionary() { id = Guid.Empty, name = "请选择车型" });
            ddlOpenCar.DataSource = cardList;
            ddlOpenCar.DataTextField = "name";
            ddlOpenCar.DataValueField = "id";
            ddlOpenCar.DataBind();
            //开通地区
            List<Area> areasList = new AreaService().GetAreaListByStatus();
            // The city placeholder uses -1, which is treated the same way as no city.
            areasList.Insert(0, new Area() { cityId = -1, name = "请选择城市" });
            ddlOpenCity.DataSource = areasList;
            ddlOpenCity.DataTextField = "name";
            ddlOpenCity.DataValueField = "cityId";
            ddlOpenCity.DataBind();
        }
        /// <summary>
        /// 根据城市城市
        /// </summary>
        public string GetAreaName(int id)
        {
            // Returns null when no area matches the city id.
            return new AreaService().getModelByCityId(id)?.name;
        }
        /// <summary>
        /// 根据id获取车型
        /// </summary>
        public string GetCarName(Guid id)
        {
            return new CarTypeDictionaryService().GetModel(id)?.name;
        }
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // Only a positive integer from the cookie is used; otherwise the default of 10.
            if (int.TryParse(Common.Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    Common.Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // The redirect carries no page value, so InitSearch restores the page and filters
            // stored in Session.
            Response.Redirect("verifybond_list.aspx");
        }
    }
}
