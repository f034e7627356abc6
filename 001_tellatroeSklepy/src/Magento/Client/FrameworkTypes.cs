using System.Xml.Serialization;

// DTOs shared by several Magento services (search criteria, custom attributes, image content).
// Arrays are written as <name><item>...</item></name>. An optional value member is sent only when
// its xxxSpecified flag is set; assigning the value sets the flag. On the wire every element is in
// the calling service's namespace (see MagentoSoapFormatter).
namespace tellatro.e_Sklepy.Magento
{
    /// <summary>
    /// Search criteria of the repositories' getList operations: filter groups are joined with AND, the
    /// filters inside one group with OR.
    /// </summary>
    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class FrameworkSearchCriteriaInterface
    {
        [XmlArrayItem("item", IsNullable = false)] public FrameworkSearchFilterGroup[] filterGroups { get; set; }
        [XmlArrayItem("item", IsNullable = false)] public FrameworkSortOrder[] sortOrders { get; set; }
        public int pageSize { get => _pageSize; set { _pageSize = value; pageSizeSpecified = true; } }
        private int _pageSize;
        [XmlIgnore] public bool pageSizeSpecified { get; set; }
        public int currentPage { get => _currentPage; set { _currentPage = value; currentPageSpecified = true; } }
        private int _currentPage;
        [XmlIgnore] public bool currentPageSpecified { get; set; }
    }

    /// <summary>
    /// The same criteria under the name that salesOrderRepositoryV1GetList uses.
    /// </summary>
    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class FrameworkSearchCriteria : FrameworkSearchCriteriaInterface
    {
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class FrameworkSearchFilterGroup
    {
        [XmlArrayItem("item", IsNullable = false)] public FrameworkFilter[] filters { get; set; }
    }

    /// <summary>
    /// conditionType defaults to "eq" on the server when left out.
    /// </summary>
    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class FrameworkFilter
    {
        public string field { get; set; }
        public string value { get; set; }
        public string conditionType { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class FrameworkSortOrder
    {
        public string field { get; set; }
        public string direction { get; set; }
    }

    /// <summary>
    /// Custom attribute (code and value); the value is xsd:anyType, written with xsi:type="xsd:string"
    /// when it holds a string.
    /// </summary>
    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class FrameworkAttributeInterface
    {
        public string attributeCode { get; set; }
        public object value { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class FrameworkDataImageContentInterface
    {
        public string base64EncodedData { get; set; }
        public string type { get; set; }
        public string name { get; set; }
    }
}
