/*
 * Pushes newly created grab-pending orders through a producer thread and a consumer thread that
 * share one queue and one SyncEvents. The producer polls a source every second, enqueues each
 * order id once and signals NewItemEvent. The consumer wakes on that signal, drains the queue and
 * pushes each order. Setting ExitThreadEvent stops both loops, and both threads lock the queue's
 * SyncRoot, so both must be given the same Queue and SyncEvents instances.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Repository;

namespace RENVENIX.Content.Service.Ext.PushServices
{
    /// <summary>
    /// 推单线程的同步事件：有新订单、退出
    /// </summary>
    public class SyncEvents
    {
        /// <summary>
        /// This is auto-reset, so each Set wakes the consumer once and then clears itself. Several
        /// Sets before the consumer waits count as one, which works because the consumer drains the
        /// whole queue.
        /// </summary>
        public EventWaitHandle NewItemEvent { get; } = new AutoResetEvent(false);
        /// <summary>
        /// This is manual-reset, so it stays set and both threads see it.
        /// </summary>
        public EventWaitHandle ExitThreadEvent { get; } = new ManualResetEvent(false);
        /// <summary>
        /// Index 1 is the exit event, which Consumer compares against the result of WaitAny. A new
        /// array is built on each read.
        /// </summary>
        public WaitHandle[] EventArray { get { return new WaitHandle[] { NewItemEvent, ExitThreadEvent }; } }
    }

    /// <summary>
    /// 生产者：每秒取一次待抢订单（source 为空时取半小时内下单、待抢单的订单），未入过队的放入队列
    /// </summary>
    public class Producer
    {
        private readonly Queue<Order> queue;
        private readonly SyncEvents events;
        private readonly Func<IEnumerable<Order>> source;
        /// <summary>
        /// Holds the ids this producer has already enqueued. It only grows, so an order is queued
        /// at most once per producer even if it stays pending across many polls, and it is touched
        /// only on the producer thread.
        /// </summary>
        private readonly HashSet<Guid> queued = new HashSet<Guid>();

        public Producer(Queue<Order> queue, SyncEvents events, Func<IEnumerable<Order>> source)
        {
            this.queue = queue;
            this.events = events;
            // The default query runs anew on every call, so the 30-minute window moves with the
            // current time.
            this.source = source ?? (() => DbHelper.CurrentDb.Fetch<Order>("select * from [Order] where status=@0 and createTime>=@1",
                (int)RENVENIX.Content.OrderStatus.WaitGrabOrder, DateTime.Now.AddMinutes(-30)));
        }

        public void ThreadRun()
        {
            // At least one poll always runs. WaitOne(1000) returns true as soon as exit is set;
            // otherwise the next poll starts after a one-second pause.
            do
            {
                try
                {
                    foreach (var order in source())
                    {
                        if (queued.Add(order.id))
                        {
                            lock (((System.Collections.ICollection)queue).SyncRoot)
                            {
                                queue.Enqueue(order);
                            }
                            events.NewItemEvent.Set();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // 线程里的异常会结束整个站点进程：记下后下一轮再取
                    WxPayAPI.Log.Error("Producer", ex.Message);
                }
            }
            while (!events.ExitThreadEvent.WaitOne(1000));
        }
    }

    /// <summary>
    /// 消费者：有新订单时逐个出队推送（push 为空时推给司机端：新订单的城市与单号）
    /// </summary>
    public class Consumer
    {
        private readonly Queue<Order> queue;
        private readonly SyncEvents events;
        private readonly Action<Order> push;

        public Consumer(Queue<Order> queue, SyncEvents events, Action<Order> push)
        {
            this.queue = queue;
            this.events = events;
            this.push = push ?? (o => Jpush.PushMessageToAll("新订单：" + o.areaName + " " + o.orderNo, "2", new Dictionary<string, string> { { "orderNo", o.orderNo } }, 120, !ConfigService.IsDev, null));
        }

        public void ThreadRun()
        {
            // WaitAny returns the lowest signalled index, so if both events are set the queue is
            // drained once more and exit is seen on the next wait.
            while (WaitHandle.WaitAny(events.EventArray) != 1)
            {
                while (true)
                {
                    Order order;
                    // The lock covers only the count check and the dequeue; push runs outside it
                    // so that a slow push does not block the producer.
                    lock (((System.Collections.ICollection)queue).SyncRoot)
                    {
                        if (queue.Count == 0)
                        {
                            break;
                        }
                        order = queue.Dequeue();
                    }
                    try
                    {
                        push(order);
                    }
                    catch (Exception ex)
                    {
                        // A failed push is logged with its order number and the loop moves on; the
                        // order is not put back in the queue.
                        WxPayAPI.Log.Error("Consumer", order.orderNo + " " + ex.Message);
                    }
                }
            }
        }
    }
}
