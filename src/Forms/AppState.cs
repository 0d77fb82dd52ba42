/*
 * Loads the app's configuration once from the embedded settings.xml and holds it, with the
 * signed-in user, in a single shared instance. The first read of Instance runs the constructor,
 * which parses the resource and copies each named parameter into a read-only property. Other code
 * reads these values, such as APIUrl for requests and AppKey for analytics. Initialize stores the
 * current user and activation flag after sign-in, and Reset clears the user.
 */
using System.Linq;
using System.Xml.Linq;
using App.Forms.Tools;
using App.Model.Account;

namespace App.Forms
{
    public class AppState
    {
        /// <summary>
        /// Created on first access to Instance and reused afterwards, so settings.xml is parsed at
        /// most once per process.
        /// </summary>
        private static AppState _instance;

        public static AppState Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AppState();
                }

                return _instance;
            }
        }

        public string AppName { get; private set; }
        public string AppKey { get; private set; }
        public string AppType { get; private set; }
        public string InAppPurchaseId { get; private set; }
        public string LoginPageLogo { get; private set; }
        public string BundleId { get; private set; }
        public string AppleAppId { get; private set; }
        public string DroidAppId { get; private set; }
        public string Website { get; private set; }
        public string AppUrl { get; private set; }
        public string APIUrl { get; private set; }
        public string SupportUrl { get; private set; }
        /// <summary>
        /// Defaults to true and is the only configuration property writable from outside.
        /// </summary>
        public bool ReleaseMode { get; set; } = true;

        public AppState()
        {
            // Read from settings.xml
            XDocument doc;
            // The stream is disposed once the document is fully loaded, so later lookups work only
            // on the in-memory XDocument.
            using (var stream = ResourceUtils.GetResource("settings.xml"))
            {
                doc = XDocument.Load(stream);
            }
            AppName = GetParamValue(doc, "app_name");
            AppKey = GetParamValue(doc, "app_key");
            AppType = GetParamValue(doc, "app_type");
            InAppPurchaseId = GetParamValue(doc, "inapp_purchase_id");
            LoginPageLogo = GetParamValue(doc, "login_image");
            BundleId = GetParamValue(doc, "bundle_id");
            AppleAppId = GetParamValue(doc, "apple_app_id");
            DroidAppId = GetParamValue(doc, "droid_app_id");
            Website = GetParamValue(doc, "website");
            AppUrl = GetParamValue(doc, "app_url");
            APIUrl = GetParamValue(doc, "api_url");
            SupportUrl = GetParamValue(doc, "support_url");
        }

        private string GetParamValue(XDocument document, string paramName)
        {
            string result = null;
            // Picks the first element in document order, at any depth, whose name attribute equals
            // paramName. Every element that has attributes must carry a name attribute, because
            // its Value is read before the comparison. Value is the element's full text content,
            // so a nested element's text is joined in.
            var element = document.Descendants().Where(p => p.HasAttributes && p.Attribute("name").Value == paramName).FirstOrDefault();
            if (element != null)
            {
                result = element.Value;
            }

            // Null when no element matches, so a missing parameter leaves its property null.
            return result;
        }
        
        public void Initialize(User user, bool activated)
        {
            CurrentUser = user;
            Activated = activated;
        }

        /// <summary>
        /// Clears only the user; Activated keeps its last value until Initialize is called again.
        /// </summary>
        internal void Reset()
        {
            CurrentUser = null;
        }

        public User CurrentUser { get; private set; }
        public bool Activated { get; private set; }
    }
}
