/*
 * Describes which style bits an item may carry using three 64-bit masks: allowed, not allowed and
 * required. Callers build an instance through a constructor or the Empty and Full factories,
 * adjust the masks bit by bit with the Set methods or Combine, and then test a candidate style
 * with the Is methods or narrow it with GetInstanceStyle. The masks are independent, so a bit can
 * sit in several of them at once, and each test decides for itself how such overlaps resolve.
 */
namespace CydaRo.SDK
{
    using System;
    using System.Drawing.Design;

    [Serializable]
    public class TypeStyles
    {
        /// <summary>
        /// AllTypes sets the low 62 bits; Internal is bit 62 and lies outside it, so the default
        /// Allowed mask does not include Internal.
        /// </summary>
        public const long AllTypes = 0x3fffffffffffffffL;
        public const long Internal = 0x4000000000000000L;
        public const long NoTypes = 0L;
        public const long R = 0x2000000000000000L;
        private long m_lAllowed;
        private long m_lNotAllowed;
        private long m_lRequired;

        public TypeStyles()
        {
            this.m_lAllowed = 0x3fffffffffffffffL;
            this.m_lNotAllowed = 0L;
            this.m_lRequired = 0L;
        }

        public TypeStyles(long lAllowed)
        {
            this.m_lAllowed = lAllowed;
            this.m_lNotAllowed = 0L;
            this.m_lRequired = 0L;
        }

        public TypeStyles(long lAllowed, long lNotAllowed, long lRequired)
        {
            this.m_lAllowed = lAllowed;
            this.m_lNotAllowed = lNotAllowed;
            this.m_lRequired = lRequired;
        }

        public TypeStyles(TypeStyles other)
        {
            this.m_lAllowed = other.m_lAllowed;
            this.m_lNotAllowed = other.m_lNotAllowed;
            this.m_lRequired = other.m_lRequired;
        }

        public long Allowed
        {
            get
            {
                return this.m_lAllowed;
            }
            set
            {
                this.m_lAllowed = value;
            }
        }

        /// <summary>
        /// Empty and Full build a new instance on every read, so changing the returned object never
        /// alters later results.
        /// </summary>
        public static TypeStyles Empty
        {
            get
            {
                return new TypeStyles(0L, 0L, 0L);
            }
        }

        public static TypeStyles Full
        {
            get
            {
                return new TypeStyles();
            }
        }

        public long NotAllowed
        {
            get
            {
                return this.m_lNotAllowed;
            }
            set
            {
                this.m_lNotAllowed = value;
            }
        }

        public long Required
        {
            get
            {
                return this.m_lRequired;
            }
            set
            {
                this.m_lRequired = value;
            }
        }

        /// <summary>
        /// Only ever turns bits on: each of the other's masks is cut to lMask and ORed in, and no
        /// bit is cleared here. A zero mask leaves this instance untouched.
        /// </summary>
        public void Combine(TypeStyles other, long lMask)
        {
            if (lMask != 0L)
            {
                this.SetAllowedStyle(other.Allowed & lMask, true);
                this.SetNotAllowedStyle(other.NotAllowed & lMask, true);
                this.SetRequiredStyle(other.Required & lMask, true);
            }
        }

        /// <summary>
        /// NotAllowed plays no part here. With Allowed 0b0110 and Required 0b1000, style 0b1011
        /// becomes 0b1010. A zero style, or an Allowed mask exactly equal to AllTypes, comes back
        /// unchanged.
        /// </summary>
        public long GetInstanceStyle(long lStyle)
        {
            if ((lStyle != 0L) && (this.m_lAllowed != 0x3fffffffffffffffL))
            {
                lStyle &= this.m_lAllowed | this.m_lRequired;
            }
            return lStyle;
        }

        /// <summary>
        /// A bit present in both Allowed and NotAllowed makes this method and
        /// IsPartialStyleNotAllowed both return false.
        /// </summary>
        public bool IsPartialStyleAllowed(long lStyle)
        {
            return (((lStyle & this.m_lAllowed) != 0L) && ((lStyle & this.m_lNotAllowed) == 0L));
        }

        public bool IsPartialStyleNotAllowed(long lStyle)
        {
            return (((lStyle & this.m_lAllowed) == 0L) && ((lStyle & this.m_lNotAllowed) != 0L));
        }

        /// <summary>
        /// Every required bit must be present first; then the style must be zero or share a bit
        /// with Allowed, and it must touch no NotAllowed bit. With Required 0b1 and Allowed 0b110,
        /// style 0b011 passes and 0b010 fails for lacking bit 0. A zero style passes only when
        /// Required is zero.
        /// </summary>
        public bool IsStyleAllowed(long lStyle)
        {
            if ((lStyle & this.m_lRequired) != this.m_lRequired)
            {
                return false;
            }
            return ((((lStyle == 0L) || ((lStyle & this.m_lAllowed) != 0L)) && ((lStyle & this.m_lNotAllowed) == 0L)));
        }

        /// <summary>
        /// True when lStyle holds no bits outside Required, so a zero style always counts as
        /// required.
        /// </summary>
        public bool IsStyleRequired(long lStyle)
        {
            return ((lStyle & this.m_lRequired) == lStyle);
        }

        public void SetAllowedStyle(long lStyle, bool bOn)
        {
            if (bOn)
            {
                this.m_lAllowed |= lStyle;
            }
            else
            {
                this.m_lAllowed &= ~lStyle;
            }
        }

        public void SetNotAllowedStyle(long lStyle, bool bOn)
        {
            if (bOn)
            {
                this.m_lNotAllowed |= lStyle;
            }
            else
            {
                this.m_lNotAllowed &= ~lStyle;
            }
        }

        public void SetRequiredStyle(long lStyle, bool bOn)
        {
            if (bOn)
            {
                this.m_lRequired |= lStyle;
            }
            else
            {
                this.m_lRequired &= ~lStyle;
            }
        }
    }
}
