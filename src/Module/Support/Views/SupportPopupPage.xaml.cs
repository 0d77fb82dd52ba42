/*
 * Popup page that binds the SupportVM it is given, hands that view model this page's Navigation,
 * and closes by popping itself off the popup stack.
 */
using System;
using App.Module.Base.Services;
using App.Module.Support.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;

namespace App.Module.Support.Views
{
    public partial class SupportPopupPage : PopupPage
    {
        public SupportPopupPage(SupportVM vm)
        {
            InitializeComponent();
            AppAnalytics.SelectView(this);

            // The view model gets this page's Navigation so that it can pop or push from within
            // the popup.
            vm.Navigation = Navigation;
            BindingContext = vm;
        }

        async void OnClose(object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync();
        }
    }
}
