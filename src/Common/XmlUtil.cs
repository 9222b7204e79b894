/*
 * Reads the text of the first element with a given name anywhere in an XDocument, returned either
 * as a string or as a number. The name converts to an XName with no namespace.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace TorteDex.Common
{
    public class XmlUtil
    {
        public static bool GetFirstValue(XDocument doc, string searchItem, out double value)
        {
            List<XElement> searchResult = doc.Descendants(searchItem).ToList();

            if (searchResult.Count > 0)
            {
                // Parsed with the invariant culture, so "2.5" reads as 2.5; non-numeric text
                // throws FormatException instead of returning false.
                value = Double.Parse(searchResult.First().Value, CultureInfo.InvariantCulture);
                return true;
            }
            value = 0.0;
            return false;
        }

        public static bool GetFirstValue(XDocument doc, string searchItem, out string value)
        {
            List<XElement> searchResult = doc.Descendants(searchItem).ToList();

            if (searchResult.Count > 0)
            {
                value = searchResult.First().Value;
                return true;
            }
            value = "";
            return false;
        }
    }
}
