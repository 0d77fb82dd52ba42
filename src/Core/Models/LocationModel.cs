/*
 * A company's location, and the edit request that pairs it with the company identity for
 * api/location/edit.
 */
using TalvoNex.Core.Models.Common.Api;

namespace TalvoNex.Core.Models.Location
{
    public class LocationModel
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string Name { get; set; }
    }
}

namespace TalvoNex.Core.Models.Location.Api
{
    public class EditLocationRequest
    {
        public IdentityRequest Identity { get; set; }
        public Models.Location.LocationModel Model { get; set; }
    }
}
