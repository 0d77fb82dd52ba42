/*
 * Builds an identity request whose company id is the current user's facility id, read from shared
 * app state.
 */
using TalvoNex.Core.Models.Common.Api;

namespace App.Forms.Core
{
    public static class IdentityRequestExt
    {
        public static IdentityRequest Get()
        {
            return new IdentityRequest
            {
                CompanyId = AppState.Instance.CurrentUser.FacilityId
            };
        }
    }
}
