/*
 * Plain data holder for an account: integer ids named for app, facility and project, an integer
 * role, name, email, password, phone and avatar strings, and a creation timestamp.
 */
using System;

namespace App.Model.Account
{
    public class User
    {
        #region Main
        public int Id { get; set; }
        public int AppId { get; set; }
        public int FacilityId { get; set; }
        public int ProjectId { get; set; }
        public int Role { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Phone { get; set; }
        public string Avatar { get; set; }
        public DateTime CreationDate { get; set; }
        #endregion
    }
}
