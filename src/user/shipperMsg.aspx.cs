/*
 * Sends a private message, typed by an admin, to one user chosen by the id query parameter,
 * through MessageService.AddMsg.
 */
using RENVENIX.Common;
using RENVENIX.Content.Dto;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using static RENVENIX.Common.DTEnum;

namespace RENVENIX.Web.admin.user
{
	public partial class shipperMsg : ManagePage
	{
		public static DateTime IntervalTime;
		public static float Interval;
		/// <summary>
		/// These static fields are shared by all requests of this class.
		/// </summary>
		public static UserShipper model = new UserShipper();
		private string id;
		public int result;
		public string sendtype;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.HtmlControls.HtmlTextArea txtFreezResult;
		protected System.Web.UI.WebControls.Button btnTuresh;
		protected System.Web.UI.WebControls.Button btnFalseh;

		protected void Page_Load(object sender, EventArgs e)
		{
			// The id parameter is required; a missing id throws on Trim.
			id = Request.QueryString["id"].Trim();
			// sendType is optional and may be null.
			sendtype = Request.QueryString["sendType"]?.Trim();
			if (!IsPostBack)
			{
			}
		}

		protected void btnTuresh_Click(object sender, EventArgs e)
		{
			// The class has only the parameterless sender: both branches send the same message.
			if (!string.IsNullOrEmpty(sendtype))
			{
				sendSystemMsg();
			}
			else
			{
				sendSystemMsg();
			}
		}

		private void sendSystemMsg()
		{


			// Guid.Parse throws FormatException unless id is a valid GUID; the textarea text is
			// used as both the title and the content.
			new MessageService().AddMsg(new AddMsgInput
			{
				Title = txtFreezResult.InnerText.Trim(),
				Content = txtFreezResult.InnerText.Trim(),
				MessageType = MessageType.Private,
				UserId = Guid.Parse(id),
				MsgGetType = MsgGetType.BackStage,
				SendType = MsgSendType.System,
				OrderNo = "1"
			}, "");
		}
	}
}
