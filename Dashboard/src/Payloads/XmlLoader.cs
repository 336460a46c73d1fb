using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace Payloads
{
    public static class XmlLoader
    {
        /// <summary>
        /// Reads a two-level file: each element under the root is keyed by its "name" attribute
        /// and holds one child element per value (element name = key, text = whole number).
        /// Elements without a name are skipped; a key may appear more than once.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, IDictionary<string, int>>> LoadNestedValues(string path)
        {
            foreach (XElement item in XDocument.Load(path).Root.Elements())
            {
                string key = (string)item.Attribute("name");
                if (string.IsNullOrWhiteSpace(key))
                {
                    continue;
                }
                var values = new Dictionary<string, int>();
                foreach (XElement value in item.Elements())
                {
                    values[value.Name.LocalName] = int.Parse(value.Value.Trim(), CultureInfo.InvariantCulture);
                }
                yield return new KeyValuePair<string, IDictionary<string, int>>(key, values);
            }
        }
    }
}
