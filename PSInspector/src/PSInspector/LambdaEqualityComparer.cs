using System;
using System.Collections.Generic;

namespace PSInspector
{
    /// <summary>
    /// Compares with a lambda. Every item has the same hash code, so hashed collections fall back
    /// to the lambda.
    /// </summary>
    public class LambdaEqualityComparer<T> : IEqualityComparer<T>
    {
        private readonly Func<T, T, bool> _equals;

        public LambdaEqualityComparer(Func<T, T, bool> equals)
        {
            _equals = equals;
        }

        public bool Equals(T x, T y)
        {
            return _equals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return 0;
        }
    }
}
