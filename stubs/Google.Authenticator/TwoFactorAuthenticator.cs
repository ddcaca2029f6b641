// Stand-in for Google.Authenticator (not served by any registry): the time-based PIN (TOTP, RFC 6238) of a secret, computed by Otp.NET's HOTP.
using System;
using System.Text;
using OtpNet;

namespace Google.Authenticator
{
    public class TwoFactorAuthenticator
    {
        /// <summary>Length of a time step in seconds.</summary>
        private const int Passo = 30;
        private static readonly DateTime Epoca = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Six-digit PIN of the secret (its UTF-8 bytes as the HMAC-SHA1 key) for the 30-second step
        /// holding the given time. A local time is turned into UTC first; a time of unspecified
        /// kind is counted as given.
        /// </summary>
        public string GetCurrentPIN(string accountSecretKey, DateTime now)
        {
            DateTime instante = now.Kind == DateTimeKind.Local ? now.ToUniversalTime() : now;
            long passo = (long)Math.Floor((instante - Epoca).TotalSeconds / Passo);
            return new Hotp(Encoding.UTF8.GetBytes(accountSecretKey), OtpHashMode.Sha1, 6).ComputeHOTP(passo);
        }
    }
}
