/*
 * Adds the endorser's name and phone to a withdrawal request for list display.
 */
namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 代言人提现申请及代言人姓名、电话（视图）
    /// </summary>
    public class V_EndorserWithdraw : EndorserWithdraw
    {
        public string name { get; set; }
        public string tel { get; set; }
    }
}
