/*
 * Tests the double and string overloads of XmlUtil.GetFirstValue. They return the first element
 * with the given name in document order. When no element matches, they return false and output 0
 * or an empty string.
 */
using System.Globalization;
using System.Threading;
using System.Xml.Linq;
using TorteDex.Common;
using Xunit;

namespace TorteDex.Tests
{
    public class XmlUtilTests
    {
        [Fact]
        public void GetFirstValueReadsTheFirstMatchingElement()
        {
            // Both "value" elements are nested inside sensor elements; the first in document order
            // holds 21.
            XDocument doc = XDocument.Parse("<sensors><sensor><value>21</value></sensor><sensor><value>7</value></sensor></sensors>");
            double number;
            string text;

            Assert.True(XmlUtil.GetFirstValue(doc, "value", out number));
            Assert.Equal(21.0, number);
            Assert.True(XmlUtil.GetFirstValue(doc, "value", out text));
            Assert.Equal("21", text);
            Assert.False(XmlUtil.GetFirstValue(doc, "missing", out number));
            Assert.Equal(0.0, number);
            Assert.False(XmlUtil.GetFirstValue(doc, "missing", out text));
            Assert.Equal("", text);

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the dot is a group separator, so the expected 21.5 shows that parsing
            // ignores the current culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.True(XmlUtil.GetFirstValue(XDocument.Parse("<value>21.5</value>"), "value", out number));
                Assert.Equal(21.5, number);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
