/*
 * Exception that carries only a message, used to report business-rule failures.
 */
using System;

namespace RENVENIX.Common
{
    /// <summary>
    /// 业务异常：消息直接提示给用户
    /// </summary>
    public class BybExecptionExt : Exception
    {
        public BybExecptionExt(string message) : base(message)
        {
        }
    }
}
