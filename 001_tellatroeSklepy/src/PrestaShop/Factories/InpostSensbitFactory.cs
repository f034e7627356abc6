using System;
using System.Linq;
using System.Xml.Serialization;
using RestSharp;
using tellatro.e_Sklepy.PrestaShop.Model.Other;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Asks the shop's InPost module which parcel locker an order chose. Built with the shop's
    /// address (without /api/) and the module's token. The module's endpoint is not known, so its
    /// address is configurable through PointUrlFormat; any failure gives null.
    /// </summary>
    public class InpostSensbitFactory : PrestaFactoryBase
    {
        private static readonly XmlSerializer PointSerializer = new XmlSerializer(typeof(ParcelLocker), new XmlRootAttribute("point"));

        /// <summary>
        /// Relative to the shop's address: {0} is the order id, {1} the token. The answer is XML
        /// holding a &lt;point&gt; element with the fields of ParcelLocker.
        /// </summary>
        public static string PointUrlFormat { get; set; } = "module/sensbitinpost/point?id_order={0}&token={1}";

        private readonly string _token;

        public InpostSensbitFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath)
        {
            _token = account ?? string.Empty;
        }

        public InpostPoint GetPointByOrder(int orderId)
        {
            try
            {
                var url = string.Format(PointUrlFormat, orderId, Uri.EscapeDataString(_token));
                var root = PrestaXml.Root(Execute(new RestRequest(url, Method.GET)).Content);
                var point = root.DescendantsAndSelf().FirstOrDefault(e => e.Name.LocalName == "point");
                if (point == null)
                    return null;
                using (var reader = point.CreateReader())
                    return new InpostPoint { id_order = orderId, point = (ParcelLocker)PointSerializer.Deserialize(reader) };
            }
            catch
            {
                return null;
            }
        }
    }
}
