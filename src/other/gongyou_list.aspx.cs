/*
 * Admin list page for FriendApply records, filtered by keyword, date range and province, city and
 * village. On first load InitSearch either builds criteria from the controls through LoadSearch or
 * restores them from Session under pageCode, and puts the area choice back into either the hidden
 * fields or the select boxes; both routes end in BindData. BindData maps the criteria to a filter
 * dictionary, turns area ids into names through CityService and lets the admin's own area name
 * override the city. It then binds one page and fills three totals. GetAreaName and GetBuyVipInfo
 * format display text for rows.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other
{
    public partial class gongyou_list : ManagePage
    {
        /// <summary>
        /// pageCode is the permission code and also the key for the Session criteria and the
        /// page-size cookie.
        /// </summary>
        public string pageCode = "gongyou_list";
        /// <summary>
        /// Empty at the start of every request. It is filled by InitSearch on first load or by
        /// LoadSearch when searching.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        /// <summary>
        /// The three totals are set in BindData and are public, so the page's markup can reach
        /// them.
        /// </summary>
        public int totalUserWorkerCount = 0;
        public int totalVipWorkerCount = 0;
        public int totalFriendCount = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString());
            if (!IsPostBack)
            {
                InitSearch();

                // The ?. yields null instead of throwing when GetAdminInfo returns no admin.
                hidValue.Value = GetAdminInfo()?.user_name;
            }
        }
        #region 初始化信息=================================
        private void InitSearch()
        {
            // No saved criteria: take the defaults from the controls, save them and bind.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                searchDic = (Session[pageCode] as Dictionary<string, string>);
                // The query's page value replaces the stored one even when it is empty, so a
                // reload without ?page= does not keep the stored page.
                searchDic["page"] = DTRequest.GetString("page");

                this.txtKey.Text = searchDic["keywords"];
                if (searchDic.ContainsKey("star"))
                {
                    this.txtStar.Text = searchDic["star"];
                }
                if (searchDic.ContainsKey("end"))
                {
                    this.txtEnd.Text = searchDic["end"];
                }
                // When "check" is stored as "1", the area ids go back into the hidden fields and
                // the checkbox is ticked. Otherwise they go into the three select boxes.
                if (searchDic.ContainsKey("check") && searchDic["check"] == "1")
                {
                    isCheckArea.Checked = true;
                    this.hfProvince.Value = searchDic["province"];
                    this.hfCity.Value = searchDic["city"];
                    this.hfVillage.Value = searchDic["village"];
                }
                else
                {
                    // province, city and village are read without ContainsKey. LoadSearch always
                    // stores all three.
                    this.selProvince.Value = searchDic["province"];
                    this.selCity.Value = searchDic["city"];
                    this.selVil.Value = searchDic["village"];
                }
                BindData();
            }
         
        }
        #endregion
        //加载数据
        public void BindData()
        {
            int page = searchDic["page"].ToInt(1);
            // Page size comes from the cookie, or 20 when it is missing, unparsable or not
            // positive.
            int size =GetPageSize(20); //每页数量
            Dictionary<string, string> p1 = new Dictionary<string, string>();
            if (searchDic.ContainsKey("keywords"))
            {
                if (!string.IsNullOrEmpty(searchDic["keywords"]))
                {
                    p1.Add("keywords", searchDic["keywords"]);
                }
            }
            // A start date that fails to parse sets time1 to the current time but adds no filter,
            // so only a start date that parses is sent.
            if (searchDic.ContainsKey("star")&&!string.IsNullOrEmpty(searchDic["star"]))
            {
                DateTime time1;

                if (!DateTime.TryParse(searchDic["star"], out time1))
                {
                    time1 = DateTime.Now;
                }
                else
                {
                    DateTime.TryParse(searchDic["star"], out time1);
                    p1.Add("star", time1.ToString());
                }
            }
            if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
            {
                DateTime time2;
                // End is sent only when it parses, moved one day on. An end of the 5th is sent as
                // the 6th at 00:00, which covers the whole 5th.
                if (DateTime.TryParse(searchDic["end"], out time2))
                {
                    DateTime.TryParse(searchDic["end"], out time2);

                    p1.Add("end", time2.AddDays(1).ToString());
                }

            }
         
            // Area filters are sent as names, not ids: the stored id is looked up in CityService
            // and its name is added. Empty or "-1" means no province filter.
            if (!string.IsNullOrEmpty(searchDic["province"]) && searchDic["province"] != "-1")
            {
                string cityName = "-1";
                if (searchDic["province"].ToInt() != -1)
                {
                    cityName = new CityService().GetModel(searchDic["province"].ToInt()).name;
                }
                p1.Add("province", cityName);
            }

            // When the admin has an area name, it replaces the city chosen on the form. With a
            // comma, only the part before the first comma is used, so "A,B" sends "A".
            string areaname = GetAdminInfo().areaname;
            if (!string.IsNullOrEmpty(areaname))
            {
                if (areaname.Contains(","))
                {
                    p1.Add("city", areaname.Split(',')[0]);
                }
                else
                {
                    p1.Add("city", areaname);
                }
            }
            else
            {
                // Only admins without an area name filter by the city chosen on the form. Empty or
                // "-1" means no city filter.
                if (!string.IsNullOrEmpty(searchDic["city"]) && searchDic["city"] != "-1")
                {
                    string cityName = "-1";
                    if (searchDic["city"].ToInt() != -1)
                    {
                        cityName = new CityService().GetModel(searchDic["city"].ToInt()).name;
                    }
                    p1.Add("city", cityName);
                }
            }
            // The village is skipped when empty or "0", whereas province and city are skipped on
            // "-1".
            if (!string.IsNullOrEmpty(searchDic["village"]) && searchDic["village"] != "0")
            {
                string villageName = "-1";
                if (searchDic["village"].ToInt() != -1)
                {
                    villageName = new CityService().GetModel(searchDic["village"].ToInt()).name;
                }
                p1.Add("village", villageName);
            }

            // The page fetch uses the full p1, including the resolved area names, sorted newest
            // first.
            Page<FriendApply>   model = new FriendApplyService().Page(page, size, p1, " order by createtime desc ");
            rptList.DataSource = model.Items;
            rptList.DataBind();
            txtPageNum.Text = size.ToString();
            // Both worker counts use the same filter as the list and differ only in the boolean
            // argument passed to getusercountFromFriend.
            totalUserWorkerCount = new UserWorkerService().getusercountFromFriend(p1, false);
            totalVipWorkerCount = new UserWorkerService().getusercountFromFriend(p1, true);
            // The friend total is the match count of the paged query, not the number of rows on
            // this page.
            totalFriendCount = model.TotalItems;
            //绑定页码
            string u = Utils.CombUrlTxt("gongyou_list.aspx", "page={0}", "__id__");
            // Pager links carry ?page=N through the __id__ placeholder, and InitSearch reads that
            // value on the next GET.
            PageContent.InnerHtml = Utils.OutPageList(size, page, model.TotalItems, u, 8);
         
        }

        #region 行事件==========================
        protected void btnDelele_Click(object sender, EventArgs e)
        {
            // Delete permission is checked before any row is touched.
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.Delete.ToString());
            // Walks every repeater row. Each row with chkId ticked is removed by the id in its
            // hidId field, with one admin log entry per removal.
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                string Id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;
                CheckBox ch = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (ch.Checked == true)
                {
                  
                    new FriendApplyService().Remove(Id);
                    AddAdminLog(DTEnums.ActionEnum.Delete.ToString(), "删除广告");
                }
            }
            // The message and redirect run even when no row was ticked.
            JscriptMsg("删除数据成功！", "gongyou_list.aspx");
        }
        #endregion
        //修改分页数量
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pagesize;
            // Only a positive integer is saved to the cookie. Other input leaves it unchanged, and
            // the redirect runs either way.
            if (int.TryParse(txtPageNum.Text.Trim(), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pagesize.ToString(), 14400);
                }
            }
            // The redirect is a fresh GET, so InitSearch restores the criteria and BindData reads
            // the new size.
            Response.Redirect("gongyou_list.aspx");
        }

        /// <summary>
        /// 根据用户设置获取分页数量
        /// </summary>
        /// <returns></returns>
        private int GetPageSize(int _default_size)
        {
            int _pagesize;
            // A stored "50" gives 50. "0", text, or no cookie give the default.
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
            {
                if (_pagesize > 0)
                {
                    return _pagesize;
                }
            }
            return _default_size;
        }


        //查询
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // On a postback searchDic starts empty, so LoadSearch rebuilds it from the controls.
            LoadSearch();
        }
        private void LoadSearch()
        {
            // Area ids come from the hidden fields, not the select boxes. Whatever the fields hold
            // is stored as is, "-1" included.
            searchDic["province"] = hfProvince.Value == "-1" ? "-1" : hfProvince.Value;
            searchDic["city"] = hfCity.Value == "-1" ? "-1" : hfCity.Value;
            searchDic["village"] = hfVillage.Value == "-1" ? "-1" : hfVillage.Value;
            // A new search always starts again at page 1.
            searchDic["page"] = "1";
            searchDic["keywords"] = txtKey.Text.Trim();
            searchDic["star"] = txtStar.Text;
            searchDic["end"] = txtEnd.Text;
            // Saving under pageCode lets pager links and redirects restore these criteria.
            Session[pageCode] = searchDic;

            BindData();
        }

        /// <summary>
        /// Returns an area name only for a record made before the fixed cutoff in the code; later
        /// records give an empty string.
        /// </summary>
        public string GetAreaName(object userId, object createTime)
        {
            string name = string.Empty;
            // The cutoff is compared with the record's own creation time. createTime must convert
            // to a DateTime, or Convert.ToDateTime throws.
            if (Convert.ToDateTime(createTime) < DateTime.Parse("2021-11-03"))
            {
                // Looks up the user's receive address with the fixed argument 3 and uses its
                // Areaname. When no address is found, the name stays empty.
                ReceiveAddress ra = new ReceiveAddressService().GetModelByUserId(userId.ToString(), 3);
                if (ra != null)
                    name = ra.Areaname;
            }
           
            return name;
        }

        /// <summary>
        /// Builds a purchase summary from the user's top VIP record. Type "2" uses the user VIP
        /// services, type "3" uses the worker VIP services, and any other type gives an empty
        /// string.
        /// </summary>
        public string GetBuyVipInfo(object userid, object type)
        {
            string html = string.Empty;
            string usertype = type.ToString();
            string title = "";
            if (usertype == "2")//经纪人B
            {
                var upc = new UserVIPSettingCorrelationService().GetTopOneVIPSettingByUserId(userid.ToString());
                if (upc != null)
                {
                    // A missing group setting leaves the title empty, but the sentence is still
                    // built with the purchase time.
                    UserVIPGroupSetting ugs = new UserVIPGroupSettingService().GetModelById(upc.userVIPGroupSettingId);
                    if (ugs != null)
                    {
                        title = ugs.name;
                    }
                    html = "于" + upc.createTime.ToString() + "购买" + title + "套餐";
                }
                else
                {
                    html = "未购买会员";
                }
            }
            else if (usertype == "3")//车司机
            {
                var upc = new WorkerVIPSettingCorrelationService().GetTopOneVIPSettingByUserId(userid.ToString());
                if (upc != null)
                {
                    var ugs = new WorkerVIPGroupSettingService().GetModelById(upc.userVIPGroupSettingId);
                    if (ugs != null)
                    {
                        title = ugs.name;
                    }
                    // Only the type "3" branch appends the paid amount from upc.amount.
                    html = "于" + upc.createTime.ToString() + "购买" + title + "套餐,付款" + upc.amount.ToString()+"元";
                }
                else
                {
                    html = "未购买会员";
                }
            }

            return html;
        }
    }
}
