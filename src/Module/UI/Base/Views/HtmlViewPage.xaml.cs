/*
 * Shows HTML in a web view, either from an embedded resource or from a URL. Construction records
 * the page view in analytics and sets the title. Closing pops the page from the navigation stack.
 */
using System;
using System.IO;
using App.Forms.Tools;
using Xamarin.Forms;

namespace App.Module.UI.Base.Views
{
    public partial class HtmlViewPage : ContentPage
    {
        void OnCloseClicked(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        
        public HtmlViewPage(string title)
        {
            InitializeComponent();
            
            // Records a view-selection analytics event named after this page's type, HtmlViewPage.
            Module.Base.Services.AppAnalytics.SelectView(this);
            
            Title = title;
        }

        public void LoadFromEmbedded(string resourceName)
        {
            HtmlWebViewSource webViewSource = new HtmlWebViewSource();
            // Reads the whole resource into memory and shows it as an inline HTML string.
            using (var reader = new StreamReader(ResourceUtils.GetResource(resourceName)))
            {
                webViewSource.Html = reader.ReadToEnd();
            }
            webView.Source = webViewSource;
        }
        
        public void LoadUrl(string url)
        {
            // The string converts implicitly to a URL source.
            webView.Source = url;
        }
    }
}
