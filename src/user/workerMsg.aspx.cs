/*
 * Pushes a message typed by an admin to the worker clients that UserWorkerService.GetByCity
 * returns for the query-string id. Device ids are cleaned and deduplicated, and the batch is
 * logged. One push goes out per item from JpushFilter, and each success is logged; this page
 * passes "3" where driverMsg passes "2".
 */
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using System;
using System.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using WxPayAPI;
using System.Text;
using static RENVENIX.Common.DTEnum;

namespace RENVENIX.Web.admin.user
{
	public class workerMsg : ManagePage
	{
		public static DateTime IntervalTime;
		public static float Interval;
		public static UserWorker model = new UserWorker();
		private string id;
		public int result;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.HtmlControls.HtmlTextArea txtFreezResult;
		protected System.Web.UI.WebControls.Button btnTuresh;
		protected System.Web.UI.WebControls.Button btnFalseh;

		protected void Page_Load(object sender, EventArgs e)
		{
			// The id parameter must be present, since Trim runs on the raw value.
			id = Request.QueryString["id"].Trim();

			if (!IsPostBack)
			{
			}
		}

		protected void btnTuresh_Click(object sender, EventArgs e)
		{
			sendSystemMsg();
		}

		/// <summary>
		/// 发送自定义 推送系统消息
		/// </summary>
		private void sendSystemMsg()
		{
			// The flag passed with the value 120 to each push is cleared when ConfigService.IsDev
			// is true.
			var IsUseProDurationSeted = true;
			var ProDuration = (long)60 * 2;

			if (ConfigService.IsDev)
			{
				IsUseProDurationSeted = false;
			}
			var details = new UserWorkerService().GetByCity(id);
			var clientIds = new List<string>();
			// Empty, literal "null" and null ids are removed after Distinct, so a set made only of
			// such ids sends nothing.
			clientIds.AddRange(details.Where(p => p.mobileId != "" && p.mobileId != "null").Select(p => p.mobileId).Distinct().Where(s => s != null).ToArray());


			if (clientIds.Any())
			{
				// A failure while building or writing this log is ignored, so the push still goes
				// out.
				try
				{
					StringBuilder sb = new StringBuilder();
					sb.Append("推送后台系统消息：\r\n");
					sb.AppendFormat("推送内容:{0}\r\n", txtFreezResult.InnerText.Trim());
					sb.AppendFormat("推送端:{0}\r\n", "工人端");
					sb.AppendFormat("推送数量:{0}\r\n", clientIds.Count());
					sb.AppendFormat("client:{0}\r\n", string.Join(",", clientIds));
					Log.Debug("workerMsg", sb.ToString(), "");
				}
				catch
				{

				}
				var pushArray = new JpushFilter().GetPushItemList(clientIds.ToArray());

				foreach (var client in pushArray)
				{
					var IsSend = Jpush.PushMessageToAll(txtFreezResult.InnerText.Trim(), "3", null, ProDuration, IsUseProDurationSeted, client);
					if (IsSend)
					{
						StringBuilder sb = new StringBuilder();
						sb.Append("推送后台系统消息：\r\n");
						sb.AppendFormat("推送内容:{0}\r\n", txtFreezResult.InnerText.Trim());
						sb.AppendFormat("是否推送成功{0}\r\n", IsSend);
						Log.Debug("workerMsg", sb.ToString(), "");
					}
				}
			}
		}
	}
}
