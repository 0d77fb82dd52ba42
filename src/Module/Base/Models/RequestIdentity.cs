/*
 * Builds the identity block that goes with API requests, from the signed-in user, plus the
 * response and item shapes used alongside it.
 */
using System;
using App.Forms;

namespace App.Module.Base.Models
{
    public class RequestIdentity
    {
        public int AppId { get; set; }
        public int FacilityId { get; set; }
        public int ProjectId { get; set; }
        public int UserId { get; set; }
        public string Version { get; set; }
        
        /// <summary>
        /// AppState.Instance.CurrentUser must be set through Initialize first; Version is always
        /// "1.0".
        /// </summary>
        public static RequestIdentity Get()
        {
            var identity = new RequestIdentity
            {
                AppId = AppState.Instance.CurrentUser.AppId,
                FacilityId = AppState.Instance.CurrentUser.FacilityId,
                UserId = AppState.Instance.CurrentUser.Id,
                ProjectId = AppState.Instance.CurrentUser.ProjectId,
                Version = "1.0"
            };

            return identity;
        }
    }

    public class RequestResponse
    {
        public int ItemId { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
    }

    public class RequestItem
    {
        public RequestIdentity RequestIdentity { get; set; }
        public int ItemId { get; set; }
    }
}
