/*
 * Value-type composite keys that let two or three values act as one dictionary key. Equals
 * compares the parts through each part type's default comparer, and GetHashCode mixes part hashes
 * from the same comparers, so equal keys always hash alike.
 */
using System.Collections.Generic;

namespace JALNOBEX.Common.Collections
{
    /// <summary>
    /// Dictionary key made of two values; equal when both parts are equal.
    /// </summary>
    public struct ComplexKey<TX, TY> : System.IEquatable<ComplexKey<TX, TY>>
    {
        /// <summary>
        /// Set only by the constructor; a default(ComplexKey) holds default parts.
        /// </summary>
        public TX X { get; private set; }
        public TY Y { get; private set; }

        public ComplexKey(TX x, TY y)
        {
            X = x;
            Y = y;
        }

        public bool Equals(ComplexKey<TX, TY> other)
        {
            // The default comparer treats two null parts as equal, so no null checks are needed
            // here.
            return EqualityComparer<TX>.Default.Equals(X, other.X) && EqualityComparer<TY>.Default.Equals(Y, other.Y);
        }

        public override bool Equals(object obj)
        {
            // A key of another arity or other type arguments fails the type test and gives false.
            return obj is ComplexKey<TX, TY> && Equals((ComplexKey<TX, TY>)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying the first hash by 397 before the XOR usually makes (a, b) and (b, a)
                // hash differently; unchecked lets the product wrap instead of throwing.
                return (EqualityComparer<TX>.Default.GetHashCode(X) * 397) ^ EqualityComparer<TY>.Default.GetHashCode(Y);
            }
        }

        public override string ToString()
        {
            return $"({X}, {Y})";
        }
    }

    /// <summary>
    /// Dictionary key made of three values; equal when all parts are equal.
    /// </summary>
    public struct ComplexKey<TX, TY, TZ> : System.IEquatable<ComplexKey<TX, TY, TZ>>
    {
        public TX X { get; private set; }
        public TY Y { get; private set; }
        public TZ Z { get; private set; }

        public ComplexKey(TX x, TY y, TZ z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public bool Equals(ComplexKey<TX, TY, TZ> other)
        {
            return EqualityComparer<TX>.Default.Equals(X, other.X)
                && EqualityComparer<TY>.Default.Equals(Y, other.Y)
                && EqualityComparer<TZ>.Default.Equals(Z, other.Z);
        }

        public override bool Equals(object obj)
        {
            return obj is ComplexKey<TX, TY, TZ> && Equals((ComplexKey<TX, TY, TZ>)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The same two-part mixing, applied once more to fold in Z.
                var hash = EqualityComparer<TX>.Default.GetHashCode(X);
                hash = (hash * 397) ^ EqualityComparer<TY>.Default.GetHashCode(Y);
                return (hash * 397) ^ EqualityComparer<TZ>.Default.GetHashCode(Z);
            }
        }

        public override string ToString()
        {
            return $"({X}, {Y}, {Z})";
        }
    }
}
