/*
 * Keeps a time-limited trial, and site-key provisioning state, in the current user's registry.
 * CheckForExpiry is the entry point. It stores its second argument as the registry path in
 * globalPath. A matching stored password then bypasses the trial, a flagged install is refused,
 * and a first run seeds the Install, Use and expiry values; otherwise dayDifPutPresent compares
 * today with those stored dates. dayDifPutPresent, usedHoursTrial and setTrialExpireDate fall back
 * to GlobalVariables.APPREGPATH when globalPath is empty, while getRemainingHours, UpdateTrial and
 * CheckForFirstTime read APPREGPATH directly. CheckSitekey and CheckForAutoSiteKey reconcile the
 * site key and provisioning URL between the SILENTREGNAME key and App.ActiveAccount.
 */
using Microsoft.Win32;
using ZENROVIK.ViewModels;
using System;

namespace ZENROVIK.Helpers
{
    public class SecureTrialManger
    {

        /// <summary>
        /// Registry subkey path under HKCU that the private helpers share. CheckForExpiry sets it,
        /// and dayDifPutPresent, usedHoursTrial and setTrialExpireDate default it to APPREGPATH
        /// when it is null or empty. firstTime, checkfirstDate, checkPassword and the blacklist
        /// helpers use it as is, so it must be set before they run.
        /// </summary>
        string globalPath;

        /// <summary>
        /// Seeds a new trial: Install and Use both get the same current timestamp, then
        /// setTrialExpireDate stores now plus TOTALTRAILHOURS. Exceptions are only logged, so
        /// CheckForExpiry still reports success after a failed write.
        /// </summary>
        private void firstTime()
        {

            try
            {
                RegistryKey regKey;

                regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(globalPath);
                string currentDate = DateTime.Now.ToString(GlobalVariables.TRIALDATEFORMAT);

                regKey.SetValue("Install", currentDate);
                regKey.SetValue("Use", currentDate);

                setTrialExpireDate(GlobalVariables.TOTALTRAILHOURS);

            }
            catch (Exception ee) { Logger.LogException("TRIAL MANAGER-FIRST TIME", ee); }
        }

        /// <summary>
        /// Returns the stored Install text under APPREGPATH, or the marker "First" when no Install
        /// value exists.
        /// </summary>
        public string CheckForFirstTime(string pass)
        {

            RegistryKey regKey;
            // CreateSubKey opens the key or creates it empty, so a missing key yields "First"
            // rather than an exception.
            regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(GlobalVariables.APPREGPATH);
            string rIn = (string)regKey.GetValue("Install");
            if (regKey.GetValue("Install") == null)
            {
                return "First";
            }
            else
            {
                return rIn;
            }

        }

        /// <summary>
        /// Same Install lookup as CheckForFirstTime, but under globalPath; CheckForExpiry treats
        /// "First" as a fresh install.
        /// </summary>
        private string checkfirstDate()
        {

            RegistryKey regKey;
            regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(globalPath);
            string rIn = (string)regKey.GetValue("Install");
            if (regKey.GetValue("Install") == null)
            {
                return "First";
            }
            else
            {
                return rIn;
            }
        }

