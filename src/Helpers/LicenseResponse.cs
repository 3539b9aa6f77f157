/*
 * Plain data holder for a license reply, with public get/set properties and no logic; counts are
 * ints, expiry dates are strings, and url is typed object so it accepts a value of any shape.
 */
namespace ZENROVIK.Helpers
{
    public class LicenseResponse
    {
        public int response_code { get; set; }
        public string request { get; set; }
        public string device_id { get; set; }
        public string message { get; set; }
        public int allowed_hours { get; set; }
        public string feature_set { get; set; }
        public string MLCAddons { get; set; }
        public string addons { get; set; }
        public string product { get; set; }
        public string expiry_date { get; set; }
        public string addon_expiry_date { get; set; }
        public string reason { get; set; }
        public object url { get; set; }
    }
}
