/*
 * Hosts a web page for a view model whose Title and Url are read once in OnCreate. Subclasses
 * supply only the view model type; the layout, toolbar, WebView settings and close handling all
 * come from here. Every link the page follows goes through BaseWebViewClient, which keeps ordinary
 * links inside the same WebView and hands mailto: and tel: links to INMUrlHelperService. The
 * toolbar's close icon runs the view model's CloseCommand.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using MvvmCross.Binding.Droid;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;
using Mvx = MvvmCross.Platform.Mvx;
using MvvmCross.Core;
using MvvmCross.Binding.BindingContext;
using System;
using EvroDex.Core;
using Android.Webkit;
using QuasaDex.Misc.Core.Url;
using MvvmCross.Plugins.Color.Droid;

namespace EvroDex.UI.Droid
{
    public abstract class AbstractWebViewView<TViewModel> : EvroDexActivity<TViewModel> where TViewModel : AbstractWebViewModel
    {
        private Android.Support.V7.Widget.Toolbar _toolbar;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = ViewModel.Title;

            SetContentView(Resource.Layout.AbstractWebViewView);
            SetSupportActionbar();

            var webView = FindViewById<WebView>(Resource.Id.webview);

            webView.SetWebViewClient(new BaseWebViewClient());
            webView.Settings.JavaScriptEnabled = true;
            // Scripts run, but they cannot open new windows on their own.
            webView.Settings.JavaScriptCanOpenWindowsAutomatically = false;
            webView.Settings.SetSupportZoom(true);
            webView.Settings.BuiltInZoomControls = false;

            webView.LoadUrl(ViewModel.Url);
        }

        private void SetSupportActionbar()
        {
            _toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(_toolbar);
            // The Close drawable replaces the up arrow; a tap on it reaches OnOptionsItemSelected
            // as Android.Resource.Id.Home.
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.Close);
            SupportActionBar.SetHomeButtonEnabled(false);
            SupportActionBar.SetDisplayShowHomeEnabled(false);
            SupportActionBar.SetDisplayShowTitleEnabled(true);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var itemId = item.ItemId;

            // Only the Home item is handled here; any other item goes to the base activity.
            if (itemId == Android.Resource.Id.Home)
            {
                ViewModel.CloseCommand.Execute();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }

    public class BaseWebViewClient : WebViewClient
    {
        /// <summary>
        /// This string overload and the request-based one below both route to the same decision.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return TryOverrideUrlLoading(view, url);
        }

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            return TryOverrideUrlLoading(view, request.Url.ToString());
        }

        private bool TryOverrideUrlLoading(WebView view, string url)
        {
            // The prefix test ignores case, so "TEL:123" is treated like "tel:123".
            if (url.StartsWith("mailto:", StringComparison.CurrentCultureIgnoreCase) || url.StartsWith("tel:", StringComparison.CurrentCultureIgnoreCase))
            {
                if (Mvx.Resolve<INMUrlHelperService>().CanOpenUrl(url))
                {
                    Mvx.Resolve<INMUrlHelperService>().OpenUrl(url);
                }
                // True is returned even when the service cannot open the link, so the WebView
                // never loads it itself and the tap does nothing.
                return true;
            }
            // Every other URL is loaded into this same WebView, and true tells the WebView that
            // the host has handled the navigation.
            view.LoadUrl(url);
            return true;
        }
    }
}
