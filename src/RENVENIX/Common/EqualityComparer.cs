/*
 * Lets Distinct and similar LINQ calls compare items with a supplied function. The hash is a
 * constant, so every item lands in one bucket and only the function decides equality against the
 * items already kept.
 */
using System;
using System.Collections.Generic;

namespace RENVENIX.Common
{
    /// <summary>
    /// 用比较函数去重（Distinct）的比较器；哈希取常数，相等只由比较函数决定
    /// </summary>
    public class EqualityComparer<T> : IEqualityComparer<T>
    {
        private readonly Func<T, T, bool> equals;

        public EqualityComparer(Func<T, T, bool> equals)
        {
            this.equals = equals;
        }

        public bool Equals(T x, T y)
        {
            return equals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return 0;
        }
    }
}
