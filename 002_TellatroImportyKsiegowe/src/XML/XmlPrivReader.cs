/*
 * Base for XML readers that yield import items from a parsed document. A subclass supplies an item
 * enumerator, which is created lazily on the first Read and shared by Read and ReadAll. The reader
 * also serves as its own ISourceInfo, with the file name and Id 0. The static helpers fetch
 * elements, attributes and child texts by XPath, enforce a mandatory flag, and convert text to
 * dates, decimals and booleans using fixed formats.
 */
namespace Tellatro.ImportyKsiegowe.XML
{
    using Tellatro.ImportyKsiegowe.ImportItems;
    using Tellatro.ImportyKsiegowe.Interfaces;
    using Soneta.Business;
    using Soneta.Types;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml;

    public abstract class XmlPrivReader : IImportReader, ISourceInfo
    {
        private readonly XmlDocument _xmlDocument;
        private readonly string _fileName;
        private IEnumerator<ImportItem> enumerator;

        protected abstract IEnumerator<ImportItem> GetEnumerator(XmlDocument xmlDocument);

        protected XmlPrivReader(XmlDocument xmlDocument, string fileName)
        {
            if (xmlDocument == null)
            {
                // Both arguments are required; XmlImporter passes an empty name rather than null.
                throw new ArgumentNullException("xmlDocument", "XmlPrivReader.XmlPrivReader.xmlDocument");
            }

            if (fileName == null)
            {
                throw new ArgumentNullException("fileName", "XmlPrivReader.XmlPrivReader.fileName");
            }

            this._xmlDocument = xmlDocument;
            this._fileName = fileName;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Returns null once the enumerator is exhausted, and again on any later call.
        /// </summary>
        public ImportItem Read()
        {
            if (this.enumerator == null)
            {
                this.enumerator = this.GetEnumerator(this._xmlDocument);
            }

            if (!this.enumerator.MoveNext())
            {
                return null;
            }

            return this.enumerator.Current;
        }

        /// <summary>
        /// Continues from where earlier Read calls stopped, and a null item from the enumerator
        /// ends the sequence.
        /// </summary>
        public IEnumerable<ImportItem> ReadAll()
        {
            ImportItem item;

            while ((item = this.Read()) != null)
            {
                yield return item;
            }
        }

        public ISourceInfo SourceInfo => this;

        public string Name => this._fileName;

        public int Id => 0;

        protected static IEnumerable<XmlElement> GetElements(XmlNode node, string xpathQuery)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node", "XmlPrivReader.GetElements.node");
            }

            if (xpathQuery == null)
            {
                throw new ArgumentNullException("xpathQuery", "XmlPrivReader.GetElements.xpathQuery");
            }

            // The cast is applied lazily, so a query that selects non-element nodes such as
            // attributes throws InvalidCastException only when enumerated.
            var nodes = node.SelectNodes(xpathQuery);
            if (nodes == null)
            {
                throw new Exception(string.Format("Select nodes of '{0}' by '{1}' == null.", node.Name, xpathQuery));
            }

            return nodes.Cast<XmlElement>();
        }