        /// <summary>
        /// Chooses the site key to use and syncs the registry copy under SILENTREGNAME. The active
        /// account's non-empty key comes first, then a non-empty argument, then the registry value,
        /// and null is returned when none of them exist. Registry SiteKey and ProvisioningURL are
        /// only overwritten when already present and different, never created here.
        /// App.ActiveAccount is dereferenced in the first log call before any check, so it must be
        /// non-null.
        /// </summary>
        public string CheckSitekey(string Sitekey)
        {
            RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser;
            rKey = rKey.CreateSubKey(GlobalVariables.SILENTREGNAME);

            string regSitekey = (string)rKey.GetValue("SiteKey", null);
            string regProvisionUrl = (string)rKey.GetValue("ProvisioningURL", null);

            Logger.Log(LogLevel.Warning, "Sitekey=" + Sitekey + "App.ActiveAccount.SiteKey" +
                App.ActiveAccount.SiteKey + "regSitekey" + regSitekey, "CheckSitekey", "CheckSitekey", 82);
            Logger.Log(LogLevel.Warning, "Provisioing URL=" + regProvisionUrl, "CheckSitekey", "CheckSitekey", 83);

            // An empty string argument is handled the same as null.
            if (Sitekey != null && Sitekey != string.Empty)
            {
                Logger.Log(LogLevel.Warning, "not null Sitekey=" + Sitekey, "CheckSitekey", "CheckSitekey", 87);
                if (App.ActiveAccount.SiteKey != null && App.ActiveAccount.SiteKey != string.Empty)
                {
                    Logger.Log(LogLevel.Warning, "not null Sitekey=" + Sitekey +
                        "Active account not null" + App.ActiveAccount.SiteKey, "CheckSitekey", "CheckSitekey", 91);

                    // The account key wins: the registry copy is overwritten only if it exists and
                    // differs, so registry "A" with account "B" becomes "B".
                    if (null != regSitekey)
                    {
                        Logger.Log(LogLevel.Warning, " All not null," +
                            " returning active account sitekey", "CheckSitekey", "CheckSitekey", 95);

                        if (String.Compare(App.ActiveAccount.SiteKey, regSitekey) != 0)
                        {
                            rKey.SetValue("SiteKey", App.ActiveAccount.SiteKey);
                        }
                    }
                    // The provisioning URL is pushed the same way, from ManagementPortal into the
                    // registry, and only in branches where the account has a site key.
                    if (null != regProvisionUrl)
                    {
                        Logger.Log(LogLevel.Warning, " All not null, returning " +
                            "active account ProvisioningURL" + regProvisionUrl, "CheckProvisioningURL", "CheckSitekey", 109);
                        if (String.Compare(App.ActiveAccount.ManagementPortal, regProvisionUrl) != 0)
                        {
                            rKey.SetValue("ProvisioningURL", App.ActiveAccount.ManagementPortal);
                        }

                    }

                    return App.ActiveAccount.SiteKey;
                }
                else
                {
                    Logger.Log(LogLevel.Warning, "not null Sitekey=" + Sitekey + "Active account null", "CheckSitekey", "CheckSitekey", 124);

                    // Without an account key, the caller's key replaces an existing, differing
                    // registry value; the registry provisioning URL is left alone.
                    if (null != regSitekey)
                    {
                        Logger.Log(LogLevel.Warning, "not null Sitekey=" + Sitekey + "Active account nullregistry not null" + regSitekey,
                            "CheckSitekey", "CheckSitekey", 128);

                        if (String.Compare(Sitekey, regSitekey) != 0)
                        {
                            rKey.SetValue("SiteKey", Sitekey);
                        }
                    }
                    Logger.Log(LogLevel.Warning, "not null Sitekey=" + Sitekey + "Active account nullregistry null", "CheckSitekey", "CheckSitekey", 136);
                    return Sitekey;
                }
            }
            else
            {
                Logger.Log(LogLevel.Warning, "null Sitekey", "CheckSitekey", "CheckSitekey", 145);
                if (App.ActiveAccount.SiteKey != null && App.ActiveAccount.SiteKey != string.Empty)
                {

                    Logger.Log(LogLevel.Warning, "null Sitekey Active account not null=" + App.ActiveAccount.SiteKey, "CheckSitekey", "CheckSitekey", 149);

                    if (null != regSitekey)
                    {
                        Logger.Log(LogLevel.Warning, "null Sitekey Active account not null=" + App.ActiveAccount.SiteKey + "registry not null=" + regSitekey, "CheckSitekey", "CheckSitekey", 153);

                        if (String.Compare(App.ActiveAccount.SiteKey, regSitekey) != 0)
                        {

                            rKey.SetValue("SiteKey", App.ActiveAccount.SiteKey);
                        }
                    }
                    if (null != regProvisionUrl)
                    {
                        Logger.Log(LogLevel.Warning, "null ManagementPortal Active account not null = " + App.ActiveAccount.ManagementPortal
                            + "registry not null=" + regProvisionUrl, "CheckProvisioningURL", "CheckSitekey", 163);
                        if (String.Compare(App.ActiveAccount.ManagementPortal, regProvisionUrl) != 0)
                        {
                            rKey.SetValue("ProvisioningURL", App.ActiveAccount.ManagementPortal);
                        }
                    }
                    return App.ActiveAccount.SiteKey;
                }
                else
                {
                    // Neither the caller nor the account has a key, so the registry becomes the
                    // source. Its ProvisioningURL is copied into the account even when no site key
                    // follows.
                    Logger.Log(LogLevel.Warning, "null Sitekey Active account  null :: ProvisioningURL =  "+
                        regProvisionUrl, "CheckSitekey", "CheckSitekey", 176);
                    if (null != regProvisionUrl)
                    {
                        App.ActiveAccount.ManagementPortal = regProvisionUrl;
                    }

                    if (null != regSitekey)
                    {
                        Logger.Log(LogLevel.Warning, "null Sitekey Active account null registry not null = " + regSitekey, "CheckSitekey", "CheckSitekey", 182);
                        return regSitekey;

                    }
                    else
                    {
                        Logger.Log(LogLevel.Warning, "null Sitekey Active account null registry null", "CheckSitekey", "CheckSitekey", 187);
                    }
                }
                // Reached only when the argument, the account key and the registry key are all
                // absent.
                Logger.Log(LogLevel.Warning, " Do nothing all null ", "CheckSitekey", "CheckSitekey", 188);
                return null;
            }

        }

