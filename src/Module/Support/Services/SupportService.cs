/*
 * Serializes a SupportRequest to JSON and posts it to api/support/send on the support URL taken
 * from AppState when the service is created.
 */
using App.Module.Base.Models;
using App.Module.Base.Services;
using App.Module.Support.Models;
using Newtonsoft.Json;

namespace App.Module.Support.Services
{
    class SupportService : App.Module.Base.Services.BaseService
    {
        private readonly string _serverUrl = App.Forms.AppState.Instance.SupportUrl;

        public bool Send(SupportRequest request)
        {
            var json = JsonConvert.SerializeObject(request);
            var result = Post(_serverUrl, "api/support/send", json);
            // Success means only that Post returned something non-null; the content of the
            // response is not read.
            return result != null;
        }
    }
}
