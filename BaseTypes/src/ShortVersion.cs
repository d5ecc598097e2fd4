/*
 * Holds a three-part numeric version, builds it from a dotted string, and orders versions field by
 * field. Parsing never fails on a bad segment; that field stays zero. Equals and the equality
 * operators compare all three fields, while the ordering operators route through CompareTo.
 */
using System;

namespace BaseTypes
{
    public struct ShortVersion : IComparable<ShortVersion>
    {
        public int Major;
        public int Minor;
        public int Revision;

        public ShortVersion(int major, int minor, int revision)
        {
            Major = major;
            Minor = minor;
            Revision = revision;
        }

        public ShortVersion(string str)
        {
            // These zeros are the fallback when the string has fewer than three segments or a
            // segment fails to parse.
            Major = 0;
            Minor = 0;
            Revision = 0;
            var strArr = str.Split('.');
            for (var i = 0; i < strArr.Length; i++)
            {
                var value = strArr[i];
                switch (i)
                {
                    case 0:
                        if (int.TryParse(value, out var major))
                        {
                            Major = major;
                        }

                        break;
                    case 1:
                        if (int.TryParse(value, out var minor))
                        {
                            Minor = minor;
                        }

                        break;
                    case 2:
                        if (int.TryParse(value, out var revision))
                        {
                            Revision = revision;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Always prints three parts, so a version parsed from "1.2" prints as "1.2.0".
        /// </summary>
        public override string ToString()
        {
            return $"{Major}.{Minor}.{Revision}";
        }


        public static ShortVersion Parse(string str)
        {
            return new ShortVersion(str);
        }

        public override bool Equals(object obj)
        {
            // Defers to the field-wise == operator, so versions parsed from "1.2" and "1.2.0" are
            // equal.
            return obj is ShortVersion other && this == other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Compares numerically in priority order: Major decides first, Minor only when the Majors
        /// match, and Revision only when both match. So 1.10.0 against 1.9.5 returns 1 because 10
        /// &gt; 9, although as text "1.10.0" would sort lower.
        /// </summary>
        public int CompareTo(ShortVersion other)
        {
            if (Major > other.Major)
            {
                return 1;
            }

            if (Major < other.Major)
            {
                return -1;
            }

            if (Minor > other.Minor)
            {
                return 1;
            }

            if (Minor < other.Minor)
            {
                return -1;
            }

            if (Revision > other.Revision)
            {
                return 1;
            }

            if (Revision < other.Revision)
            {
                return -1;
            }

            return 0;
        }

        public static bool operator ==(ShortVersion lhs, ShortVersion rhs)
        {
            return lhs.Major == rhs.Major &&
                   lhs.Minor == rhs.Minor &&
                   lhs.Revision == rhs.Revision;
        }

        public static bool operator !=(ShortVersion lhs, ShortVersion rhs)
        {
            return lhs.Major != rhs.Major ||
                   lhs.Minor != rhs.Minor ||
                   lhs.Revision != rhs.Revision;
        }

        public static bool operator >(ShortVersion lhs, ShortVersion rhs)
        {
            return lhs.CompareTo(rhs) > 0;
        }

        public static bool operator <(ShortVersion lhs, ShortVersion rhs)
        {
            return lhs.CompareTo(rhs) < 0;
        }

        public static bool operator >=(ShortVersion lhs, ShortVersion rhs)
        {
            return lhs.CompareTo(rhs) >= 0;
        }

        public static bool operator <=(ShortVersion lhs, ShortVersion rhs)
        {
            return lhs.CompareTo(rhs) <= 0;
        }
    }
}
