/*
 * Carries the input for a worker order: the job type, city, terminal, booking kind and time, the
 * addresses and the chosen service packages.
 */
using System;
using System.Collections.Generic;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 工人下单参数（WorkerType 为工种编码，BookType 为 DTEnum.BookType）
    /// </summary>
    public class AddMyOrderInput
    {
        public int WorkerType { get; set; }
        public string City { get; set; }
        public int TerminalType { get; set; }
        public RENVENIX.Common.DTEnum.BookType BookType { get; set; }
        public DateTime BookTime { get; set; }
        /// <summary>
        /// Both lists are reference properties that stay null when a caller leaves them out.
        /// </summary>
        public List<OrderAddress> Addresses { get; set; }
        public List<OrderPackageInput> Packages { get; set; }
    }
}
