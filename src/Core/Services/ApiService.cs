using App.Module.Base.Services;
using Newtonsoft.Json;

namespace TalvoNex.Core.Services
{
    /// <summary>
    /// Posts a request as JSON to api_url and reads the reply; null when the server cannot be
    /// reached or answers with an error status.
    /// </summary>
    public abstract class ApiService : BaseService
    {
        protected T Post<T>(string requestUri, object request) where T : class
        {
            var json = Post(requestUri, JsonConvert.SerializeObject(request));
            return json == null ? null : JsonConvert.DeserializeObject<T>(json);
        }
    }
}
