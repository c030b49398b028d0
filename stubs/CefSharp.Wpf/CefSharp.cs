// Stand-in for CefSharp, the Chromium browser control, which the package registry here does not
// serve. A browser engine is not rebuilt: the control keeps the address it is given, runs no
// script and renders nothing, so that the player's own code runs around it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace CefSharp
{
    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// There is no browser process to start.
        /// </summary>
        public static void Initialize(CefSettings settings)
        {
            IsInitialized = true;
        }

        public static void Shutdown()
        {
        }
    }

    public class CefSettings
    {
        public string LocalesDirPath { get; set; }

        public Dictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();
    }

    public interface IWebBrowser
    {
        void ExecuteScriptAsync(string script);

        Task<JavascriptResponse> EvaluateScriptAsync(string script);
    }

    public class JavascriptResponse
    {
        /// <summary>
        /// The script's value; null when nothing ran it.
        /// </summary>
        public object Result { get; set; }
    }

    public interface IBrowser
    {
    }

    public interface IFrame
    {
    }

    public interface IContextMenuParams
    {
    }

    public interface IRunContextMenuCallback
    {
    }

    public interface IMenuModel
    {
        void Clear();
    }

    public enum CefMenuCommand
    {
    }

    [Flags]
    public enum CefEventFlags
    {
    }

    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);

        bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);

        void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame);

        bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback);
    }
}

namespace CefSharp.Wpf
{
    /// <summary>
    /// An element that holds a page's address. With no engine behind it, it draws nothing and
    /// shows no context menu.
    /// </summary>
    public class ChromiumWebBrowser : FrameworkElement, IWebBrowser, IDisposable
    {
        public string Address { get; set; }

        public IContextMenuHandler MenuHandler { get; set; }

        public IWebBrowser WebBrowser
        {
            get { return this; }
        }

        public void Load(string url)
        {
            Address = url;
        }

        public void ExecuteScriptAsync(string script)
        {
        }

        public Task<JavascriptResponse> EvaluateScriptAsync(string script)
        {
            return Task.FromResult(new JavascriptResponse());
        }

        public void Dispose()
        {
        }
    }
}
