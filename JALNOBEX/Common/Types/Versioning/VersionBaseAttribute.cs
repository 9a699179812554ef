/*
 * Empty attribute base that Version_2Attribute and Version_3Attribute derive from.
 */
using System;

namespace JALNOBEX.Common.Types.Versioning
{
    public class VersionBaseAttribute : System.Attribute
    {
    }
}