        /// <summary>
        /// Compares the Password value under globalPath with the argument by string equality. Any
        /// registry error yields false, which sends CheckForExpiry on to the trial checks.
        /// </summary>
        private bool checkPassword(string pass)
        {

            try
            {
                RegistryKey regKey;
                regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(globalPath);
                string rIn = (string)regKey.GetValue("Password");
                if (rIn == pass)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            { Logger.LogException("TRIAL MANAGER-CHECK PASSOWRD", e); return false; }
        }

        /// <summary>
        /// Classifies the trial using three whole-day counts from the stored strings: days since
        /// Install, days until TrialExpire, and days since the previous Use. It returns "Error"
        /// when today precedes the last use or the install date, and the remaining days as text
        /// while the trial holds. Otherwise it returns "Expired", and "Error" on any exception.
        /// </summary>
        public string dayDifPutPresent()
        {
            RegistryKey regKey;
            try
            {
                string currentDate = DateTime.Now.ToString(GlobalVariables.TRIALDATEFORMAT);
                // Formatting with TRIALDATEFORMAT and parsing back drops whatever the format
                // omits, so every date compared here has the same precision as the stored strings.
                DateTime presentDate = Convert.ToDateTime(Convert.ToDateTime(currentDate).ToString(GlobalVariables.TRIALDATEFORMAT));

                if (globalPath == null || globalPath == string.Empty)
                {
                    globalPath = GlobalVariables.APPREGPATH;
                }

                regKey = Microsoft.Win32.Registry.CurrentUser;
                regKey = regKey.CreateSubKey(globalPath);

                DateTime installDate = Convert.ToDateTime(Convert.ToDateTime((string)regKey.GetValue("Install")).ToString(GlobalVariables.TRIALDATEFORMAT));
                TimeSpan totalDeff = presentDate.Subtract(installDate);
                // Casting TotalDays to int truncates toward zero: 2.9 days counts as 2 and -0.5
                // days as 0. Only a gap of a full day or more turns negative.
                int totalDays = (int)totalDeff.TotalDays;

                DateTime trialExpireDate = Convert.ToDateTime(Convert.ToDateTime((string)regKey.GetValue(("TrialExpire"))).ToString(GlobalVariables.TRIALDATEFORMAT));
                TimeSpan remainDate = trialExpireDate.Subtract(presentDate);
                int remainDays = (int)remainDate.TotalDays;
                Logger.Log(LogLevel.Debug, "Total days" + totalDays + "Remaining days"+ remainDays,GetType().Name);
                DateTime useDate = Convert.ToDateTime(Convert.ToDateTime((string)regKey.GetValue("Use")).ToString(GlobalVariables.TRIALDATEFORMAT));
                TimeSpan langDiff = presentDate.Subtract(useDate);

                int lastUseDays = (int)langDiff.TotalDays;
                // Use is refreshed before the checks, so the next call measures from this call
                // even if this one returns "Error" or "Expired".
                regKey.SetValue("Use", currentDate);

                // A negative lastUseDays means the clock now reads at least a full day earlier
                // than the last recorded use.
                if (lastUseDays >= 0)
                {
                    if (totalDays < 0)
                    {
                        return "Error";
                    }
                    else if ((totalDays >= 0 && remainDays >= 0 && getRemainingHours() > 0))
                    {
                        // An expiry 30 hours away gives remainDays 1 and 30 remaining hours, so
                        // this returns "1". An expiry 10 hours away gives remainDays 0 but
                        // positive hours, so it returns "0" rather than "Expired".
                        return Convert.ToString(remainDays);
                    }
                    else
                    {
                        return "Expired";
                    }
                }
                else
                {
                    return "Error";
                }
            }
            catch (Exception lbl) { Logger.LogException("TRIAL MANAGER-DAY DIFF", lbl); return "Error"; }
        }

        /// <summary>
        /// Sets the Black flag under globalPath. Once set, every later CheckForExpiry without the
        /// password fails until the value is removed.
        /// </summary>
        private void blackList()
        {
            try
            {
                RegistryKey regKey;

                regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(globalPath);
                regKey.SetValue("Black", "True");

            }
            catch (Exception e)
            {
                Logger.LogException("TRIAL MANAGER-BLACK LIST", e);
            }

        }

        /// <summary>
        /// Only the presence of Black counts, whatever its content.
        /// </summary>
        private bool blackListCheck()
        {
            RegistryKey regKey;
            regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(globalPath);
            string rIn = (string)regKey.GetValue("Black");
            if (regKey.GetValue("Black") == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Decides whether the app may run and sets TRIALMESSAGE to match. The second argument
        /// becomes globalPath before any helper reads it. The checks run in order: password match,
        /// blacklist flag, first-run seeding, then the dated check.
        /// </summary>
        public bool CheckForExpiry(string appPassword, string pass)
        {
            globalPath = pass;

            if (checkPassword(appPassword))
            {
                return true;
            }
            else
            {
                if (blackListCheck() == false)
                {
                    if (checkfirstDate() == "First")
                    {
                        // A first run seeds the dates and allows the run without a dated check.
                        firstTime();
                        GlobalVariables.TRIALMESSAGE = "14 days are remainig for trial."; return true;
                    }
                    else
                    {
                        string chekvalue = dayDifPutPresent();
                        if (chekvalue == "Error")
                        {
                            // A date "Error" is made lasting by the Black flag, so later calls
                            // fail at blackListCheck even after the clock is corrected.
                            blackList();
                            GlobalVariables.TRIALMESSAGE = "Unauthorized Date Interrupt Occurred! Without activation it can't run!";
                            return false;
                        }
                        else if (chekvalue == "Expired")
                        {
                            GlobalVariables.TRIALMESSAGE = "Trial is expired now! Without activation it can't run!";
                            return false;
                        }
                        else
                        {
                            GlobalVariables.TRIALMESSAGE = "MLC Client is running under trial period.";
                            return true;
                        }
                    }
                }
                else
                {
                    GlobalVariables.TRIALMESSAGE = "Unauthorized Date Interrupt Occurred! Without activation it can't run!";
                    return false;
                }
            }
        }

        /// <summary>
        /// Resets the expiry to now plus Hours through setTrialExpireDate, which writes under
        /// globalPath or APPREGPATH when that is empty. It then stamps Use under APPREGPATH, so the
        /// next dayDifPutPresent sees no backward clock jump from an older use date. Exceptions are
        /// logged.
        /// </summary>
        public bool UpdateTrial(int Hours)
        {
            bool ret = false;
            try
            {
                setTrialExpireDate(Hours);
                DateTime todaydate = Convert.ToDateTime(Convert.ToDateTime(DateTime.Now.ToString(GlobalVariables.TRIALDATEFORMAT)).ToString(GlobalVariables.TRIALDATEFORMAT));
                RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(GlobalVariables.APPREGPATH);
                rKey.SetValue("Use", todaydate.ToString(GlobalVariables.TRIALDATEFORMAT));
            }
            catch (Exception e) { ret = false; Logger.LogException("UPDATE TRIAL", e); }
            return ret;
        }

        /// <summary>
        /// Hours from today to TrialExpire under APPREGPATH, rounded to the nearest whole hour, so
        /// 36.4 hours becomes 36. A past expiry gives a negative count and any failure gives -1;
        /// dayDifPutPresent treats both as expired.
        /// </summary>
        public int getRemainingHours()
        {
            int retHours = -1;
            try
            {
                DateTime d = DateTime.Now;
                DateTime today = Convert.ToDateTime(Convert.ToDateTime(d.ToString(GlobalVariables.TRIALDATEFORMAT)).ToString(GlobalVariables.TRIALDATEFORMAT));
                RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(GlobalVariables.APPREGPATH);
                DateTime ExpireDate = Convert.ToDateTime(Convert.ToDateTime((string)rKey.GetValue("TrialExpire")).ToString(GlobalVariables.TRIALDATEFORMAT));
                TimeSpan diff = ExpireDate.Subtract(today);
                retHours = (int)Math.Round(diff.TotalHours);
                Logger.Log(LogLevel.Debug, "retHours" + retHours);

            }
            catch (Exception e) { retHours = -1; Logger.LogException("GET HOURS", e); }
            return retHours;
        }
        /// <summary>
        /// Hours elapsed since Install, rounded, so an install 2.5 days ago gives 60. There is no
        /// try block, so a registry or parse failure reaches the caller.
        /// </summary>
        public string usedHoursTrial()
        {
            string currentDate = DateTime.Now.ToString(GlobalVariables.TRIALDATEFORMAT);
            DateTime presentDate = Convert.ToDateTime(Convert.ToDateTime(currentDate).ToString(GlobalVariables.TRIALDATEFORMAT));

            if (globalPath == null || globalPath == string.Empty)
            {
                globalPath = GlobalVariables.APPREGPATH;
            }

            RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser;
            regKey = regKey.CreateSubKey(globalPath);

            DateTime installDate = Convert.ToDateTime(Convert.ToDateTime((string)regKey.GetValue("Install")).ToString(GlobalVariables.TRIALDATEFORMAT));
            TimeSpan totaldiff = presentDate.Subtract(installDate);

            return Convert.ToString((int)Math.Round(totaldiff.TotalHours));

        }

        /// <summary>
        /// Stores now plus remainHours as the expiry. A negative value writes a past date, which
        /// makes the trial read as expired. How much precision is kept depends on TRIALDATEFORMAT.
        /// </summary>
        public void setTrialExpireDate(int remainHours)
        {
            RegistryKey regKey;
            regKey = Microsoft.Win32.Registry.CurrentUser;
            if (globalPath == null || globalPath == string.Empty)
            {
                globalPath = GlobalVariables.APPREGPATH;
            }
            regKey = regKey.CreateSubKey(globalPath);
            DateTime d = DateTime.Now;
            DateTime changedDate = d.AddHours(remainHours);

            string date = changedDate.ToString(GlobalVariables.TRIALDATEFORMAT);
            regKey.SetValue(GlobalVariables.TRIALEXPIRE, date);
        }

       
        #region "silent install"

        /// <summary>
        /// Uses a site key preloaded under SILENTREGNAME to activate without user input. When the
        /// key is present and non-empty, registry credentials, server and provisioning URL are
        /// copied into App.ActiveAccount and saved, an activation request is sent with that key,
        /// and true is returned. A missing or empty key returns false without touching the account.
        /// </summary>
        public bool CheckForAutoSiteKey()
        {
            RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser;
            rKey = rKey.CreateSubKey(GlobalVariables.SILENTREGNAME);
            if (rKey.GetValue("SiteKey") != null)
            {
                // ToString turns any stored value into text, so a non-string registry value still
                // passes the length check.
                string sitekey = rKey.GetValue("SiteKey").ToString();
                if (sitekey != null && sitekey.Length > 0)
                {
                    Logger.Log(LogLevel.Warning, "site key not null", GetType().Name);
                    string username = (string)rKey.GetValue("UserName");
                    string password = (string)rKey.GetValue("Password");
                    string registryServer = (string)rKey.GetValue("Server");
                    string provisioningURL = (string)rKey.GetValue("ProvisioningURL");
                     if (username != null && username.Length > 0 && password != null && password.Length > 0)
                    {
                        Logger.Log(LogLevel.Warning, "user name password not null", GetType().Name);

                        // Credentials are copied only when the account already holds a non-null
                        // username and password; Server and ProvisioningURL are copied only when
                        // non-empty.
                        if (App.ActiveAccount.Username!=null && App.ActiveAccount.Password!=null)
                        {
                            Logger.Log(LogLevel.Warning, "account not null", GetType().Name);
                            App.ActiveAccount.Username = username;
                            App.ActiveAccount.Password = password;
                            if (registryServer != null && registryServer.Length > 0)
                            {
                                App.ActiveAccount.Server = registryServer;
                            }
                            if (provisioningURL != null && provisioningURL.Length > 0)
                            {
                                App.ActiveAccount.ManagementPortal = provisioningURL;
                            }
                            AccountViewModel.UpdateAccount(App.ActiveAccount);                        

                        }
                    }
                    // The provisioning URL is applied again outside the credential check, so it
                    // reaches the account even when credentials were skipped; the UpdateAccount
                    // below persists either outcome.
                    if (provisioningURL != null && provisioningURL.Length > 0)
                    {
                        Logger.Log(LogLevel.Warning, "Provisioning URL not NULL " + provisioningURL, GetType().Name);
                        App.ActiveAccount.ManagementPortal = provisioningURL;
                    }
                    Logger.Log(LogLevel.Warning, "Update Account Provisioning URL not NULL ", GetType().Name);
                    AccountViewModel.UpdateAccount(App.ActiveAccount);

                    LicenseManager license_manager = new LicenseManager(false);
                    Logger.Log(LogLevel.Info, "Activation request sent", GetType().Name);
                    // The flag is raised before the request, so it is already true while
                    // SendActivationRequest runs.
                    GlobalVariables.userManuallySendRequest = true;
                    license_manager.SendActivationRequest(sitekey);
                    return true;
                }
                else
                {
                    Logger.Log(LogLevel.Warning, "Site Key null or empty", GetType().Name);
                    return false;
                }

            }
            else return false;
        }
        #endregion

    }
}
