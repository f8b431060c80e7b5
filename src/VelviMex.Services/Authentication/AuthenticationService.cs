/*
 * Checks a username and password against stored users and issues a one-day token per person, then
 * verifies such tokens. The password goes through encryptUnreversable and then
 * encryptUnreversableToText, and the result is compared as plain text with User.Password. Stored
 * passwords must therefore have been produced by the same two steps. Tokens are held as one row
 * per person and APPLICATION_ID: each login overwrites that row or creates it, and VerifyToken
 * accepts only its latest value.
 */
using VelviMex.Core.Domian;
using VelviMex.Data.Repositories;
using System;
using System.Linq;
using System.Text;

namespace VelviMex.Services.Authentication
{
    public class AuthenticationService : IAuthenticationService
    {
        #region Fields
        /// <summary>
        /// Every token read or written is scoped to this application id.
        /// </summary>
        private const int APPLICATION_ID = 1;
        private readonly IRepository<User> _userRepository;
        private readonly IRepository<Token> _tokenRepository;
        #endregion
        
        public AuthenticationService(IRepository<User> userRepository, IRepository<Token> tokenRepository)
        {
          this._userRepository = userRepository;
          this._tokenRepository = tokenRepository;
        }
        
        #region Utilities
        public User Get(string username)
        {
            // A null or blank username returns null without querying.
            if (string.IsNullOrWhiteSpace(username))
                return null;

            var user = (from x in _userRepository.AsQueryable() where x.Username == username select x).FirstOrDefault();

            return user;
        }
        
        /// <summary>
        /// Maps each input character to one output character, and to a second one whenever the key
        /// index k lands on a multiple of 3. The key is the builder's text after the fixed
        /// positions below are overwritten. k starts at the input length modulo the key length and
        /// wraps around the key. Each value is reduced modulo 233 and raised by 7, giving character
        /// codes 7 to 239.
        /// </summary>
        private string encryptUnreversable(string s)
        {
            StringBuilder sb = new StringBuilder("HASH_SALT_PLACEHOLDER_000000000000000000000");
            sb[3] = 'o';
            sb[7] = 'r';
            sb[2] = '(';
            sb[12] = '2';
            sb[24] = 'q';
            sb[28] = '!';

            String hash = sb.ToString();
            int len = s.Length;
            int h = hash.Length;
            String retu = "";
            int k = len % h;
            int sum = 0;

            for (int i = 0; i < len; i++)
            {
                k++;
                k = k % h;
                // The multiplier falls back to 1 when k is 0, so position 0 of the key still
                // contributes.
                sum = s[i] + hash[k] * (k == 0 ? 1 : k);
                sum = sum % 233 + 7;
                retu += ((char)sum).ToString();

                if (k % 3 == 0)
                {
                    // k advances again here, so the next input character continues from this
                    // shifted index.
                    k++;
                    k = k % h;
                    sum = (s[i] + hash[k]) * (k == 0 ? 1 : k);
                    sum = sum % 233 + 7;
                    retu += ((char)sum).ToString();

                }
            }

            return retu;
        }

        /// <summary>
        /// Folds each character of encryptUnreversable's output into codes 32 to 127 as follows.
        /// Codes above 127 lose 128 and codes below 32 gain 32, so 200 becomes 72 ('H') and 10
        /// becomes 42 ('*'). Apostrophe (39) becomes '$' (36) and double quote (34) becomes '@'
        /// (64).
        /// </summary>
        private String encryptUnreversableToText(String s)
        {
            String ret = encryptUnreversable(s);
            String retu = "";
            int chip;
            for (int i = 0; i < ret.Length; i++)
            {
                chip = ret[i];
                if (chip > 127)
                    chip -= 128;

                if (chip < 32)
                    chip = chip + 32;

                if (chip == 39)
                    chip = 36;

                if (chip == 34)
                    chip = 64;

                retu = retu + ((char)chip).ToString();
            }

            return retu;

        }
        #endregion

        public bool CheckUserNameAndPassword(String username, String password, out String Token)
        {
            // Token stays empty on every false return.
            Token = "";
            User user = Get(username);

            if (user == null)
                return false;

            // An inactive user is rejected even with the right password.
            if (!user.Active)
                return false;

            if(user.Password != encryptUnreversableToText(password))
                return false;

            VelviMex.Core.Domian.Token t = (from x in _tokenRepository.AsQueryable() where x.PersonId == user.PersonId && x.ApplicationId == APPLICATION_ID select x).FirstOrDefault();

            // The new token is GUID text followed by the current tick count. Overwriting the
            // existing row means any earlier token for this person stops verifying.
            Token = Guid.NewGuid().ToString() + DateTime.Now.Ticks.ToString();
            if (t != null)
            {
                t.token = Token;
                t.ExpirationDate = DateTime.Now.AddDays(1);
                _tokenRepository.Update(t);
            }
            else
            {
                t = new VelviMex.Core.Domian.Token() { ApplicationId = APPLICATION_ID, ExpirationDate = DateTime.Now.AddDays(1), Id = 0, PersonId = user.PersonId, token = Token };
                _tokenRepository.Insert(t);
            }
            // A single SaveChanges commits either the update or the insert.
            _tokenRepository.SaveChanges();
            return true;

        }

        public bool VerifyToken(int personId, String Token)
        {
            // The token must match the person and the application, and its expiration must still
            // be later than the local DateTime.Now.
            if ((from x in _tokenRepository.AsQueryable() where x.PersonId == personId && x.token == Token && x.ApplicationId == APPLICATION_ID && x.ExpirationDate > DateTime.Now select x).Count() > 0)
                return true;
            else
                return false;
        }

    }
}
