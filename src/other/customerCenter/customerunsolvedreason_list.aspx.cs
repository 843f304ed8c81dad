/*
 * Lets an operator add a reason text: the box is cleared on the first load, and each submit stores
 * one CustomerCenterUnsolved record.
 */
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RENVENIX.Web.admin.other.customerCenter
{
    public partial class customerunsolvedreason_list : ManagePage
    {
        /// <summary>
        /// 页面加载状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.txtReason.Text = "";
            }
        }
        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            //新建类实例
            CustomerCenterUnsolved _model = new CustomerCenterUnsolved();
            // The text is stored as typed, including an empty string, with the server's local
            // time, and the box is not cleared afterwards.
            _model.title = this.txtReason.Text;
            _model.createTime = DateTime.Now;
            CustomerCenterUnsolvedService _service = new CustomerCenterUnsolvedService();
            _service.Add(_model);
        }
    }
}
