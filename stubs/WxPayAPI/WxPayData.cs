// Stand-in for WeChat Pay's SDK (WxPayAPI, not served here): the parameter bag of its requests and
// notifications, with their XML form and signature. The signature is WeChat Pay's MD5 one (parameters
// sorted by name, empty ones and "sign" left out, joined as k=v&..., then "&key=" and the key, upper-case
// hex); the key of the notifications is the appSetting "WxPayKey". A notification not signed with it is
// not verified: FromXml throws WxPayException.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Newtonsoft.Json;

namespace WxPayAPI
{
    public class WxPayData
    {
        private SortedDictionary<string, object> m_values = new SortedDictionary<string, object>();

        public void SetValue(string key, object value)
        {
            m_values[key] = value;
        }

        public object GetValue(string key)
        {
            object value;
            m_values.TryGetValue(key, out value);
            return value;
        }

        public bool IsSet(string key)
        {
            return GetValue(key) != null;
        }

        public string ToXml()
        {
            var sb = new StringBuilder("<xml>");
            foreach (var pair in m_values.Where(p => p.Value != null))
            {
                sb.Append(pair.Value is int ? string.Format("<{0}>{1}</{0}>", pair.Key, pair.Value) : string.Format("<{0}><![CDATA[{1}]]></{0}>", pair.Key, pair.Value));
            }
            return sb.Append("</xml>").ToString();
        }

        /// <summary>
        /// 解析 XML 并校验签名（无论 return_code），不通过抛 WxPayException：未签名的通知不能带着 result_code SUCCESS 通过
        /// </summary>
        public SortedDictionary<string, object> FromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                throw new WxPayException("将空的xml串转换为WxPayData不合法!");
            }
            var doc = new XmlDocument { XmlResolver = null };
            try
            {
                doc.LoadXml(xml);
            }
            catch (XmlException ex)
            {
                throw new WxPayException("xml格式错误：" + ex.Message);
            }
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                m_values[node.Name] = node.InnerText;
            }
            if (!CheckSign(ConfigurationManager.AppSettings["WxPayKey"]))
            {
                m_values.Clear(); // nothing of a refused notification stays readable
                throw new WxPayException("WxPayData签名验证错误!");
            }
            return m_values;
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(m_values);
        }

        public string MakeSign(string key)
        {
            string text = string.Join("&", m_values.Where(p => p.Key != "sign" && p.Value != null && p.Value.ToString() != "").Select(p => p.Key + "=" + p.Value)) + "&key=" + key;
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
            }
        }

        /// <summary>
        /// 签名是否由 key 生成；无签名或 key 为空时不通过
        /// </summary>
        public bool CheckSign(string key)
        {
            return !string.IsNullOrEmpty(key) && IsSet("sign") && GetValue("sign").ToString().Equals(MakeSign(key), StringComparison.OrdinalIgnoreCase);
        }
    }
}
