/*
 * Lists a company's locations, and creates or edits one, through the location endpoints.
 */
using System.Collections.Generic;
using App.Module.Base.Models;
using TalvoNex.Core.Models.Common.Api;
using TalvoNex.Core.Models.Location;
using TalvoNex.Core.Models.Location.Api;

namespace TalvoNex.Core.Services.Location
{
    public class LocationService : ApiService
    {
        public List<LocationModel> All(IdentityRequest request)
        {
            // A null reply becomes an empty list, so the screens always get a list.
            return Post<List<LocationModel>>("api/location/list", request) ?? new List<LocationModel>();
        }

        public RequestResponse CreateOrEdit(EditLocationRequest request)
        {
            return Post<RequestResponse>("api/location/edit", request);
        }
    }
}
