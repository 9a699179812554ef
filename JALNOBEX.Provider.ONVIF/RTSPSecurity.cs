/*
 * Chooses and applies the authorization scheme for RTSP requests from a server's WWW-Authenticate
 * challenge. The first CreateSecurity checks for a Digest challenge before a Basic one, so Digest
 * wins when both appear, and it reports the choice through securityType. The second overload
 * rebuilds a handler from a stored type. Each handler's ExtructKeys reads the realm, plus the
 * nonce for Digest, from the challenge. AppendSecurity then adds one Authorization line to the
 * request being built, so for Digest ExtructKeys must run first.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using JALNOBEX.Common.Hash;

namespace JALNOBEX.Provider.ONVIF
{
    public static class RTSPSecurityFactory
    {
        public enum SecurityType
        {
            None = 0x00,
            Digest = 0x1,
            Basic = 0x2
        }
        public static IRTSPSecurity CreateSecurity(string msg, string userName, string password, ref SecurityType securityType)
        {
            // Reset first so that a value the caller passed in never survives when no challenge is
            // found.
            securityType = SecurityType.None;
            if (RTSPSecurityDigest.IsDigestResponse(msg))
            {
                securityType = SecurityType.Digest;
                return new RTSPSecurityDigest(userName, password);
            }
            if (RTSPSecurityBasic.IsBasicResponse(msg))
            {
                securityType = SecurityType.Basic;
                return new RTSPSecurityBasic(userName, password);
            }
            return new RTSPSecurityNULL();
        }

        /// <summary>
        /// Values outside the enum fall back to the no-op handler instead of failing.
        /// </summary>
        public static IRTSPSecurity CreateSecurity(SecurityType type, string userName, string password)
        {
            switch (type)
            {
                case SecurityType.None:
                    return new RTSPSecurityNULL();
                case SecurityType.Digest:
                    return new RTSPSecurityDigest(userName, password);
                case SecurityType.Basic:
                    return new RTSPSecurityBasic(userName, password);
                default:
                    return new RTSPSecurityNULL();
            }
        }
    }

    class RTSPSecurityNULL : IRTSPSecurity
    {
        #region IRTSPSecurity Members
        public void ExtructKeys(string msg)
        {

        }

        public void AppendSecurity(ref StringBuilder sb, string method, string digestUri)
        {

        }
        #endregion
    }


    class RTSPSecurityBasic : IRTSPSecurity
    {
        string realm;

        string userName { get; set; }
        string password { get; set; }

        public static bool IsBasicResponse(string msg)
        {
            string pattern = "\\bWWW-Authenticate: Basic";
            Match match = Regex.Match(msg, pattern);
            return match.Success;
        }

        /// <summary>
        /// Returns the first capture group of the first match; with no match it returns false, and
        /// the callers then throw.
        /// </summary>
        private bool Extract(string msg, string pattern, out string extractedData)
        {
            extractedData = "";
            Match match = Regex.Match(msg, pattern);
            if (!match.Success)
                return false;

            extractedData = match.Groups[1].Value;
            return true;
        }

        public RTSPSecurityBasic(string userName, string password)
        {
            this.userName = userName;
            this.password = password;
        }


        #region IRTSPSecurity Members

        /// <summary>
        /// Basic does not send the realm, but a challenge without a quoted realm is still rejected
        /// here.
        /// </summary>
        public void ExtructKeys(string msg)
        {
            //WWW-Authenticate: Basic realm="RTSP Server"

            if (!Extract(msg, "\\brealm=\"(.+?)\"", out realm))
                throw new Exception("Invalid RTSP security realm");
        }

        public void AppendSecurity(ref StringBuilder sb, string method, string digestUri)
        {
            // The credentials are user:password, UTF-8 encoded and then Base64 encoded; user "a"
            // and password "b" give "YTpi".
            sb.AppendLine(string.Format("Authorization: Basic {0}", Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password))));
        }

        #endregion
    }



    class RTSPSecurityDigest : IRTSPSecurity
    {
        string nonce;
        string realm;

        string userName { get; set; }
        string password { get; set; }
        string digestUri { get; set; }

        public static bool IsDigestResponse(string msg)
        {
            string pattern = "\\bWWW-Authenticate: Digest";
            Match match = Regex.Match(msg, pattern);
            return match.Success;
        }

        private bool Extract(string msg, string pattern, out string extractedData)
        {
            extractedData = "";
            Match match = Regex.Match(msg, pattern);
            if (!match.Success)
                return false;

            extractedData = match.Groups[1].Value;
            return true;
        }

        public RTSPSecurityDigest(string userName, string password)
        {
            this.userName = userName;
            this.password = password;
        }

        #region IRTSPSecurity Members

        public void ExtructKeys(string msg)
        {
            //RTSP/1.0 401 Unauthorized
            //WWW-Authenticate: Digest realm="RTSP Server", nonce="5f31a193c3de546bc13828d55a97b043"


            if (!Extract(msg, "\\brealm=\"(.+?)\"", out realm))
                throw new Exception("Invalid RTSP security realm");

            if (!Extract(msg, "\\bnonce=\"(.+?)\"", out nonce))
                throw new Exception("Invalid RTSP security nonce");
        }

        public void AppendSecurity(ref StringBuilder sb, string method, string digestUri)
        {
            // The response is the hash of HA1:nonce:HA2, where HA1 hashes user:realm:password and
            // HA2 hashes method:uri; realm and nonce come from ExtructKeys, and the uri is the
            // argument passed in here.
            var A1 = MD5Hash.Compute(userName + ":" + realm + ":" + password);
            var A2 = MD5Hash.Compute(method + ":" + digestUri);
            var response = MD5Hash.Compute(A1 + ":" + nonce + ":" + A2);
            sb.AppendLine(string.Format("Authorization: Digest username=\"{0}\", realm=\"{1}\", nonce=\"{2}\", uri=\"{3}\", response=\"{4}\"", userName, realm, nonce, digestUri, response));
        }

        #endregion
    }
}
