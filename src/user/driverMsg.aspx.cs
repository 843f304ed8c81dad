/*
 * Pushes a message typed by an admin into txtFreezResult to the driver clients returned for the
 * query-string id. The handler collects distinct device ids, logs the batch, then sends one push
 * per item returned by JpushFilter and logs each success.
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
	public class driverMsg : ManagePage
	{
		/// <summary>
		/// These static fields are shared by every request of this page class across the
		/// application.
		/// </summary>
		public static DateTime IntervalTime;
		public static float Interval;
		public static UserBusiness model = new UserBusiness();
		private string id;
		public int result;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.HtmlControls.HtmlTextArea txtFreezResult;
		protected System.Web.UI.WebControls.Button btnTuresh;
		protected System.Web.UI.WebControls.Button btnFalseh;

		protected void Page_Load(object sender, EventArgs e)
		{
			// Trim runs on the raw query value, so the page requires an id parameter; without it
			// this line throws.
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
			var IsUseProDurationSeted = true;
			// The value 120, with a flag that is turned off in dev, goes to every PushMessageToAll
			// call.
			var ProDuration = (long)60 * 2;

			if (ConfigService.IsDev)
			{
				IsUseProDurationSeted = false;
			}
			var details = new UserBusinessService().GetMobileIdUserByCity(id);
			var clientIds = new List<string>();
			// Blank, literal "null" and null ids are dropped and duplicates removed, so an empty
			// result skips both logging and pushing.
			clientIds.AddRange(details.Where(p => p.mobileId != "" && p.mobileId !="null").Select(p => p.mobileId).Distinct().Where(s => s != null).ToArray());

			
			if (clientIds.Any())
			{
				// Any logging failure is swallowed, so pushing still runs.
				try
				{
					StringBuilder sb = new StringBuilder();
					sb.Append("推送后台系统消息：\r\n");
					sb.AppendFormat("推送内容:{0}\r\n", txtFreezResult.InnerText.Trim());
					sb.AppendFormat("推送端:{0}\r\n", "司机端");
					sb.AppendFormat("推送数量:{0}\r\n", clientIds.Count());
					sb.AppendFormat("client:{0}\r\n", string.Join(",", clientIds));
					Log.Debug("driverMsg", sb.ToString(), "");
				}
				catch
				{

				}
				var pushArray = new JpushFilter().GetPushItemList(clientIds.ToArray());

				foreach (var client in pushArray)
				{
					var IsSend = Jpush.PushMessageToAll(txtFreezResult.InnerText.Trim(), "2", null, ProDuration, IsUseProDurationSeted, client);
					// Only successful pushes are logged; failed pushes leave no record here.
					if (IsSend)
					{
						StringBuilder sb = new StringBuilder();
						sb.Append("推送后台系统消息：\r\n");
						sb.AppendFormat("推送内容:{0}\r\n", txtFreezResult.InnerText.Trim());
						sb.AppendFormat("是否推送成功{0}\r\n", IsSend);
						Log.Debug("driverMsg", sb.ToString(), "");
					}
				}
			}
		}
	}
}
