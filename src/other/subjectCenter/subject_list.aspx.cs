/*
 * Lists exam questions with a keyword and dropdown filters kept in session, deletes ticked
 * questions, and hands picked question ids to the area-setting editor. The filter dictionary lives
 * in Session under pageCode: a first visit builds it from the controls, and later visits restore
 * it into the controls. BindData then maps it to the column filters passed to
 * V_SubjectInfoService. btnSubmit_Click stores the posted checkId values in Session["checkId"],
 * which SubjectAreaSetting_edit reads and clears after saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Common;
using RENVENIX.Repository;
namespace RENVENIX.Web.admin.other.subjectCenter
{
    public partial class subject_list : ManagePage
    {
        public string action = string.Empty;
        public List<V_SubjectInfo> V_SubjectInfoList = new List<V_SubjectInfo>();
        public string pageCode = "subject_list.aspx";
        /// <summary>
        /// UI filter state under the keys key, page, SubType, SubCategory, Subleavel and SubClient.
        /// Once InitSearch restores it, it is the same object held in session, so any change to it
        /// also changes the stored copy.
        /// </summary>
        public Dictionary<string,string> searchDic = new Dictionary<string,string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            action = DTRequest.GetString("action").ToString();
            
            if (!IsPostBack)
            {
                DropDownListBind();
                InitSearch();

                // Add mode shows the submit block and hides the floating header.
                if (action == "add")
                {
                    SubmitDiv.Style["display"] = "block";
                    floatHead.Style["display"] = "none";
                }
               
            }
          
        }

        private void InitSearch()
        {
            // InitSearch runs after DropDownListBind, so the dropdowns selected here keep their
            // selection.
            if (Session[pageCode] == null)
            {
                LoadSearch();
            }
            else
            {
                // Restores the dictionary that LoadSearch stored. It must contain key and page,
                // because both are read with the indexer, which throws on a missing key.
                this.searchDic = Session[pageCode] as Dictionary<string, string>;

                string _page = RENVENIX.Common.DTRequest.GetString("page");
                if (!string.IsNullOrEmpty(_page))
                {
                    // Keeps the page from the pager link; BindData reads page from the stored
                    // filter set.
                    this.searchDic["page"] = _page;
                }

                txtKey.Text = this.searchDic["key"];

               
                // When FindByValue finds nothing, IndexOf returns -1, and assigning -1 clears the
                // selection.
                if (this.searchDic.ContainsKey("SubCategory"))
                    this.ddlsubcate.SelectedIndex = this.ddlsubcate.Items.IndexOf(this.ddlsubcate.Items.FindByValue(this.searchDic["SubCategory"]));

                if (this.searchDic.ContainsKey("SubType"))
                    this.ddlsubtype.SelectedIndex = this.ddlsubtype.Items.IndexOf(this.ddlsubtype.Items.FindByValue(this.searchDic["SubType"]));
                
                if (this.searchDic.ContainsKey("Subleavel"))
                    this.ddlsubleavel.SelectedIndex = this.ddlsubleavel.Items.IndexOf(this.ddlsubleavel.Items.FindByValue(this.searchDic["Subleavel"]));

                if (this.searchDic.ContainsKey("SubClient"))
                    this.ddlClient.SelectedIndex = this.ddlClient.Items.IndexOf(this.ddlClient.Items.FindByValue(this.searchDic["SubClient"]));

               
                BindData();

            }

        }
        private void LoadSearch()
        {
            // A new search always restarts at page 1 and replaces the stored filters.
            searchDic["key"] = this.txtKey.Text;
            this.searchDic["page"] = "1";
          
            this.searchDic["SubType"] = ddlsubtype.SelectedValue;
            this.searchDic["SubCategory"] = ddlsubcate.SelectedValue;
            this.searchDic["Subleavel"] = ddlsubleavel.SelectedValue;
            this.searchDic["SubClient"] = ddlClient.SelectedValue;


            Session[pageCode] = this.searchDic;

            BindData();
        }


        public void BindData()
        {
            //当前分页  
            int pageIndex = StringExt.ToInt(this.searchDic["page"], 1);
            int pageSize = GetPageSize(60); //每页数量
            // This local dictionary shadows the field and holds the column filters for the query;
            // placeholders and blanks are left out. Example: key "brake", SubType Guid.Empty and a
            // category GUID give content=brake and categoryId only.
            Dictionary<string, string> searchDic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(this.searchDic["key"]))
            {
                searchDic.Add("content", this.searchDic["key"]);
            }
            if (this.searchDic.ContainsKey("SubType") && !this.searchDic["SubType"].Equals(Guid.Empty.ToString()) && !this.searchDic["SubType"].Equals(""))
            {
                searchDic.Add("typeId", this.searchDic["SubType"]);
            }
            if (this.searchDic.ContainsKey("Subleavel") && !this.searchDic["Subleavel"].Equals(Guid.Empty.ToString()) && !this.searchDic["Subleavel"].Equals(""))
            {
                searchDic.Add("leavelId", this.searchDic["Subleavel"]);
            }
            // SubClient is skipped only when empty; it has no Guid.Empty check.
            if (this.searchDic.ContainsKey("SubClient") && !this.searchDic["SubClient"].Equals(""))
            {
                searchDic.Add("SubjectQuestion_remorks2", this.searchDic["SubClient"]);
            }
            if (this.searchDic.ContainsKey("SubCategory") && !this.searchDic["SubCategory"].Equals(Guid.Empty.ToString()) && !this.searchDic["SubCategory"].Equals(""))
            {
                searchDic.Add("categoryId", this.searchDic["SubCategory"]);
            }
            // The UI dictionary, not the column filters, goes back to session, so InitSearch can
            // restore the controls from it.
            Session[pageCode] = this.searchDic;
            List<V_SubjectInfo> list = new V_SubjectInfoService().PageList(pageIndex, pageSize,searchDic,"");
            int totalCount = new V_SubjectInfoService().PageCount(searchDic);
            rptList.DataSource = list;
            rptList.DataBind();
            txtPageNum.Text = pageSize.ToString();

            // Every link keeps the action, and the page slot holds the __id__ token passed to
            // Utils.OutPageList.
            string linkWebForm = Utils.CombUrlTxt("subject_list.aspx", "action={0}&page={1}", HttpUtility.UrlEncode(action), "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, pageIndex, totalCount, linkWebForm, 8);
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadSearch();
        }
        
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The permission check runs before any row is touched.
            ChkAdminLevel("subject_list", DTEnums.ActionEnum.Delete.ToString()); //检查权限

            int sucCount = 0;
            int errorCount = 0;

            for (int i = 0; i < rptList.Items.Count; i++)
            {
                // Each repeater row carries its question id in hidId and its tick in chkId.
                string _id = ((HiddenField)rptList.Items[i].FindControl("hidId")).Value;

                CheckBox cb = (CheckBox)rptList.Items[i].FindControl("chkId");
               
                if (cb.Checked)
                {
                    // The non-short-circuit | runs both DELETE statements every time. Answers are
                    // deleted first, then the question, each with _id as a parameter. A row counts
                    // as a success if either statement removes a row, so a question with no
                    // answers still counts.
                    if (new SubjetAnswerdService().Execute("DELETE FROM SubjetAnswerd WHERE questiontId=@0", _id) > 0 |
                        new SubjectQuestionService().Execute("DELETE FROM SubjectQuestion WHERE id=@0", _id) > 0)
                    {
                        sucCount++;
                    }
                    else
                    {
                        errorCount++;
                    }
                }
            }
            // Reports the success and failure counts and redirects to the list.
            JscriptMsg("删除成功" + sucCount.ToString() + "条，失败" + errorCount.ToString() + "条！", Utils.CombUrlTxt("subject_list.aspx", "", ""));
        }

        private void DropDownListBind()
        {
            var scList = new SubjectCategoryService().GetList().ToList();

            scList.Insert(0, new SubjectCategory() { id = Guid.Empty, name = "考题类型" });
            ddlsubcate.DataSource = scList;
            ddlsubcate.DataTextField = "name";
            ddlsubcate.DataValueField = "id";
            ddlsubcate.DataBind();


            var stList = new SubjectTypeService().GetList().ToList();
            stList.Insert(0, new SubjectType() { id = Guid.Empty, name = "题目归档" });
            ddlsubtype.DataSource = stList;
            ddlsubtype.DataTextField = "name";
            ddlsubtype.DataValueField = "id";
            ddlsubtype.DataBind();

            var slList = new SubjectLeavelService().GetList().ToList();
            slList.Insert(0, new SubjectLeavel() { id = Guid.Empty, name = "题目等级" });
            ddlsubleavel.DataSource = slList;
            ddlsubleavel.DataTextField = "name";
            ddlsubleavel.DataValueField = "id";
            ddlsubleavel.DataBind();
        }

        /// <summary>
        /// A null id throws at ToString; the same holds for the level and type helpers below.
        /// </summary>
        public string GetSubjectCategoryName(object id)
        {
            return new SubjectCategoryService().GetModelById(id.ToString()).name;
        }
        public string GetSubjectLeavelName(object id)
        {
            return new SubjectLeavelService().GetModelById(id.ToString()).name;
        }
        public string GetSubjectTypeName(object id)
        {
            return new SubjectTypeService().GetModelById(id.ToString()).name;
        }

        /// <summary>
        /// The default here is 60, passed in from BindData; missing, unparsable or non-positive
        /// cookie values fall back to it.
        /// </summary>
        private int GetPageSize(int _default_size)
        {
            int pagesize;
            if (Int32.TryParse(Utils.GetCookie(pageCode, "RENVENIXPage"), out pagesize))
                if (pagesize > 0)
                    return pagesize;
            return _default_size;
        }

        /// <summary>
        /// Only a positive size is saved before the reload. The session filters survive the
        /// redirect, so InitSearch restores them.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _pageSize;
            if (Int32.TryParse(txtPageNum.Text.Trim(), out _pageSize))
            {
                if (_pageSize > 0)
                {
                    Utils.WriteCookie(pageCode, "RENVENIXPage", _pageSize.ToString(), 14400);
                }
            }
            Response.Redirect("subject_list.aspx");
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Collects every posted field named checkId. GetValues gives null when none were
            // posted, and the editor treats that as no picks.
            string[] checkid = Request.Form.GetValues("checkId");
            Session["checkId"] = checkid;
            // HttpSessionState.Timeout is in minutes, so the session, and the picks with it, lasts
            // through 30 minutes of inactivity.
            Session.Timeout = 30;
           
        }
    }
}
