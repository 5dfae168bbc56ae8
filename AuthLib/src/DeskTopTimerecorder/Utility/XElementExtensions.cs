/*
 * Adds a three-argument Attribute overload that returns defaultValue when the element lacks the
 * attribute; the two-argument call inside binds to XElement's own method.
 */
using System.Xml.Linq;

namespace DeskTopTimerecorder.Utility
{
    public static class XElementExtensions
    {
        /// <summary>
        /// 属性値を返す。属性が無い場合は既定値を返す。
        /// </summary>
        public static string Attribute(this XElement element, XName name, string defaultValue)
        {
            var attribute = element.Attribute(name);
            return attribute == null ? defaultValue : attribute.Value;
        }
    }
}
