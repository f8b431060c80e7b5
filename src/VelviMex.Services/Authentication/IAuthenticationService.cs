/*
 * Contract for looking up a user by name, checking a password while returning a token through an
 * out parameter, and verifying tokens.
 */
using System;
using VelviMex.Core.Domian;
using VelviMex.Core.Enums;

namespace VelviMex.Services.Authentication
{
    public interface IAuthenticationService
    {
        User Get(string username);
        bool CheckUserNameAndPassword(String username, String password, out String Token);
        bool VerifyToken(int personId, String Token);
    }
}
