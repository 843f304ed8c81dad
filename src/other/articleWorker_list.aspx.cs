/*
 * Builds three numbered HTML text blocks of recent orders, one per worker category, and also
 * carries a session-backed search and a cookie-backed page size for articles. Page_Load fetches
 * the three order lists on every request but only concatenates them into the public string fields
 * when the request is not a postback. Search state is a dictionary kept in Session under pageCode:
 * LoadSearch resets it to page 1, and BindData reads it together with GetPageSize to query
 * ArticleService and write the pager HTML. txtPageNum_TextChanged writes the page size into a
 * cookie that GetPageSize reads back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RENVENIX.Common;
using RENVENIX.Repository;
using RENVENIX.Content.Service;
using RENVENIX.Content.Model;

namespace RENVENIX.Web.admin.other
{
    public partial class articleWorker_list : ManagePage
    {
        /// <summary>
        /// Used both as the Session key for searchDic and as the cookie name for the page size, so
        /// changing it drops both kinds of saved state.
        /// </summary>
        public string pageCode = "articleWorker_list";
        /// <summary>
        /// Holds the accumulated HTML for the first order list; it stays empty on postbacks because
        /// Page_Load only fills it when IsPostBack is false.
        /// </summary>
        public string banyungong = "";
        public string zhuangxiegong = "";
        public string linshigong = "";
        /// <summary>
        /// Holds the "page" and "key" entries that BindData reads; LoadSearch stores it in Session
        /// and InitSearch reads it back from there.
        /// </summary>
        public Dictionary<string, string> searchDic = new Dictionary<string, string>();
        public List<Article> articleList = new List<Article>();


        protected void Page_Load(object sender, EventArgs e)
        {
            // All three lists are queried on every request, postbacks included, even though they
            // are only used when IsPostBack is false.
            List<Order> banyun =  new OrderService().GetOrderListTop100(3);
            List<Order> zhuangxie = new OrderService().GetOrderListTop100(2);
            List<Order> linshi = new OrderService().GetOrderListTop100(18);
            if (!IsPostBack)
            {
                int count = 0;
                // Each line reads "index. area + label + start address + needed count +
                // remark<br>", with 市 stripped from the area name; every free-text value is
                // HTML-encoded while the <br> stays raw. For example, the second order produces a
                // line that begins "2.".
                foreach (Order b in banyun)
                {
                    count++;
                    banyungong = banyungong + count.ToString() + "." + HttpUtility.HtmlEncode(b.areaName.Replace("市", "")) 
                        + "搬运工" + HttpUtility.HtmlEncode(b.startAddress) + "，需要搬运工" + b.CanServicesPeopleCount.ToString() + "名，" + HttpUtility.HtmlEncode(b.remark) + "<br>";
                }
                // Resetting count makes each list number its lines from 1 again.
                count = 0;
                foreach (Order z in zhuangxie)
                {
                    count++;
                    zhuangxiegong = zhuangxiegong + count.ToString() + "." + HttpUtility.HtmlEncode(z.areaName.Replace("市", ""))
                        + "装卸工" + HttpUtility.HtmlEncode(z.startAddress) + "，需要装卸工" + z.CanServicesPeopleCount.ToString() + "名，" + HttpUtility.HtmlEncode(z.remark) + "<br>";
                }
                count = 0;
                foreach (Order l in linshi)
                {
                    count++;
                    linshigong = linshigong + count.ToString() + "." + HttpUtility.HtmlEncode(l.areaName.Replace("市", ""))
                        + "临时工" + HttpUtility.HtmlEncode(l.startAddress) + "，需要临时工" + l.CanServicesPeopleCount.ToString() + "名，" + HttpUtility.HtmlEncode(l.remark) + "<br>";
                }
            }
        }

        /// <summary>
        /// With no saved state it starts fresh through LoadSearch. Otherwise it restores the
        /// dictionary from Session, and a "page" query value overrides the saved page and clears
        /// the key before binding.
        /// </summary>
        private void InitSearch()
        {
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                //有搜索记录
                searchDic = Session[pageCode] as Dictionary<string, string>;
                string pageIndex = DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(pageIndex))
                {
                    searchDic["page"] = pageIndex;
                    searchDic["key"] = "";
                }
                BindData();
            }
        }

        private void LoadSearch()
        {
            searchDic["page"] = "1";
            Session[pageCode] = searchDic;
            BindData();
        }


        public void BindData()
        {
            // 1 is the fallback handed to ToInt for a saved page value that is not usable.
            int pageIndex = StringExt.ToInt(searchDic["page"], 1);

            int pageSize = GetPageSize(10);//每页数

            var filter = new Dictionary<string, string>();
            // The key is always taken from the textbox at this point, so the title filter is added
            // only when the textbox is non-empty.
            searchDic["key"] = txtKey.Text;
            if (!string.IsNullOrEmpty(searchDic["key"]))
            {
                txtKey.Text = searchDic["key"];
                filter.Add("title", searchDic["key"]);
            }
            Page<Article> news = new ArticleService().Page(pageIndex, pageSize, filter, "");
            txtPageNum.Text = pageSize.ToString();
            // The URL pattern built here, with page={0} and "__id__", is what OutPageList receives
            // for building its page links.
            string strWhere = Utils.CombUrlTxt("articleWorker_list.aspx", "page={0}", "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, news.TotalItems, strWhere, 8);
        }

        /// <summary>
        /// Maps codes "1" to "4" to audience labels and anything else to "无"; the argument must not
        /// be null, because ToString is called on it directly.
        /// </summary>
        protected string GetCategoryName(object cat)
        {
            switch (cat.ToString())
            {
                case "1": return "C端";
                case "2": return "司机端";
                case "3": return "C端、司机端、工人端";
                case "4": return "工人端";
                default: return "无";
            }
        }

        /// <summary>
        /// A null argument and any unknown code both give "设置模块", the same label as code "1".
        /// </summary>
        protected string GetLocationName(object cat)
        {
            if (cat != null)
            {
                switch (cat.ToString())
                {
                    case "1": return "设置模块";
                    case "2": return "单独模块";
                    case "3": return "其它模块";
                    default: return "设置模块";
                }
            }
            else
            {
                return "设置模块";
            }
        }

        protected void lbtnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        protected void btnDelele_Click(object sender, EventArgs e)
        {
            JscriptMsg("删除数据成功！", "articleWorker_list.aspx");
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }

        /// <summary>
        /// Only positive integers are stored; any other input leaves the cookie as it was. The
        /// redirect reloads the list either way, so GetPageSize picks up any new size.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _size;
            if (int.TryParse(txtPageNum.Text.Trim(), out _size))
            {
                if (_size > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _size.ToString(), 14400);
                }
            }
            Response.Redirect("articleWorker_list.aspx");
        }

        /// <summary>
        /// Returns the cookie value when it parses to a positive integer, and otherwise the
        /// default. For example, a cookie of "0" or "abc" gives 10 for the call in BindData.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int _cookie_size;
            if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _cookie_size))
            {
                if (_cookie_size > 0)
                {
                    return _cookie_size;
                }
            }
            return _default_size;
        }
    }
}
