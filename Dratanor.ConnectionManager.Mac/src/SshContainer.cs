/*
 * Hosts a single SSH terminal view and routes its input between the view and the session code.
 * ShowNewSSHTerminalView builds the view on the main thread, styled from the secret's font and
 * colours and from app settings. Connect stores callbacks for keystrokes and resizes coming from
 * the view, and Disconnect removes them so that later events are dropped. The other methods pass
 * received data, commands, clipboard actions, prompts and screenshots straight to the terminal
 * view.
 */
using AppKit;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.Constants;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Foundation;
using MvvmCross;
using System;

namespace Dratanor.ConnectionManager.Mac
{
    internal class SshContainer : NSView
    {
        /// <summary>
        /// Null until Connect runs and again after Disconnect; the ?.Invoke calls below rely on
        /// that.
        /// </summary>
        private Action<NSString> onSendAction;
        private Action<int, int> onResizeAction;

        private SSHTerminalNSView terminalView;

        public void ShowNewSSHTerminalView(SshSecret sshSecret)
        {
            InvokeOnMainThread(() =>
            {
                var assistant = new TerminalAssistant(sshSecret.Font, sshSecret.FontSize, sshSecret.TerminalColors);

                // The view starts at the container's bounds, and the autoresizing mask below keeps
                // it filling the container when the container resizes.
                terminalView = new SSHTerminalNSView(frameRect: Bounds);
                var font = assistant.GetFont();
                var foregroundColor = assistant.ForegroundColor;
                var backgroundColor = assistant.BackgroundColor;
                terminalView.SetStyleWithFont(font, foregroundColor, backgroundColor);
                terminalView.AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
                terminalView.Scrollback = AppSettings.SSHTerminalScrollback;
                var appSettings = Mvx.IoCProvider.Resolve<IAppSettings>();
                // Option is treated as Meta when the resolved settings object is null.
                terminalView.OptionAsMetaKey = appSettings?.AltOrOptionAsMetaKey ?? true; 
                terminalView.OnSend += OnSend;
                terminalView.OnResize += OnResize;

                AddSubview(terminalView);

                // Gives the new terminal keyboard focus straight away; if the container is not in
                // a window yet, nothing happens.
                Window?.MakeFirstResponder(terminalView);
            });
        }

        public void Connect(Action<NSString> onSend, Action<int, int> onResize)
        {
            onSendAction = onSend;
            onResizeAction = onResize;
        }

        public void Disconnect()
        {
            onResizeAction = null;
            onSendAction = null;
        }

        public SshContainer()
        {

        }

        public override bool BecomeFirstResponder()
        {
            // Hands focus to the terminal view, so focusing the container makes typing go to the
            // terminal.
            return Window.MakeFirstResponder(terminalView);
        }

        private void OnResize(nint columns, nint rows)
        {
            // The view reports sizes as nint; they are narrowed to int for the resize callback.
            onResizeAction?.Invoke(columns.ToInt32(), rows.ToInt32());
        }

        private void OnSend(NSString obj)
        {
            onSendAction?.Invoke(obj);
        }

        public void DataReceived (string data)
        {
            // This and the other members that use terminalView directly require
            // ShowNewSSHTerminalView to have run first, while the prompt methods use ?. and do
            // nothing before then.
            terminalView.DataReceived (data);
        }

        public void SendCommand(string text)
        {
            terminalView.SendCommand(text);
        }

        public void SendCtrlShortcut(byte character)
        {
            terminalView.SendCtrlShortcut(character);
        }
       
        public void ShowPromptView(SshSecret sshSecret)
        {
            terminalView?.ShowAuthorizationPrompt();
        }

        public void HidePromptView()
        {
            terminalView?.HideAuthorizationPrompt();
        }

        public void SetAuthorizsationPrompt(AuthorizationPrompt prompt)
        {
            terminalView?.SetAuthorizationPrompt(prompt);
        }

        public void CopyAction() => terminalView.CopyAction();

        public void PasteAction() => terminalView.PasteAction();

        public void SelectAllAction() => terminalView.SelectAllAction();

        public NSImage ScreenShot() => terminalView.Snapshot;
    }
}
