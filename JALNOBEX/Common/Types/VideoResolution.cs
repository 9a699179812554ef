using System;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Represents a video resolution.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    public class VideoResolution : IComparable<VideoResolution>
    {
        /// <summary>
        /// The width.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// The height.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Gets the current <see cref="VideoResolutionType"/>.
        /// </summary>
        [RequestIgnore]
        public VideoResolutionType Type
        {
            get
            {
                // CIF accepts a width of 352 with either 240 or 288 lines, and D1 accepts 704x480
                // or 720x576. Any other size, including a swapped width and height, is Unknown.
                if (Width == 352)
                    if (Height == 240 || Height == 288)
                        return VideoResolutionType.CIF;
                if (Width == 640 && Height == 480)
                    return VideoResolutionType.VGA;
                if ((Width == 704 && Height == 480) || (Width == 720 && Height == 576))
                    return VideoResolutionType.D1;
                return VideoResolutionType.Unknown;
            }
        }

        #region Comparers

        /// <summary>
        /// Compare to another <see cref="VideoResolution"/>.
        /// </summary>
        /// <param name="other">The other <see cref="VideoResolution"/> object.</param>
        public int CompareTo(VideoResolution other)
        {
            if (other == null)
                return 1;
            // Ordering and equality go by pixel area alone, so two different shapes with the same
            // area, such as 640x480 and 480x640 (307200 each), compare as equal and are == to each
            // other.
            int area1 = this.Width * this.Height;
            int area2 = other.Width * other.Height;
            return area1.CompareTo(area2);
        }
        
        public override string ToString()
        {
            // Formats as width then height, for example "640x480".
            return string.Format("{0}x{1}", Width, Height);
        }

        /// <summary>
        /// Determines whether the first video resolution is lower than the other objects video resolution.
        /// </summary>
        /// <param name="v1">The first object.</param>
        /// <param name="v2">The second object.</param>
        public static bool operator <(VideoResolution v1, VideoResolution v2)
        {
            // A null resolution counts as lower than any other resolution.
            if (v1 == null && v2 == null)
                return false;
            if (v1 == null)
                return true;
            return v1.CompareTo(v2) < 0;
        }

        /// <summary>
        /// Determines whether the first video resolution is greater than the other <see cref="VideoResolution"/> object.
        /// </summary>
        /// <param name="v1">The first <see cref="VideoResolution"/> object.</param>
        /// <param name="v2">The second <see cref="VideoResolution"/> object.</param>
        public static bool operator >(VideoResolution v1, VideoResolution v2)
        {
            if (v1 == null && v2 == null)
                return false;
            if (v2 == null)
                return true;
            return v1.CompareTo(v2) > 0;
        }

        /// <summary>
        /// Determines whether the first video resolution is greater than or equal to the second <see cref="VideoResolution"/> object.
        /// </summary>
        /// <param name="v1">The first <see cref="VideoResolution"/> object.</param>
        /// <param name="v2">The second <see cref="VideoResolution"/> object.</param>
        public static bool operator >=(VideoResolution v1, VideoResolution v2)
        {
            if (v1 == null && v2 == null)
                return true;
            if (v2 == null)
                return true;
            return v1.CompareTo(v2) >= 0;
        }

        /// <summary>
        /// Determines whether the first video resolution is lower than or equal to the second <see cref="VideoResolution"/> object.
        /// </summary>
        /// <param name="v1">The first <see cref="VideoResolution"/> object.</param>
        /// <param name="v2">The second <see cref="VideoResolution"/> object.</param>
        public static bool operator <=(VideoResolution v1, VideoResolution v2)
        {
            if (v1 == null && v2 == null)
                return true;
            if (v1 == null)
                return true;
            return v1.CompareTo(v2) <= 0;
        }

        /// <summary>
        /// Determines whether two <see cref="VideoResolution" /> objects are equal.
        /// </summary>
        /// <param name="v1">The first object.</param>
        /// <param name="v2">The second object.</param>
        /// <returns>True if the objects are equal; otherwise, False.</returns>
        public static bool operator ==(VideoResolution v1, VideoResolution v2)
        {
            // ReferenceEquals is used here because a null test with == would call this operator
            // again and recurse.
            if (ReferenceEquals(v1, null) && ReferenceEquals(v2, null))
                return true;
            if (ReferenceEquals(v1, null) || ReferenceEquals(v2, null))
                return false;
            return v1.CompareTo(v2) == 0;
        }

        /// <summary>
        /// Determines whether two <see cref="VideoResolution" /> values differ.
        /// </summary>
        /// <param name="v1">The first value.</param>
        /// <param name="v2">The second value.</param>
        /// <returns>True if the values differ; otherwise, False.</returns>
        public static bool operator !=(VideoResolution v1, VideoResolution v2)
        {
            return !(v1 == v2);
        }

        /// <summary>
        /// Determines whether this <see cref="VideoResolution" /> instance and a specified object, which must also be a <see cref="VideoResolution" /> object, have the same value.
        /// </summary>
        /// <param name="obj">A <see cref="object"/> The value to compare to this instance.</param>
        /// <returns>True if the objects are equal; otherwise, False.</returns>
        public override bool Equals(object obj)
        {
            // DBNull is treated like null, so it is never equal to a resolution.
            if (obj == null || obj is DBNull)
                return false;

            VideoResolution other = (VideoResolution)obj;
            return this == other;
        }

        /// <summary>
        /// Returns the hash code for the current <see cref="VideoResolution"/> object.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash is the same area that equality compares, so resolutions that are == always
            // share a hash code.
            return (Width*Height);
        }

        #endregion

        #region Static types

        /// <summary>
        /// CIF 352x288
        /// </summary>
        public static VideoResolution CIF
        {
            get
            {
                // Each call builds a new instance, so a caller that changes Width or Height does
                // not affect later callers.
                return new VideoResolution()
                {
                    Width = 352,
                    Height = 288,
                };
            }
        }

        /// <summary>
        /// VGA 4:3 640x480
        /// </summary>
        public static VideoResolution VGA
        {
            get
            {
                return new VideoResolution()
                {
                    Width = 640,
                    Height = 480,
                };
            }
        }

        /// <summary>
        /// D1 720x576
        /// </summary>
        public static VideoResolution D1
        {
            get
            {
                return new VideoResolution()
                {
                    Width = 720,
                    Height = 576,
                };
            }
        }

        /// <summary>
        /// Creates a <see cref="VideoResolution"/> object.
        /// </summary>
        /// <param name="type">The <see cref="VideoResolutionType"/>.</param>
        public static VideoResolution Create(VideoResolutionType type)
        {
            switch (type)
            {
                case VideoResolutionType.CIF: return CIF;
                case VideoResolutionType.VGA: return VGA;
                case VideoResolutionType.D1: return D1;
            }
            // Unknown, or any other value not listed above, yields null.
            return null;
        }

        #endregion   
        
        #region Finders

        /// <summary>
        /// Finds a resolution in a resolution array set.
        /// </summary>
        /// <param name="resolutions">The resolution array where it will do look up.</param>
        /// <param name="type">The type to lookup.</param>
        public static VideoResolution FindResolution(VideoResolution[] resolutions, VideoResolutionType type)
        {
            // Returns the first match in array order, or null when none matches.
            foreach (VideoResolution resolution in resolutions)
            {
                if (resolution.Type == type)
                    return resolution;
            }

            return null;
        }

        /// <summary>
        /// Finds the next lower or equal resolution.
        /// </summary>
        /// <param name="resolutions">The resolution array where it will do look up.</param>
        /// <param name="target">The target resolution to lookup.</param>
        /// <param name="equal">True if we will compromise equality.</param>
        /// <returns>A <see cref="VideoResolution"/> object.</returns>
        public static VideoResolution FindNextLowerOrEqual(VideoResolution[] resolutions, VideoResolution target, bool equal)
        {
            // Sizes are tried from largest area to smallest, and the first one whose area is at
            // most the target's (strictly below it when equal is false) is returned. For 352x288, 640x480 and 720x576 with a 704x480
            // target (337920), the result is 640x480 (307200).
            foreach (VideoResolution resolution in resolutions.OrderByDescending(r => r.Width*r.Height))
            {
                if (equal && resolution <= target)
                    return resolution;
                if (resolution < target)
                    return resolution;
            }

            // When no size fits, this returns the last element in the caller's array order, not
            // the smallest by area. An empty array throws here.
            return resolutions[resolutions.Length - 1];
        }

        /// <summary>
        /// Finds the next higher or equal resolution.
        /// </summary>
        /// <param name="resolutions">The resolution array where it will do look up.</param>
        /// <param name="target">The target resolution to lookup.</param>
        public static VideoResolution FindNextHigherOrEqual(VideoResolution[] resolutions, VideoResolution target)
        {
            // Sizes are tried from smallest area to largest. With the same offered sizes and a
            // 704x480 target, the result is 720x576 (414720). Because OrderBy is stable, sizes of
            // equal area keep their array order. A null target makes >= true, so the smallest size
            // is returned.
            foreach (VideoResolution resolution in resolutions.OrderBy(r => r.Width*r.Height))
                if (resolution >= target)
                    return resolution;
            
            // When nothing is large enough, this returns the first element in the caller's array
            // order. An empty array throws here.
            return resolutions[0];
        }

        #endregion
    }
}
