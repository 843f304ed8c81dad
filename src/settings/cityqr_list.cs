/*
 * Builds an admin list of second-level cities, each with its province name, order count, two short
 * links and two QR switches, sorted by order count from high to low and bound to the repeater. On
 * first load, after the permission check, BindData gathers cities and order counts from the
 * services. For a city missing either short link, it asks a short-link service through Http and
 * saves the city, so later loads reuse the stored links. Http is a general helper that sends a
 * request and returns the response body as a string.
 */
using RENVENIX.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Content.Service;
using static RENVENIX.Common.DTEnums;
using System.Collections;
using System.Runtime.Caching;
using static RENVENIX.Common.DTEnum;
using Newtonsoft.Json;
using RENVENIX.Content.Model.Transfer;
using RENVENIX.Repository;
using System.Net;
using System.Text;
using System.IO;
using System.Linq;

namespace RENVENIX.Web.admin.settings
{
    public partial class cityqr_list : ManagePage
    {
        /// <summary>
        /// Passed to ChkAdminLevel as the page's permission code for the View check.
        /// </summary>
        public string pageCode = "area_list";
        public Dictionary<string, string> searchDic = new Dictionary<string, string>() { };

        protected void Page_Load(object sender, EventArgs e)
        {
            // The permission check runs on every request, postbacks included, before any data is
            // bound.
            ChkAdminLevel(pageCode, DTEnums.ActionEnum.View.ToString());
            // Binding only on first load keeps the short-link requests and city saves from
            // repeating on each postback.
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// POST|GET
        /// </summary>
        /// <param name="url">接口地址</param>
        /// <param name="method">方式 POST|GET</param>
        /// <param name="contenttype">application/json-rpc content type</param>
        /// <param name="header">header</param>
        /// <param name="data">参数</param>
        /// <returns>字符串类型</returns>
        public static string Http(string url, string method = "GET", string contenttype = "application/json;charset=utf-8", Hashtable header = null, string data = null)
        {
            //初始化
            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(url);
            // An empty method or content type falls back to GET and JSON UTF-8, so passing "" acts
            // like the defaults.
            req.Method = string.IsNullOrEmpty(method) ? "GET" : method;
            req.ContentType = string.IsNullOrEmpty(contenttype) ? "application/json;charset=utf-8" : contenttype;

            //头
            if (header != null)
            {
                foreach (var key in header.Keys)
                {
                    // Each Hashtable entry becomes one header; a null value makes ToString throw.
                    req.Headers.Add(key.ToString(), header[key].ToString());
                }
            }

            //写入Post数据
            if (!string.IsNullOrEmpty(data))
            {
                // A body is written only when data is non-empty, and it is always encoded as
                // UTF-8.
                Stream reqStream = req.GetRequestStream();
                byte[] bytearrayreq = Encoding.UTF8.GetBytes(data);
                reqStream.Write(bytearrayreq, 0, bytearrayreq.Length);
                reqStream.Close();
            }

            //开始获取
            HttpWebResponse res = (HttpWebResponse)req.GetResponse();
            Stream resStream = res.GetResponseStream();
            // The body is always read as UTF-8, whatever charset the response declares.
            StreamReader resStreamReader = new StreamReader(resStream, Encoding.GetEncoding("utf-8"));
            string ret = resStreamReader.ReadToEnd();
            resStreamReader.Close();
            resStream.Close();

            return ret;
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            // The setting is resolved against the current request URL, so a relative path points
            // at this site and an absolute URL is used as is.
            string api = new Uri(Request.Url, System.Configuration.ConfigurationManager.AppSettings["ShortUrlApi"]).ToString(); // the short-link service: a setting
            var cps = new CityService().GetListByLevel(1);
            // Maps province id to province; a city finds its province by the first three
            // characters of its own id, for example city 12345 under province 123.
            Dictionary<string, Content.Model.City> procity = cps.ToDictionary(key => key.id.ToString(), obj => obj);

            var citys = new CityService().GetListByLevel(2);

            List<Dictionary<string, string>> cpDic = new List<Dictionary<string, string>>();
            DataTable dt = new OrderService().CountOrderByArea();

            Dictionary<string, string> dicAc = new Dictionary<string, string>();

            foreach (DataRow dr in dt.Rows)
            {
                // Counts are keyed by area name, so a repeated name makes Add throw.
                dicAc.Add(dr["areaName"].ToString(), dr["ct"].ToString());
            }


            foreach (var item in citys)
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("id", item.id.ToString());
                if (procity.ContainsKey(item.id.ToString().Substring(0, 3)))
                {
                    dic.Add("province", procity[item.id.ToString().Substring(0, 3)].name);
                }
                else
                {
                    dic.Add("province", "");
                }
                
                dic.Add("city", item.name);
                // Counts are matched to cities by name, and a city with no orders gets "0" so the
                // later int.Parse never fails.
                dic.Add("value", (dicAc.ContainsKey(item.name) ? dicAc[item.name] : "0"));


                // Only cities lacking a link reach the service; once both are stored, no request
                // is made.
                if (string.IsNullOrEmpty(item.shorturl1) || string.IsNullOrEmpty(item.shorturl2))
                {
                    if (string.IsNullOrEmpty(item.shorturl1))
                    {
                        // The service's whole response text is stored as the link for the qr1
                        // handler URL of this city, labelled province-city.
                        item.shorturl1 = Http(api + "?urls=" + System.Web.HttpUtility.UrlEncode("https://services.contoso.example/PageUtils/wxQrHandler.ashx?city=" + item.id.ToString() + "&qrtype=qr1") + "&key=YOUR_SHORTURL_API_KEY&name=" + dic["province"] + "-" + item.name);


                    }

                    if (string.IsNullOrEmpty(item.shorturl2))
                    {
                        item.shorturl2 = Http(api + "?urls=" + System.Web.HttpUtility.UrlEncode("https://services.contoso.example/PageUtils/wxQrHandler.ashx?city=" + item.id.ToString() + "&qrtype=qr2") + "&key=YOUR_SHORTURL_API_KEY&name=" + dic["province"] + "-" + item.name);

                    }

                    // Saving the filled links lets later loads skip the service.
                    new CityService().Save(item);
                }
                dic.Add("shorturl", item.shorturl1);
                dic.Add("shorturl2", item.shorturl2);

                dic.Add("isOpenDriverQr", item.isOpenDriverQr.ToString());
                dic.Add("isOpenWorkerQr", item.isOpenWorkerQr.ToString());
                cpDic.Add(dic);
            }
            // Sorts by descending count: with values 5 and 12, the comparison 5 - 12 is negative,
            // so 12 comes first.
            cpDic.Sort(delegate (Dictionary<string, string> item1, Dictionary<string, string> item2) { return int.Parse(item2["value"]) - int.Parse(item1["value"]); });

            rptList.DataSource = cpDic;
            rptList.DataBind();
        }
    }
}
