using App.Model.Account;
using App.Module.Base.Models;
using TalvoNex.Core.Models.Auth;

namespace TalvoNex.Core.Services
{
    public class AuthService : ApiService
    {
        /// <summary>
        /// Success tells that an account with this email exists.
        /// </summary>
        public RequestResponse LoginCheck(LoginRequest request)
        {
            return Post<RequestResponse>("api/auth/check", request);
        }

        /// <summary>
        /// The account, or null when the password is wrong.
        /// </summary>
        public User Login(LoginRequest request)
        {
            return Post<User>("api/auth/login", request);
        }

        public User Register(RegisterRequest request)
        {
            return Post<User>("api/auth/register", request);
        }
    }
}
