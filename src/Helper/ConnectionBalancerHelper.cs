/*
 * Builds load balancers that pick one item from a list of (item, num) pairs. The factory methods
 * return one of three subclasses of a shared base class, which keeps the pairs in a locked list:
 * Add fills it, Get picks from it and Disposing clears it. The order balancer cycles through
 * entries, the random balancer draws an index, and the weight balancer passes the num values to
 * WeightRoundRobin, which returns an index by smooth weighted round robin. The non-generic
 * interface lets callers hold any balancer without knowing T, casting items to T as they come in.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Clarity.Framework.Helper
{
    /// <summary>
    /// 连接负载均衡算法
    /// </summary>
    public class ConnectionBalancerHelper
    {
        /// <summary>
        /// 系统内部的通用方式 <br/>
        /// 顺序负载均衡
        /// </summary>
        /// <returns></returns>
        public static ConnectionBalancerBase<T> GetOrderConnectionBalancer<T>()
        {
            // Each factory returns an empty balancer, so items must be added with Add before Get
            // returns anything but default(T).
            return new OrderConnectionBalancer<T>();
        }

        /// <summary>
        /// 随机负载均衡 <br/>
        /// </summary>
        /// <returns></returns>
        public static ConnectionBalancerBase<T> GetRandomConnectionBalancer<T>()
        {
            return new RandomConnectionBalancer<T>();
        }

        /// <summary>
        /// 权重负载均衡 <br/>
        /// </summary>
        /// <returns></returns>
        public static ConnectionBalancerBase<T> GetWeightConnectionBalancer<T>()
        {
            return new WeightConnectionBalancer<T>();
        }

        /// <summary>
        /// Non-generic view of a balancer; its Add methods cast each item to T, so an item of
        /// another type makes the cast throw.
        /// </summary>
        public interface IConnectionBalancer
        {
            IConnectionBalancer Add(IList<(object item, int num)> list);
            IConnectionBalancer Add(object item, int num);

            object Get();
        }

        /// <summary>
        /// 负载均衡抽象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public abstract class ConnectionBalancerBase<T> : Disposable, IConnectionBalancer
        {
            /// <summary>
            /// Pairs in insertion order, duplicates allowed; num is read only by
            /// WeightConnectionBalancer as a weight, while the order and random balancers ignore
            /// it.
            /// </summary>
            protected readonly List<(T item, int num)> Data = new List<(T item, int num)>();
            /// <summary>
            /// Guards Data: Add, Get and Dispose all take it, so a Get never reads a list that is
            /// being changed.
            /// </summary>
            protected readonly object lockObj = new object();

            public ConnectionBalancerBase()
            {
            }

            public ConnectionBalancerBase(IList<(T item, int num)> list)
            {
                Add(list);
            }

            public ConnectionBalancerBase(Action<IList<(T item, int num)>> action)
            {
                // The action fills a fresh list that is then added in one call; a null action
                // leaves the balancer empty.
                var data = new List<(T item, int num)>();

                action?.Invoke(data);

                Add(data);
            }

            public virtual ConnectionBalancerBase<T> Add(IList<(T item, int num)> list)
            {
                lock (lockObj)
                {
                    if (list != null)
                    {
                        // A null list adds nothing, and new pairs go after those already held,
                        // keeping earlier indexes stable.
                        Data.AddRange(list);
                    }
                }

                return this;
            }

            IConnectionBalancer IConnectionBalancer.Add(IList<(object item, int num)> list)
            {
                // A null list stays null, so the typed Add ignores it.
                return Add(list?.Select(x => ((T)x.item, x.num)).ToList());
            }

            public virtual ConnectionBalancerBase<T> Add(T item, int num)
            {
                lock (lockObj)
                {
                    Data.Add((item, num));
                }

                return this;
            }

            IConnectionBalancer IConnectionBalancer.Add(object item, int num)
            {
                // The typed Add returns this same object, which is returned here typed as the
                // interface.
                Add((T)item, num);

                return this;
            }

            object IConnectionBalancer.Get()
            {
                return Get();
            }

            public abstract T Get();

            public override void Disposing()
            {
                lock (lockObj)
                {
                    Data.Clear();
                }
            }
        }

        /// <summary>
        /// 顺序负载均衡
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public class OrderConnectionBalancer<T> : ConnectionBalancerBase<T>
        {
            /// <summary>
            /// Starts at -1 so that the first Get moves it to 0 and returns the first item.
            /// </summary>
            int order = -1;

            public OrderConnectionBalancer()
            {
            }

            public OrderConnectionBalancer(IList<(T item, int num)> list) : base(list)
            {
            }

            public OrderConnectionBalancer(Action<IList<(T item, int num)>> action) : base(action)
            {
            }

            public override T Get()
            {
                lock (lockObj)
                {
                    if (Data != null && Data.Count > 0)
                    {
                        order++;

                        // Wraps back to the start; with three items successive calls give indexes
                        // 0, 1, 2, 0, 1, and so on.
                        if (order >= Data.Count || order < 0)
                        {
                            order = 0;
                        }

                        return Data[order].item;
                    }

                    // An empty list yields default(T), which is null for reference types.
                    return default(T);
                }
            }
        }

        /// <summary>
        /// 随机负载均衡
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public class RandomConnectionBalancer<T> : ConnectionBalancerBase<T>
        {
            public RandomConnectionBalancer()
            {
            }

            public RandomConnectionBalancer(IList<(T item, int num)> list) : base(list)
            {
            }

            public RandomConnectionBalancer(Action<IList<(T item, int num)>> action) : base(action)
            {
            }

            public override T Get()
            {
                lock (lockObj)
                {
                    if (Data != null && Data.Count > 0)
                    {
                        // Every entry has the same chance regardless of num, as far as
                        // RandomHelper.RndNum is uniform.
                        return Data[RandomHelper.RndNum(0, Data.Count)].item;
                    }

                    return default(T);
                }
            }
        }

        /// <summary>
        /// 权重负载均衡（平滑轮询）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public class WeightConnectionBalancer<T> : ConnectionBalancerBase<T>
        {
            /// <summary>
            /// Cached selector, kept across calls so its running state spreads picks smoothly over
            /// time.
            /// </summary>
            WeightRoundRobin weightRoundRobin = null;

            public WeightConnectionBalancer()
            {
            }

            public WeightConnectionBalancer(IList<(T item, int num)> list) : base(list)
            {
            }

            public WeightConnectionBalancer(Action<IList<(T item, int num)>> action) : base(action)
            {
            }

            public override T Get()
            {
                lock (lockObj)
                {
                    if (Data != null && Data.Count > 0)
                    {
                        var weights = Data.Select(x => x.num).ToArray();

                        // Weights are compared as joined strings; any change, such as adding an
                        // item, builds a new selector whose state starts from zero.
                        if (weightRoundRobin == null || string.Join(",", weightRoundRobin.Weights) != string.Join(",", weights))
                        {
                            weightRoundRobin = new WeightRoundRobin(weights);
                        }

                        return Data[weightRoundRobin.Get()].item;
                    }

                    return default(T);
                }
            }
        }

        /// <summary>
        /// 一种防止分配倾斜策略的优化过 Weighted Round Robin 算法
        /// </summary>
        public class WeightRoundRobin
        {
            /// <summary>
            /// Smallest positive weight, or 1 if there is none; it is subtracted from the chosen
            /// entry's state on each pick.
            /// </summary>
            readonly int minWeight;
            /// <summary>
            /// Running credit per index, raised by each weight on a refill and lowered by minWeight
            /// when picked.
            /// </summary>
            readonly int[] _states;
            /// <summary>
            /// Count of picks per index since construction.
            /// </summary>
            readonly int[] _times;

            public int[] Weights { get; set; }

            public WeightRoundRobin(int[] weights)
            {
                Weights = weights;

                // Only positive weights take part in a round, so a weight of 0 (or below) is
                // never picked while a positive one exists.
                minWeight = weights.Where(w => w > 0).DefaultIfEmpty(1).Min();

                _states = new int[weights.Length];
                _times = new int[weights.Length];
            }

            /// <summary>
            /// Returns the largest value and the first index that holds it, so ties go to the
            /// lowest index.
            /// </summary>
            private int GetMaxState(int[] ds, out int idx)
            {
                int maxState = Int32.MinValue;
                idx = 0;
                for (int i = 0; i < ds.Length; ++i)
                {
                    int state = ds[i];
                    if (state > maxState)
                    {
                        maxState = state;
                        idx = i;
                    }
                }
                return maxState;
            }

            public int Get(out int times)
            {
                int maxState = GetMaxState(_states, out int idx);
                // When no state can afford minWeight, every state is topped up by its weight. With
                // weights [2,1]: refill to [2,1], pick 0 giving [1,1]; pick 0 (tie) giving [0,1];
                // pick 1 giving [0,0]; then refill again, so the order repeats 0, 0, 1.
                if (maxState < minWeight)
                {
                    for (int i = 0; i < Weights.Length; ++i)
                    {
                        _states[i] += Weights[i];
                    }
                    maxState = GetMaxState(_states, out idx);
                }
                _states[idx] -= minWeight;
                // times reports how often this index has been chosen in total, including this
                // pick.
                times = ++_times[idx];
                return idx;
            }

            public int Get()
            {
                // Discards the pick count and returns only the chosen index.
                return Get(out _);
            }
        }
    }
}
