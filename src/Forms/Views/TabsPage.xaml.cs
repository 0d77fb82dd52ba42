/*
 * Main tabbed page with Forms, Reports and Settings tabs, in that order. The tabbed page's own
 * title follows the selected tab's title. It is set once after the tabs are added and again on
 * every tab change, and becomes empty when no tab is selected.
 */
using App.Module.CustomerRate.Settings.Views;
using App.Module.CustomerRate.Views.Forms;
using System.Linq;
using TalvoNex.Core.Models.Form.Question;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using App.Forms.Audit.Views;
using static Xamarin.Forms.TabbedPage;

namespace App.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class TabsPage : TabbedPage
    {
        public TabsPage()
        {
            InitializeComponent();

            // Forms
            Children.Add(new FormListPage { Title = "Forms" });

            // Reports
            Children.Add(new ReportPage { Title = "Reports" });

            // Settings
            Children.Add(new SettingsPage { Title = "Settings" });

            BarTextColor = Color.White;
            // The handler is attached after the children are added, so the line below sets the
            // starting title.
            CurrentPageChanged += OnCurrentPageChanged;
            Title = this.CurrentPage != null ? this.CurrentPage.Title : "";
        }
        
        void OnCurrentPageChanged(object sender, System.EventArgs e)
        {
            Title = this.CurrentPage != null ? this.CurrentPage.Title : "";
        }
    }
}
