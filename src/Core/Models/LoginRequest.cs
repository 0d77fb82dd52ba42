/*
 * Sign-in credentials; registering adds a display name to the same fields.
 */
namespace TalvoNex.Core.Models.Auth
{
    public class LoginRequest
    {
        public string Email { get; set; }
        public string Password { get; set; }
    }

    public class RegisterRequest : LoginRequest
    {
        public string Name { get; set; }
    }
}
