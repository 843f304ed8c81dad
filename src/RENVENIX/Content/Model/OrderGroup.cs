/*
 * A group of car orders sent out together: title, city, car type and number of cars, push
 * progress, status, total amount, start, stop and end points with titles and coordinates, remarks
 * and payment state.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 拼车（车队）订单组：status 0 进行中 1 已完成 2 已取消
    /// </summary>
    public class OrderGroup
    {
        public Guid id { get; set; }
        public string title { get; set; }
        public string areaName { get; set; }
        public int carType { get; set; }
        /// <summary>
        /// Comparing pushStatus with carCount shows the push progress, for example 2 cars pushed of
        /// 3.
        /// </summary>
        public int carCount { get; set; }
        /// <summary>
        /// 已推送的车数
        /// </summary>
        public int pushStatus { get; set; }
        public int status { get; set; }
        public decimal totalAmount { get; set; }
        public string startAddress { get; set; }
        public string startTitle { get; set; }
        /// <summary>
        /// Unlike Order, the stop point here has its own coordinates as well as the start and end
        /// points.
        /// </summary>
        public decimal startlat { get; set; }
        public decimal startlng { get; set; }
        public string stopAddress { get; set; }
        public string stopTitle { get; set; }
        public decimal stoplat { get; set; }
        public decimal stoplng { get; set; }
        public string endAddress { get; set; }
        public string endTitle { get; set; }
        public decimal endlat { get; set; }
        public decimal endlng { get; set; }
        public string remark { get; set; }
        /// <summary>
        /// isPay is a bool here, unlike Order.isPay, which is an int with three states.
        /// </summary>
        public bool isPay { get; set; }
        public string payRemorks { get; set; }
        public DateTime createTime { get; set; }
    }
}
