/*
 * Turns motion rules into ONVIF analytics Config entries. Each rule's Name and Type string become
 * the config header. Every public property of its Properties object is read by reflection and
 * written as a name/value SimpleItem. The array overload converts each element through the
 * single-rule overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using JALNOBEX.Onvif.Contract.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class AnalyticsExtension
    {
        public static Config[] ToOnvif(
            this MotionRule[] moutionRules)
        {
            // A null array gives null, not an empty array.
            if (moutionRules == null)
            {
                return null;
            }

            var outer = new List<Config>();

            foreach (var mr in moutionRules)
            {
                outer.Add(mr.ToOnvif());
            }

            return outer.ToArray();
        }

        public static Config ToOnvif(
            this MotionRule moutionRule)
        {
            var conf = new Config()
            {
                Name = moutionRule.Name,
                Type = new XmlQualifiedName(moutionRule.Type)
            };

            var cfgs = new List<ItemListSimpleItem>();

            // The runtime type of Properties is used, so a subtype's extra properties are
            // included. A null Properties or a null property value throws NullReferenceException.
            // Item order follows GetProperties, which .NET does not guarantee.
            foreach (var pi in moutionRule.Properties.GetType().GetProperties())
            {
                cfgs.Add(new ItemListSimpleItem()
                {
                    Name = pi.Name,
                    Value = pi.GetValue(moutionRule.Properties).ToString()
                });
            }

            conf.Parameters = new ItemList()
            {
                SimpleItem = cfgs.ToArray()
            };

            return conf;
        }
    }
}
