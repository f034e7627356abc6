/*
 * Sends sample calls to an e-shop's SOAP services through ClientFactory. Get reads category 583
 * and writes its XML serialization to a file. Insert saves a product built by
 * ProductRequest.GetTemplate and returns the new product id. Each of the two runs only when the
 * private action field holds its letter ("g" or "i"). ToBase64 is a separate helper that encodes a
 * whole file as Base64.
 */
using System;
using Soneta.Core;
using tellatro.e_Sklepy.Magento;
using Soneta.Tools;
using System.Xml.Serialization;
using System.IO;


namespace tellatro.e_Sklepy
{
    public class RequestExample
    {
        /// <summary>
        /// Chooses which sample call does any work. With "g", Get calls the service and Insert
        /// returns an empty string without contacting it.
        /// </summary>
        private string action = "g";

        public string Get()
        {
            if (action != "g") return "";
            var prodService = ClientFactory<catalogCategoryManagementV1PortTypeClient, catalogCategoryManagementV1PortType>.Create(new MagentoCredentials("http://magento.example/", "example_user", "<password>"), "default", false, "", true);
            var prod = ClientFactory<catalogCategoryRepositoryV1PortTypeClient, catalogCategoryRepositoryV1PortType>.Create(new MagentoCredentials("http://magento.example/", "example_user", "<password>"), "default", false, "", true);
            var resp = prod.catalogCategoryRepositoryV1Get(new CatalogCategoryRepositoryV1GetRequest { categoryId = 583 });
            // The serializer is built from the runtime type of resp.result, so the file holds
            // whatever concrete type the service returned.
            XmlSerializer serializer = new XmlSerializer(resp.result.GetType());
            using (TextWriter writer = new StreamWriter("D:\\temp\\product.xml"))
            {
                serializer.Serialize(writer, resp.result);
            }
            return "";
        }
        public string Insert()
        {
            if (action != "i") return "";
            var cat = ProductRequest.GetTemplate();

            var prod = ClientFactory<catalogProductRepositoryV1PortTypeClient, catalogProductRepositoryV1PortType>.Create(new MagentoCredentials("http://magento.example/", "example_user", "<password>"), "default", false, "", true);
            var req = new CatalogProductRepositoryV1SaveRequest();
            var resp = prod.catalogProductRepositoryV1Save(new CatalogProductRepositoryV1SaveRequest { product = cat });
            return resp.result.id.ToString();
        }

        /// <summary>
        /// When throwErr is true, a missing file raises FileNotFoundException with a translated
        /// message. When it is false, a missing file yields an empty string.
        /// </summary>
        public static string ToBase64(string FileName, bool throwErr)
        {
            if (throwErr)
                if (!System.IO.File.Exists(FileName))
                    throw new System.IO.FileNotFoundException(Soneta.Tools.CoreTools.TranslateFormat("Nie odnaleziono pliku {0}.", new object[] { FileName }));
            string result = "";
            if (System.IO.File.Exists(FileName))
                using (var fs = System.IO.File.OpenRead(FileName))
                {
                    // The buffer is sized to the whole file, so the result encodes the file in one
                    // piece rather than in chunks.
                    var data = new byte[fs.Length];
                    var length = fs.Read(data, 0, (int)fs.Length);
                    result = System.Convert.ToBase64String(data, 0, data.Length);
                }
            return result;
        }
    }
}
