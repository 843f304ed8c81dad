/*
 * Lists worker job-check records with filters for name, work type, status and a creation-date
 * range, a page at a time. The search criteria live in a string dictionary kept in Session under
 * pageCode. On a first GET the page restores its controls from that dictionary, or creates it if
 * there is none. The search button rebuilds the dictionary from the controls and resets it to page
 * 1. BindData turns the dictionary into service filter keys, fetches one page ordered by
 * createTime descending, and renders pager links whose page parameter InitSearch reads back.
 */
namespace RENVENIX.Web.admin.user
{
	using RENVENIX.Common;
	using RENVENIX.Repository;
	using RENVENIX.Content.Model;
	using RENVENIX.Content.Service;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	public class UserWorkerJob : ManagePage
	{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.DropDownList ddlstatus;
    protected System.Web.UI.WebControls.DropDownList ddlWorkertype;
    protected System.Web.UI.WebControls.TextBox txtKey;
    protected System.Web.UI.WebControls.TextBox txtStar;
    protected System.Web.UI.WebControls.TextBox txtEnd;
    protected System.Web.UI.WebControls.Button btnSearch;
    protected System.Web.UI.WebControls.DropDownList ddltxtPageNum;
    protected System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
		/// <summary>
		/// Search state for this request; on a first GET it is replaced by the Session copy when
		/// one exists.
		/// </summary>
		public Dictionary<string, string> searchDic = new Dictionary<string, string>();
		/// <summary>
		/// Rows of the current page, set by BindData.
		/// </summary>
		public List<UserWorkerJobCheck> workerList = new List<UserWorkerJobCheck>();
		public string pageCode = "UserWorkerJob";

		public void BindWorktype()
		{
			var entity = new WorkerTypeDictionaryService().GetList().ToList();
			// This placeholder with code 0 heads the list, and BindData treats a work type of "0"
			// as no filter.
			entity.Insert(0, new WorkerTypeDictionary { code = 0, name = "工种" });
            ddlWorkertype.DataSource = entity;
            ddlWorkertype.DataTextField = "name";
            ddlWorkertype.DataValueField = "code";
            ddlWorkertype.DataBind();
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				InitSearch();
				BindWorktype();
			}
		}

		private void InitSearch()
		{
			// With no saved search yet, LoadSearch builds one from the controls' current values,
			// stores it and binds.
			if (Session[pageCode] == null)
				LoadSearch();
			else
			{
				searchDic = Session[pageCode] as Dictionary<string, string>;
				// A page number in the query string, as sent by a pager link, overrides the stored
				// page.
				string page_num = DTRequest.GetString("page");
				if (!string.IsNullOrEmpty(page_num))
					searchDic["page"] = page_num;

				txtKey.Text = searchDic["key"];

				// Empty stored values fall back to the "0" and "-1" entries, which BindData reads
				// as no filter.
				if (!string.IsNullOrEmpty(searchDic["workType"].ToString()))
				{
					ddlWorkertype.SelectedValue = searchDic["workType"].ToString();
				}
				else
				{
					ddlWorkertype.SelectedValue = "0";
				}

				if (!string.IsNullOrEmpty(searchDic["status"].ToString()))
				{
					ddlstatus.SelectedValue = searchDic["status"].ToString();
				}
				else
				{
					ddlstatus.SelectedValue = "-1";
				}

				if (searchDic.ContainsKey("star"))
					txtStar.Text = searchDic["star"];
				if (searchDic.ContainsKey("end"))
					txtEnd.Text = searchDic["end"];

				BindData();
			}
		}
		protected void btnSearch_Click(object sender, EventArgs e)
		{
			LoadSearch();
		}

		//搜索
		private void LoadSearch()
		{
			//搜索条件
			searchDic["workType"] = ddlWorkertype.SelectedValue;
			searchDic["key"] = txtKey.Text;
			searchDic["status"] = ddlstatus.SelectedValue;
			searchDic["page"] = "1";
			searchDic["star"] = txtStar.Text;
			searchDic["end"] = txtEnd.Text;
			//设置到session里
			Session[pageCode] = searchDic;
			BindData();
		}

		/// <summary>
		/// 加载数据
		/// </summary>
		private void BindData()
		{
			var userWorkerJobCheckService = new UserWorkerJobCheckService();
			var page_index = StringExt.ToInt(searchDic["page"], 1);

			// A pageSize query value is written to the cookie and passed as the fallback size;
			// without it the fallback is 30. Either way, GetPageSize prefers a positive size read
			// from the cookie.
			var page_num = DTRequest.GetString("pageSize");
			var page_size = 0;
			if (string.IsNullOrEmpty(page_num))
			{
				page_size = GetPageSize(30);
			}
			else
			{
				Utils.WriteCookie(pageCode, "RENVENIXPage", page_num.ToString(), 14400);
				page_size = GetPageSize(StringExt.ToInt(page_num));
			}

			//拼接查询条件 
			Dictionary<string, string> ht = new Dictionary<string, string>();
			if (!string.IsNullOrEmpty(searchDic["key"]))
			{
				ht.Add("name", searchDic["key"]);
			}

			if (!string.IsNullOrEmpty(searchDic["workType"]) && searchDic["workType"] != "0")
			{
				// The filter carries the type's id from the dictionary service, not the code
				// chosen in the list.
				var type = new WorkerTypeDictionaryService().GetModelByWorkerCode(searchDic["workType"]);
				ht.Add("worktype", (type?.id).ToString());
			}

			if (!string.IsNullOrEmpty(searchDic["status"]) && searchDic["status"] != "-1")
			{
				ht.Add("status", searchDic["status"]);
			}
			if (searchDic.ContainsKey("star") && !string.IsNullOrEmpty(searchDic["star"]))
			{
				DateTime start;
				// An unparseable date leaves DateTime.MinValue, and that value is still sent as
				// the start.
				DateTime.TryParse(searchDic["star"], out start);
				ht.Add("star", start.ToString());
			}

			if (searchDic.ContainsKey("end") && !string.IsNullOrEmpty(searchDic["end"]))
			{
				DateTime end;
				DateTime.TryParse(searchDic["end"], out end);
				// One day is added, so an end of day D is sent as midnight of D+1; an unparseable
				// end gives MinValue plus one day.
				ht.Add("end", end.AddDays(1).ToString());
			}

			string sqlOrder = " order by createTime desc";
			Page<UserWorkerJobCheck> serchPage = userWorkerJobCheckService.GetPageWorkerList(page_index, page_size, ht, sqlOrder);
			workerList = serchPage.Items;
			// This shows the size actually used, which may come from the cookie rather than from
			// the query.
			ddltxtPageNum.SelectedValue = page_size.ToString();

			var url = Utils.CombUrlTxt("UserWorkerJob.aspx", "page={0}", "__id__");
			// Pager links return to this page with page in the query, and InitSearch copies that
			// value into the saved search.
			PageContent.InnerHtml = Utils.OutPageList(page_size, page_index, serchPage.TotalItems, url, 8);
		}

		/// <summary>
		/// 得到分页数
		/// </summary>
		private int GetPageSize(int _default_size)
		{
			int _pagesize;
			// The cookie value is used only when it parses as an integer above zero; otherwise the
			// caller's default wins, so a cookie of "0" gives the default.
			if (int.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out _pagesize))
			{
				if (_pagesize > 0)
					return _pagesize;
			}
			return _default_size;
		}
	}

    /// <summary>
    /// This page class has a form field and an empty load handler, so it does no server-side work
    /// when loaded.
    /// </summary>
    public class waterimg : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