        protected static string GetAttrStr(XmlElement element, string name, bool mandatory = false)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element", "XmlPrivReader.GetAttr.element");
            }

            if (name == null)
            {
                throw new ArgumentNullException("name", "XmlPrivReader.GetAttr.name");
            }

            // GetAttribute returns an empty string for a missing attribute, so the result is never
            // null. A mandatory check rejects missing, empty and whitespace-only values, and the
            // value is trimmed.
            var str = element.GetAttribute(name);
            if (mandatory && string.IsNullOrWhiteSpace(str))
            {
                throw new Exception(string.Format("Element '{0}' - brak lub pusty atrybut '{1}'.", element.Name, name));
            }

            return str.Trim();
        }

        protected static string GetElemStr(XmlElement element, string name, bool mandatory = false)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element", "XmlPrivReader.GetElemStr.element");
            }

            if (name == null)
            {
                throw new ArgumentNullException("name", "XmlPrivReader.GetElemStr.name");
            }

            // A missing optional node yields an empty string. A missing mandatory one already
            // throws inside GetSingleNode, and a present but blank node throws here.
            var node = GetSingleNode(element, name, mandatory);
            var str = node != null ? node.InnerText : string.Empty;
            if (mandatory && string.IsNullOrWhiteSpace(str))
            {
                throw new Exception(string.Format("Element '{0}' - pusty węzeł '{1}'.", element.Name, name));
            }

            return str.Trim();
        }

        protected static XmlElement GetSingleNode(XmlNode node, string pathQuery, bool mandatory = false)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node", "XmlPrivReader.GetSingleNode.element");
            }

            if (pathQuery == null)
            {
                throw new ArgumentNullException("pathQuery", "XmlPrivReader.GetSingleNode.pathQuery");
            }

            // More than one match is an error even when the node is optional. A single match that
            // is not an element, e.g. an attribute or text node, counts as missing.
            var nodeList = node.SelectNodes(pathQuery);
            if ((nodeList != null) && (nodeList.Count > 1))
            {
                throw new Exception(string.Format("Element '{0}' - niejednoznaczna ścieżka '{1}'.", node.Name, pathQuery));
            }

            if ((nodeList != null) && (nodeList.Count == 1) && (nodeList[0] is XmlElement))
            {
                return (XmlElement)nodeList[0];
            }

            if (mandatory)
            {
                throw new Exception(string.Format("Element '{0}' - brak ściezki '{1}'.", node.Name, pathQuery));
            }

            return null;
        }

        /// <summary>
        /// Couples a string extractor, element or attribute, with a converter. The mandatory flag
        /// only affects extraction, so an absent optional value still goes through the converter as
        /// an empty string.
        /// </summary>
        private static T GetComposed<T>(XmlElement element, string name, bool mandatory, Func<XmlElement, string, bool, string> strExtractor, Func<string, T> valueExtractor)
        {
            if (strExtractor == null)
            {
                throw new ArgumentNullException("strExtractor", "XmlPrivReader.GetComposed.strExtractor");
            }

            if (valueExtractor == null)
            {
                throw new ArgumentNullException("valueExtractor", "XmlPrivReader.GetComposed.valueExtractor");
            }

            var str = strExtractor(element, name, mandatory);
            return valueExtractor(str);
        }

        protected static Date GetElemDate(XmlElement element, string name, bool mandatory = false)
        {
            // The element-text variants pair GetElemStr with a converter; GetAttrBool is the only
            // attribute-based conversion.
            return GetComposed<Date>(element, name, mandatory, GetElemStr, StrToDate);
        }

        protected static decimal GetElemDecimal(XmlElement element, string name, bool mandatory = false)
        {
            return GetComposed<decimal>(element, name, mandatory, GetElemStr, StrToDecimal);
        }

        protected static bool GetElemBool(XmlElement element, string name, bool mandatory = false)
        {
            return GetComposed<bool>(element, name, mandatory, GetElemStr, StrToBool);
        }

        protected static bool GetAttrBool(XmlElement element, string name, bool mandatory = false)
        {
            return GetComposed<bool>(element, name, mandatory, GetAttrStr, StrToBool);
        }

        private static bool StrToBool(string str)
        {
            // Accepts only trimmed 0, 1 or empty, so a missing optional value reads false and text
            // such as true throws.
            switch (str)
            {
                case "0":
                case "":
                    return false;
                case "1":
                    return true;
                default:
                    throw new Exception(string.Format("XmlPrivReader.StrToBool: niepoprawna wartość logiczna: '{0}'.", str));
            }
        }

        private static Date StrToDate(string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                // Blank input maps to Date.Empty rather than an error.
                return Date.Empty;
            }

            try
            {
                // Only the exact yyyy-MM-dd layout parses; a time part or any other layout fails
                // and is rethrown with the offending text.
                return DateTime.ParseExact(str, "yyyy-MM-dd", null);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("XmlPrivReader.StrToDate: niepoprawna data: '{0}'.", str));
            }
        }

        private static decimal StrToDecimal(string str)
        {
            try
            {
                // Spaces are dropped and commas become dots before invariant parsing. So 1 234,56
                // becomes 1234.56, while 1,234.56 turns into 1.234.56 and fails; an empty string,
                // as from a missing optional element, fails too.
                return decimal.Parse(str.Replace(" ", string.Empty).Replace(",", "."), CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("XmlPrivReader.StrToDecimal: niepoprawna liczba: '{0}'.", str));
            }
        }
    }
}
