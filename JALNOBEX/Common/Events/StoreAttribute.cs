/*
 * Attribute with one Ignore flag, fixed by the constructor and false unless true is passed.
 */
using System;

namespace JALNOBEX.Common.Events
{
    public class StoreAttribute : Attribute
    {
        public bool Ignore { get; private set; }

        public StoreAttribute(bool ignore = false)
        {
            this.Ignore = ignore;
        }
    }
}
