/*
 * Exception for rejected operations. With no message, it reports a generic "operation failed"
 * text.
 */
using System;

namespace RENVENIX.Common
{
    /// <summary>
    /// 操作异常：非法操作、文件不合要求等
    /// </summary>
    public class ObreliaExecptionExt : Exception
    {
        public ObreliaExecptionExt() : base("操作失败")
        {
        }

        public ObreliaExecptionExt(string message) : base(message)
        {
        }
    }
}
