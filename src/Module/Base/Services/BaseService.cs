/*
 * Base for API clients: it sends JSON POSTs and plain GETs with a new HttpClient per call and
 * returns the response body as a string. The one-argument overloads target AppState's APIUrl. Each
 * call blocks the calling thread until the response arrives.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using App.Forms;

namespace App.Module.Base.Services
{
    public class BaseService
    {
        private const string _mediaType = "application/json";
        
        protected string Post(string requestUri, string jsonObj)
        {
            // Joins requestUri onto the configured API base address.
            return Post(AppState.Instance.APIUrl, requestUri, jsonObj);
        }

        protected string Post(string serverUrl, string requestUri, string jsonObj)
        {
            string actionResult = null;
            try
            {
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(serverUrl);
                    // 300 seconds, a five-minute limit for each POST.
                    client.Timeout = new TimeSpan(0, 0, 300);
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(_mediaType));
                    var content = new StringContent(jsonObj, Encoding.UTF8, _mediaType);
                    var responseTask = client.PostAsync(requestUri, content);
                    // Waits synchronously, so the calling thread stays blocked for up to the
                    // timeout.
                    responseTask.Wait();
                    // A non-success status leaves the result null, and any exception leads to null
                    // too, so callers can't tell a failure from an error.
                    if (responseTask.Result.IsSuccessStatusCode)
                    {
                        actionResult = responseTask.Result.Content.ReadAsStringAsync().Result;
                    }
                }
            }
            catch (Exception e)
            {
            }

            return actionResult;
        }

        protected string Get(string url)
        {
            return Get(AppState.Instance.APIUrl, url);
        }

        protected string Get(string serverUrl, string url)
        {
            string actionResult = null;
            // The client is disposed after each call, so no connection is reused between requests.
            using (var httpClient = new HttpClient())
            {
                httpClient.BaseAddress = new Uri(serverUrl);
                httpClient.Timeout = new TimeSpan(0,0,180); // 3 mins
                
                try
                {
                    var responseTask = httpClient.GetAsync(url);
                    responseTask.Wait();

                    if (responseTask.Result.IsSuccessStatusCode)
                    {
                        var content = responseTask.Result.Content;
                        actionResult = content.ReadAsStringAsync().Result;
                    }
                }
                catch (Exception e)
                {
                }
            }

            return actionResult;
        }
    }
}
