// Stand-in for WeChat Pay's SDK (WxPayAPI, not served here): its exception.
using System;

namespace WxPayAPI
{
    public class WxPayException : Exception
    {
        public WxPayException(string msg) : base(msg)
        {
        }
    }
}
