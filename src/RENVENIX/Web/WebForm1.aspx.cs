/*
 * Page code-behind whose load handler turns two finished-order counts from the partner order
 * service into a score between 0 and 5 and writes the raw counts and the score to the response.
 * The remaining private methods each call one service (orders, discounts, bonds, driver data,
 * push) with fixed inputs and print the result to the response or console. A distance helper sums
 * point-to-point distances, falling back to a second calculation when the first throws. Two button
 * handlers parse a JSON reply into resvalue to read a media id, the second only when at least
 * three days have passed since createTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Content.Service.Ext.PushServices;
using RENVENIX.Common;
using Newtonsoft.Json;
using RENVENIX.Content.Model;
using System.Threading;
using Newtonsoft.Json.Linq;
using System.IO;
using ThoughtWorks.QRCode.Codec;
using NPOI.XSSF.UserModel;
using System.Security.Cryptography;
using RENVENIX.Content.Dto;
using static RENVENIX.Common.DTEnum;
using RENVENIX.Repository;
using System.Net.Mail;
using System.Data;

namespace RENVENIX.Web
{
    public class WebForm1 : System.Web.UI.Page
    {
        /// <summary>
        /// Time the media id was last fetched; Button1_Click1 compares it with now to decide
        /// whether to fetch again.
        /// </summary>
        DateTime createTime;
        protected System.Web.UI.HtmlControls.HtmlForm infoform;
        protected System.Web.UI.WebControls.Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Score stays 0 when maxNum is 0, so the division below is never reached with a
                // zero divisor.
                decimal bcvalue = 0.0M;
                int workCpment = 5;
                int maxNum = new RENVENIX.Content.Service.PartnerOrderService().GetFinishMaxOrderCount();
                int ordernum = new RENVENIX.Content.Service.PartnerOrderService().GetFinishOrderCountByTel("13800000000");
                if (maxNum > 0)
                {
                    // Points per finished order: the 5-point ceiling spread over the maximum
                    // count, e.g. maxNum 20 gives 0.25.
                    float ratio = (float)workCpment / (float)maxNum;
                    // With maxNum 20, ordernum 8 gives 0.25 * 8 = 2.0; any ordernum of 20 or more
                    // is capped at exactly 5.
                    bcvalue = ordernum >= maxNum ? 5M : (decimal)ratio * ordernum;
                }
                // The three values are written back to back with no separator.
                Response.Write(maxNum.ToString());
                Response.Write(ordernum.ToString());
                Response.Write(bcvalue.ToString());
            }
            catch (Exception ex)
            {
                // Any failure from either service call is reported as its message text instead of
                // an error page.
                Response.Write(ex.Message);

            }

        }

        /// <summary>
        /// Returns the whole file as one Base64 string; FileMode.Open throws if the file does not
        /// exist.
        /// </summary>
        public static string getFileBase64(string fileName)
        {
            FileStream fs = new FileStream(fileName, FileMode.Open);
            // Buffer is sized to the full file length, and the int cast below limits this to files
            // under 2 GB.
            byte[] bt = new byte[fs.Length];
            fs.Read(bt, 0, (int)fs.Length);
            string base64 = Convert.ToBase64String(bt);
            fs.Close();
            return base64;
        }

        public void GeneralBasicUrlDemo()
        {
        }

        /// <summary>
        /// 推送服务测试接口
        /// </summary>
        private void TestPushServices()
        {
            
            // Each round builds a fresh queue and event set, runs both threads for about 2.5
            // seconds, stops them, then waits 40 seconds before the next round.
            while (true)
            {
              
                Queue<Content.Model.Order> queue = new Queue<Content.Model.Order>();
                SyncEvents syncEvents = new SyncEvents();

                Console.WriteLine("Configuring worker threads...");
                Producer producer = new Producer(queue, syncEvents, null);           
                Consumer consumer = new Consumer(queue, syncEvents, null);
                Thread prod = new Thread(producer.ThreadRun);
                Thread cons = new Thread(consumer.ThreadRun);

                Console.WriteLine("Launching producer and consumer threads...");
                prod.Start();
                cons.Start();

                Thread.Sleep(2500); // Give some time for the threads to start
                ShowQueueContents(queue);

                Console.WriteLine("Signaling threads to terminate...");
                // Setting the exit event is the signal both thread loops watch; Join then blocks
                // until each has returned.
                syncEvents.ExitThreadEvent.Set();

                prod.Join();
                cons.Join();
                Thread.Sleep(40000);
            }
        }

        /// <summary>
        /// Prints every queued order to the console and writes its id to the response.
        /// </summary>
        private void ShowQueueContents(Queue<Content.Model.Order> q)
        {
            // Enumerating a Queue<T> throws if it changes mid-loop, so this lock on SyncRoot only
            // protects the loop if the producer and consumer take the same lock.
            lock (((System.Collections.ICollection)q).SyncRoot)
            {
                foreach (Content.Model.Order o in q)
                {
                    Console.Write("{0} ", o);
                    Response.Write(string.Format("{0} \\R\\N",o.id));
                }
            }
            Console.WriteLine(); 
        }

        /// <summary>
        /// 校验车主资料上传
        /// </summary>
        private void ValidateDriverInfo()
        {
            // Loads an existing user record and feeds its stored fields back into the driver
            // update call, so the update is tested with data already on file.
            var carrier = RENVENIX.Content.Service.AppService.UserBusinessService.GetById("1E63F27F-7CB7-4826-8F84-166EB444C347");
            RENVENIX.Content.Service.AppService.UserBusinessService.DriverUpdateBaseInfo(new Content.Dto.DriverBaseInfoInput()
            {
                CarNo = carrier.carNo,
                City = carrier.city,
                CarType = (Common.DTEnum.CarType)(carrier.carType),
                AreaName = carrier.areaName,
                DriveNo = carrier.driveNo,
                IdCard = carrier.idCard,
                ImgCar = carrier.imgCarNo,
                ImgCarSafe = carrier.imgBaoxian,
                ImgDrive = carrier.imgJiashi,
                ImgIdCard1 = carrier.imgIdCard1,
                ImgTravel = carrier.imgXingshi,
                RealName = carrier.name,
                Sex = (Common.DTEnum.SexType)(carrier.sex)
            }, "95C9C122-A946-40AF-B87F-1D9567C7E318");
        }

        /// <summary>
        /// 测试极光推送服务
        /// </summary>
        private void TestPushOrder()
        {
            // Sends one push message to a single registration id; the call also takes a type code,
            // an int argument of 120 and a boolean flag.
            Jpush.PusnMessageToOne("YOUR_REGISTRATION_ID", "示例应用测试推送消息", "2", null, 120, true);

        }

        /// <summary>
        /// 测试订单支付
        /// </summary>
        private void TestPayOrder()
        {
            // Marks an existing order as paid with a fixed amount argument and an external
            // transaction number.
            new RENVENIX.Content.Service.OrderService().PayOrder("2017070515005281521", 1, "4008072001201705262698953787");
        }
        private void TestShareDiscount()
        {
            int tureCount = 1; int modcount = 1000;
            for (int i = 1; i <= modcount; i++)
            {
                // Each call gets a fresh service instance; the loop samples isGetSpecial 1000
                // times to see how often it returns true.
                bool istrue = new RENVENIX.Content.Service.UserDiscountService().isGetSpecial();
                if (istrue)
                {
                    tureCount = tureCount + 1;
                }
            }
            Response.Write($"\r\n共运行{modcount}次,True的结果{tureCount}");

        }

        private void TestAddOrder()
        {
            // Places an immediate booking for a fixed user with one start and one destination
            // address and no packages.
            new RENVENIX.Content.Service.OrderService().AddMyOrder("DA4E18D1-63C3-4FDD-A6C9-C4AA44AD89B2", new AddMyOrderInput()
            {
                WorkerType = 3,
                City = "北京市",
                TerminalType = 0,
                BookTime = DateTime.Now,
                BookType = BookType.即时,
                Addresses = new System.Collections.Generic.List<OrderAddress>()
                {
                    new OrderAddress()
                    {
                        // Coordinates go through double before decimal, so they keep only the
                        // digits shown in the literals.
                        Lat= Convert.ToDecimal(40.045243),
                        Lng= Convert.ToDecimal(116.287883),
                        Type = OrderAddressType.出发地点,
                        Name = "北京市海淀区",
                        Title = "北京市海淀区东北旺西路靠近北京立思辰科研楼"
                    },
                    new OrderAddress(){ Lat= Convert.ToDecimal(39.806862),
                        Lng= Convert.ToDecimal(116.490572),
                        Type = OrderAddressType.目的地点,
                        Name = "亦庄线",
                        Title = "亦庄文化园(地铁站)"}
                },
                Packages = new System.Collections.Generic.List<OrderPackageInput>() { }
            }, 33M, "333", "3330", false, 0.0M);
        }


        /// <summary>
        /// 测试保证金提示
        /// </summary>
        private void TestBondWithdwRecord()
        {
            // Builds a deposit payment log for the same user id used in the bond calls below.
            Content.Model.BargainLog bargainLog = new BargainLog()
            {
                bargainNo = "0001",
                orderNo = "201706011325",
                remark = "保证金缴纳",
                status = 0,
                bargainType = 0,
                userId = new Guid("95C9C122-A946-40AF-B87F-1D9567C7E318"),
                amount = decimal.Parse("0.01"),
                insertTime = DateTime.Now
            };
            var bond = new RENVENIX.Content.Service.BargainLogService();
            // The log is added before the bond record is read, so the read that follows can see
            // the newly added payment.
            bond.Add(bargainLog);
            var bondModel = (new RENVENIX.Content.Service.BondWithdrawService()).GetBondWithdraw("95C9C122-A946-40AF-B87F-1D9567C7E318");
            // The bond record's trade number is cleared and written back with a second service
            // instance.
            bondModel.bondTradeNo = "";
            new RENVENIX.Content.Service.BondWithdrawService().Update(bondModel);
        }

        /// <summary>
        /// 保证金领取提示消息入库
        /// </summary>
        private void TestAddBondWithdraw()
        {
            new RENVENIX.Content.Service.BondWithdrawService().AddBondWithdraw("95C9C122-A946-40AF-B87F-1D9567C7E318");
        }
        /// <summary>
        /// 测试快照
        /// </summary>
        private void TestSnapOrder()
        {
            var dateTime = DateTime.Now;
            Console.WriteLine(dateTime);
        }

        /// <summary>
        /// 测试获取订单的价格
        /// </summary>
        private void TestGetOrderCost()
        {
            for (int i = 1; i < 100; i++)
            {
                // Requests a price 99 times with identical input and writes each price, so
                // differences between runs show up in the output.
                var result = new RENVENIX.Content.Service.OrderService().GetOrderCost(new GetOrderChargeInput()
                {
                    NeedManual=0,
                    City = "北京市",
                    CarType = CarType.SUV,
                    Addresses = new System.Collections.Generic.List<OrderAddress>()
                    {
                                new OrderAddress(){ Lat= Convert.ToDecimal(39.890109),
                        Lng= Convert.ToDecimal(116.611136),
                        Type = OrderAddressType.出发地点,
                        Name = "北京市海淀区",
                        Title = "北京市海淀区东北旺西路靠近北京立思辰科研楼"},
                                new OrderAddress(){ Lat= Convert.ToDecimal(39.72462),
                        Lng= Convert.ToDecimal(116.172274),
                        Type = OrderAddressType.目的地点,
                        Name = "亦庄线",
                        Title = "亦庄文化园(地铁站)"}
                    },
                    Packages = new System.Collections.Generic.List<OrderPackageInput>() { }
                }, "", 1);

                Response.Write($"第 {i} 次:result:{result.Price}");
            }
        }

        /// <summary>
        /// 测试计算距离
        /// </summary>
        private void TestGetDistince()
        {
            for (int i = 1; i < 100; i++)
            {
                var result =GetDistince();
                Response.Write($"第 {i} 次:result:{result}");
            }
        }

        /// <summary>
        /// Removes repeated points, then walks consecutive point pairs and adds up the distance
        /// between each pair.
        /// </summary>
        private decimal GetDistince()
        {
            //START--计算订单实际行走的路径--
            decimal dist = 0.0M;//总里程(公里)
            var pointHelper = new PointHelper();
            List<RENVENIX.Content.Model.OrderLocation> pointList = new List<Content.Model.OrderLocation>();
            //测试数据
            pointList.Add(new OrderLocation() { insertTime = DateTime.Now , lat = 39.9953700086806M , lng = 116.223958062066M });
            pointList.Add(new OrderLocation() { insertTime = DateTime.Now, lat = 40.0428369140625M, lng = 116.280427517361M });

            // Two points count as duplicates when their lat and lng joined as text match; a null
            // on either side never matches.
            pointList = pointList.Distinct(new RENVENIX.Common.EqualityComparer<RENVENIX.Content.Model.OrderLocation>(
               (x, y) => x != null && y != null && (x.lat + "_" + x.lng).Equals(y.lat + "_" + y.lng) //自定义比较器的比较函数
           )).ToList(); //去重,自定义比较规则
            var dd = pointList.OrderBy(item => item.insertTime).ToList();
            // With n points there are n - 1 pairs, so a single point or an empty list returns 0.
            for (int i = 0; i < pointList.Count - 1; i++)
            {

                try
                {
                    // The first calculation for a pair uses GetDistanceByGaoDe with the BD_Trace
                    // strategy.
                    var twodist = Convert.ToDecimal(pointHelper.GetDistanceByGaoDe(pointList[i].lng, pointList[i].lat, pointList[i + 1].lng, pointList[i + 1].lat, orderDistanceStrategy.BD_Trace));
                    dist += twodist;
                    // The running total is divided by 1000 and rounded to one decimal place after
                    // every pair.
                    dist = Math.Round(Convert.ToDecimal(dist / 1000), 1);
                }
                catch
                {
                    // If the first calculation throws, GetDistance is used for this pair instead,
                    // with lat and lng passed in the opposite order.
                    dist +=decimal.Parse(pointHelper.GetDistance(pointList[i].lat, pointList[i].lng, pointList[i + 1].lat, pointList[i + 1].lng).ToString()??"");
                }

            }
            return dist;

        }


        protected void Button1_Click(object sender, EventArgs e)
        {
            // Parses the JSON returned by getMid into resvalue and reads its media_id.
            resvalue res = RENVENIX.Common.JsonHelper.JSONToObject<resvalue>(new WXWorkUtils().getMid());
            string str = res.media_id;

        }



        protected void Button1_Click1(object sender, EventArgs e)
        {
            string str = "YOUR_MEDIA_ID";
            createTime =Convert.ToDateTime("2021-05-29 00:00:00");
            // Converting Now to a string and back drops its fractional seconds.
            DateTime now =Convert.ToDateTime(DateTime.Now.ToString());
            TimeSpan ts = now - createTime;
            // ts.Days counts whole days only, so 2 days 23 hours still keeps the old id and 3 days
            // or more fetches a new one.
            if (ts.Days >= 3)
            {
                resvalue res = RENVENIX.Common.JsonHelper.JSONToObject<resvalue>(new WXWorkUtils().getMid());
                str = res.media_id;
                // After a new fetch, the fetch time becomes the start of the next three-day
                // window.
                createTime = Convert.ToDateTime(DateTime.Now.ToString());
            }

        }
    }
    /// <summary>
    /// Shape of the JSON reply read by the button handlers; the property names match the reply's
    /// keys as written.
    /// </summary>
    public class resvalue
    {
        public string type { get; set; }
        public string media_id { get; set; }
    }
}
