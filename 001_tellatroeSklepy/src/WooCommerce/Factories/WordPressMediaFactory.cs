/*
 * Uploads media files to the WordPress media endpoint and deletes them, using the base class's
 * authenticated, logged requests. It can also download an image over HTTP and return it as Base64.
 */
using tellatro.e_Sklepy.Helpers;
using RestSharp;
using tellatro.e_Sklepy.WooCommerce.Model.WordPress;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using Method = RestSharp.Method;

namespace tellatro.e_Sklepy.WooCommerce.Factories
{
    public class WordPressMediaFactory : WordPressFactory
    {
        protected string EntityName => @"media";

        public WordPressMediaFactory(string baseUrl, string logPath, string userName, string password) : base(baseUrl, logPath, userName, password)
        {
        }

        public Media Create(string fileName, byte[] content)
        {
            // The file goes in a multipart part named "file", and the file name is also sent as
            // the title.
            var request = new RestRequest(EntityName, Method.POST) { AlwaysMultipartFormData = true };
            request.AddFile("file", content, fileName);
            request.AddParameter("title", fileName);

            return Execute<Media>(request);

        }

        /// <summary>
        /// Blocks on the asynchronous download and returns only the Base64 text of the bytes, with
        /// no data-URL prefix.
        /// </summary>
        public string GetImageAsBase64Url(string url)
        {
            using (var webClient = new HttpClient())
            {
                byte[] imageBytes = webClient.GetByteArrayAsync(url).GetAwaiter().GetResult();
                return Convert.ToBase64String(imageBytes);
            }
        }

        public void Delete(int id)
        {
            var request = new RestRequest($"{EntityName}/{id}", Method.DELETE);
            request.AddQueryParameter("force", "true");

            // Uses the void Execute, so a missing media id raises ResourceNotFoundException.
            Execute(request);
        }
    }
}
