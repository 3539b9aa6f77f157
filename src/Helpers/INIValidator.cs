/*
 * Static string checks for settings values: host strings with an optional port, display names,
 * ports, digit strings, comma-separated digit lists and 0/1 flags. Each check first rejects null,
 * empty and all-whitespace input, then tests the string against one of the patterns below. The two
 * host checks share one flow. They split off an optional port at a separator and validate it with
 * isValidPort. They then use the IP pattern when the host part has no ASCII letter, and the domain
 * pattern when it has one. All methods are stateless and build a new Regex on each call.
 */
using System.Text.RegularExpressions;

namespace ZENROVIK.Helpers
{
    internal class INIValidator
    {
        #region CONSTANTS

        //Need only alphabets and/or numbers
        private const string USERID_REGEXPR = "[a-zA-Z_0-9]*";

        //Need only alphabets, numbers and spaces
        private const string DISPLAY_NAME_PREF = "^[a-zA-Z_@0-9 ]*$";

        private const string IP_REGEXPR = @"^((25[0-5]|2[0-4][0-9]|1[0-9]{2}|[0-9]{1,2})\.){3}(25[0-5]|2[0-4][0-9]|1[0-9]{2}|[0-9]{1,2})$";

        //Need valid domain name
        private const string DOMAIN_REGEXPR = @"^((?!-)[A-Za-z0-9-]{1,}(?<!-)\.)+[A-Za-z]{2,}$";

        //Port number
        private const string PORT_REGEX = @"^(6553[0-5]|655[0-2]\d|65[0-4]\d\d|6[0-4]\d{3}|[1-5]\d{4}|[1-9]\d{0,3}|0)$";
        private const string NON_DIGIT_REGEX = @"[^0-9]";

        private const string EMERGENCY_CALL_NUMBER_REGEX = @"[^0-9,]";
        private const string BOOL_REGEX = @"[^0-1]";
        /// <summary>
        /// Matches when the string has at least one ASCII letter anywhere; the host checks use it
        /// to choose between the IP and domain patterns.
        /// </summary>
        private const string ALPHABETIC_REGEX = @".*[a-zA-Z].*";

        #endregion CONSTANTS

        public static bool isValidUSNDomain(string proxy)
        {
            if (proxy == string.Empty || proxy == null || proxy.Trim().Length <= 0)
                return false;

            bool retVal = false;
            bool portValid = false;
            int delim = 0, length = proxy.Length;
            try
            {
                string value = BizRTC.EMPTY_STRING, port = BizRTC.EMPTY_STRING;
                if (proxy.Contains("_"))
                {
                    delim = proxy.IndexOf("_");
                    if (delim > 0)
                    {
                        value = proxy.Substring(0, delim);
                        if (isValidPort(proxy.Substring(delim + 1)))
                        {
                            portValid = true;
                        }
                    }
                }
                else
                {
                    value = proxy;
                    portValid = true;
                }

                if (portValid)
                {
                    Regex regex_alphabet = new Regex(ALPHABETIC_REGEX);
                    // A host with no letters must be a dotted IPv4 address, so "1234" fails rather
                    // than being tried as a domain.
                    if (!regex_alphabet.IsMatch(value))
                    {
                        Regex regex = new Regex(IP_REGEXPR);
                        if (regex.IsMatch(value))
                            retVal = true;
                    }
                    else
                    {
                        Regex regex = new Regex(DOMAIN_REGEXPR);
                        if (regex.IsMatch(value))
                            retVal = true;
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any exception is logged and the result is false.
                Logger.LogException("exception", e, "isValidUSNDomain");
                retVal = false;
            }

            return retVal && portValid;
        }

        /// <summary>
        /// Same flow as isValidUSNDomain, but the port separator is the first colon:
        /// "host.local:8080" passes and ":8080" fails.
        /// </summary>
        public static bool isValidProxy(string proxy)
        {
            if (proxy == string.Empty || proxy == null || proxy.Trim().Length <= 0)
                return false;

            bool retVal = false;
            bool portValid = false;
            int delim = 0, length = proxy.Length;
            try
            {
                // The check runs before any split, so any input containing
                // BizRTC.IP_ADDRESS_LOOPBACK as a substring is rejected, with or without a port.
                if (proxy.Contains(BizRTC.IP_ADDRESS_LOOPBACK))
                    return false;

                string value = BizRTC.EMPTY_STRING, port = BizRTC.EMPTY_STRING;
                if (proxy.Contains(":"))
                {
                    delim = proxy.IndexOf(":");
                    if (delim > 0)
                    {
                        value = proxy.Substring(0, delim);
                        if (isValidPort(proxy.Substring(delim + 1)))
                        {
                            portValid = true;
                        }
                    }
                }
                else
                {
                    value = proxy;
                    portValid = true;
                }

                if (portValid)
                {
                    Regex regex_alphabet = new Regex(ALPHABETIC_REGEX);
                    if (!regex_alphabet.IsMatch(value))
                    {
                        Regex regex = new Regex(IP_REGEXPR);
                        if (regex.IsMatch(value))
                            retVal = true;
                    }
                    else
                    {
                        Regex regex = new Regex(DOMAIN_REGEXPR);
                        if (regex.IsMatch(value))
                            retVal = true;
                    }
                }
            }
            catch (System.Exception e)
            {
                Logger.LogException("exception", e, "isValidProxy");
                retVal = false;
            }

            return retVal && portValid;
        }

        public static bool isValidDisplayName(string verifyDispName)
        {
            // The trim check rejects names made only of spaces, even though the pattern itself
            // allows spaces.
            if (verifyDispName == null || verifyDispName.Length == 0 || verifyDispName == string.Empty || verifyDispName.Trim().Length <= 0)
                return false;

            Regex regex = new Regex(DISPLAY_NAME_PREF);
            if (regex.IsMatch(verifyDispName))
                return true;

            return false;
        }

        public static bool isValidPort(string port)
        {
            if (port == string.Empty || port == null || port.Trim().Length <= 0)
                return false;

            // The input is not trimmed before matching, so " 80" fails.
            Regex regex = new Regex(PORT_REGEX);
            if (regex.IsMatch(port))
                return true;

            return false;
        }

        /// <summary>
        /// Method to check if the value contains only digits
        /// </summary>
        public static bool isNumeric(string number)
        {
            if (number == string.Empty || number == null || number.Trim().Length <= 0)
                return false;

            // The pattern matches any character other than 0-9, so the result is true only when
            // every character is an ASCII digit; "12 3" and "-5" fail.
            Regex regex = new Regex(NON_DIGIT_REGEX);
            return !regex.IsMatch(number);
        }

        public static bool isValidEmergencyNumber(string number)
        {
            if (number == string.Empty || number == null || number.Trim().Length <= 0)
                return false;

            // Only digits and commas are allowed: "100,200" passes and "100;200" fails. Comma
            // placement is not checked, so ",," also passes.
            Regex regex = new Regex(EMERGENCY_CALL_NUMBER_REGEX);
            return !regex.IsMatch(number);
        }

        public static bool isBool(string value)
        {
            if (value == string.Empty || value == null || value.Trim().Length <= 0)
                return false;

            // True when every character is 0 or 1, so multi-character strings such as "10" also
            // pass.
            Regex regex = new Regex(BOOL_REGEX);
            return !regex.IsMatch(value);
        }
    }
}
