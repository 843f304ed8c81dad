/*
 * Returns analysis rows whose insertTime is at or after star and before end. Both strings go
 * through DateTime.Parse, which throws on unparsable text.
 */
using System;
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class OrderInfoAnalysisService : ServiceBase<OrderInfoAnalysis>
    {
        public List<OrderInfoAnalysis> GetOrderInfoAnalysis(string star, string end)
        {
            return Fetch("select * from OrderInfoAnalysis where insertTime>=@0 and insertTime<@1", DateTime.Parse(star), DateTime.Parse(end));
        }
    }
}
