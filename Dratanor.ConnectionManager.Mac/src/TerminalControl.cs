/*
 * Drives one SSH terminal session from credentials through to a bound terminal view and then
 * teardown. CreateSession fills in a missing user name or password through a dialog. StartSession
 * then logs in on a worker thread and answers server authentication prompts through the
 * container's prompt view. Start binds the connection to the terminal wrapper on the main thread.
 * CloseSession can run at any point, and a shared close flag lets a login that finishes afterwards
 * dispose its own connection. Failures and disconnects reach the wrapper through StatusChanged,
 * carrying either error text or null.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AppKit;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.Core.Proxy;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.Mac.Native;
using Dratanor.ConnectionManager.SecureStrings;
using ObjCRuntime;
using Rebex;
using Rebex.Net;
using MvvmCross;
using MvvmCross.Logging;
using Foundation;
using Microsoft.Extensions.Logging;
using Dratanor.ConnectionManager.Common.Models;

namespace Dratanor.ConnectionManager.Mac;

internal class TerminalControl : NSObject
{
	private readonly string id = Guid.NewGuid().ToString();

	public ISshLoginManager sshLoginManager;
	private readonly ISessionManager sessionManager;
	private readonly IAppSettings appSettings;
	public string userName;
	public SecStr password;

	private List<Rebex.Net.SshTunnel> sshTunnels;
	public SshContainer sshContainer;
	public bool needPasswordForLogin;
	public RebexWrapper rebexWrapper;

	public string identifier;
	public string sessionId;
	private SshSecret sshSecret;

	private readonly ILogger<TerminalControl> log;

	/// <summary>
	/// Stays 0 until the first CloseSession call sets it to 1; StartSession reads it after login to
	/// detect a close that happened in the meantime.
	/// </summary>
	private int closeFlag;

	private bool fingerprintAccepted = true;

	public event EventHandler<bool> WaitStateChanged;
	public event EventHandler<bool> CanShowFullScreenIconChanged;

	private Rebex.Net.Ssh ssh;

	private TaskCompletionSource<string> sshAuthorizationPromptCompletionSource;

	public TerminalControl() : base()
	{
		this.log = MvxLogHost.GetLog<TerminalControl>();
		sessionManager = Mvx.IoCProvider.GetSingleton<ISessionManager>();
		sshLoginManager = Mvx.IoCProvider.Create<ISshLoginManager>();
		appSettings = Mvx.IoCProvider.Resolve<IAppSettings>();

		rebexWrapper = new RebexWrapper();
	}

	public void CreateSession(SshSecret value)
	{
		// Only one session per control: an existing connection, or a wrapper that is gone, turns
		// this call into a no-op.
		if (ssh != null || rebexWrapper == null)
			return;

		sshSecret = value;

		userName = sshSecret.UserName;
		password = sshSecret.Password;

		rebexWrapper.Encoding = Utils.EncodingInfo[sshSecret.CharacterSet];

		// A password is needed only when there is neither a key file path nor non-empty key bytes.
		needPasswordForLogin = String.IsNullOrWhiteSpace(sshSecret.PrivateKeyFile)
			&& (sshSecret.PrivateKeyBuffer == null || sshSecret.PrivateKeyBuffer.Count() == 0);

		// A missing user name, or a blank password when one is needed, goes through the dialog
		// first; StartSession then runs from there on success.
		if (String.IsNullOrWhiteSpace(userName) || (needPasswordForLogin && password.IsNullOrWhiteSpace()))
		{
			ConfigureSshTerminal();
			return;
		}

		_ = Task.Run(StartSession);
	}

	private async Task ConfigureSshTerminal()
	{
		var request = new ConfirmUsernamePasswordRequest()
		{
			Tag = sessionId,
			UserName = this.userName,
			NeedPasswordForLogin = this.needPasswordForLogin
		};

		var response = await sessionManager.SessionToUserInterraction<ConfirmUsernamePasswordDialogViewModel, ConfirmUsernamePasswordRequest, ConfirmUsernamePasswordResponse>(sessionId, request);
		// On cancel no session starts, and StatusChanged(null) reports the end without a message.
		if (response.Result)
		{
			userName = sshSecret.UserName = response.UserName;
			password = sshSecret.Password = new SecStr(response.Password);
			_ = Task.Run(StartSession);
		}
		else
		{
			this.StatusChanged(null);
		}
	}

	private void SetCanShowFullScreenIcon(bool canShowFullScreen)
	{
		CanShowFullScreenIconChanged?.Invoke(this, canShowFullScreen);
	}

	public async Task StartSession()
	{
		var timeout = appSettings.SSHConnectionTimeout;
		log.LogDebug("ssh client StartSession, SSHConnectionTimeout: " + timeout);
		bool needRestoreAppState = true;
		// Invoked without a null check, so a WaitStateChanged handler must be attached before the
		// session starts.
		WaitStateChanged(this, true); // Window in wait state

		try
		{
			SetCanShowFullScreenIcon(false);

			sshContainer.ShowNewSSHTerminalView(sshSecret);
			sshContainer.ShowPromptView(sshSecret);

			var sshClient = new Ssh();
			// The setting is multiplied by 1000, so 30 becomes 30000, because the client's timeout
			// is in milliseconds.
			sshClient.Timeout = timeout * 1000;

			ssh = await this.sshLoginManager.SshLogin(
					sshSecret,
					this.AuthenticationRequestHandler,
					new RebexSshProxy(sshClient)
			);

			// The session may have been closed while the login was still running.
			if (Volatile.Read(ref closeFlag) == 1)
			{
				// CloseSession may have run while ssh was still null and found nothing to dispose,
				// so this swap takes the connection for disposal here instead.
				var lateSsh = Interlocked.Exchange(ref ssh, null);
				if (lateSsh != null)
				{
					if (lateSsh.IsConnected)
						lateSsh.Disconnect();
					lateSsh.Dispose();
				}
				return;
			}

			sshContainer.HidePromptView();
			SetCanShowFullScreenIcon(true);
			// The assignment inside the call both clears needRestoreAppState and passes false, so
			// the catch block will not end the wait state a second time.
			WaitStateChanged(this, needRestoreAppState = false); // Window is not in wait state

			BeginInvokeOnMainThread(Start);
		}
		catch (Exception e)
		{
			sshContainer.HidePromptView();

			// A null wrapper ends the method before any state restore or status report.
			if (rebexWrapper == null)
				return;

			log.LogDebug(e, "ssh client disconnected. reason: ");

			if (needRestoreAppState) // prompt started and not closed on success
				WaitStateChanged(this, false); // Window not in wait state at this moment

			var isTimeout = e is TimeoutException;
			// Timeouts are reported with a null message, as is any failure while
			// fingerprintAccepted is false.
			var showErrorForMainApp = fingerprintAccepted && !isTimeout;
			StatusChanged(showErrorForMainApp ? e.Message : null);
		}
	}

	private void AuthenticationRequestHandler(object sender, SshAuthenticationRequestEventArgs e)
	{
		// Blocks the calling login thread until every item has a response; a prompt cancelled by
		// CloseSession surfaces here as an exception from GetResult.
		Task.Run(() => HandleAuthAsync(e)).GetAwaiter().GetResult(); // because async gonna be executed in another thread
	}

	private async Task HandleAuthAsync(SshAuthenticationRequestEventArgs e)
	{
		WaitStateChanged.Invoke(this, false); // Window not in wait state for SSH dialog

		// Items are prompted one after another, and each prompt waits for the previous answer.
		foreach (SshAuthenticationRequestItem item in e.Items)
		{
			item.Response = await ShowPromptAsync(item.Prompt, item.IsSecret);
		}

		WaitStateChanged.Invoke(this, true); // Window is in wait state for SSH dialog again
	}

	private Task<string> ShowPromptAsync(string prompt, Boolean isSecret)
	{
		// A fresh source for each prompt replaces the field, so CloseSession cancels only the
		// latest one.
		sshAuthorizationPromptCompletionSource = new TaskCompletionSource<string>();

		Action<NSString> completionHandler = (NSString input) => sshAuthorizationPromptCompletionSource.TrySetResult(input);

		var authorizationPrompt = new AuthorizationPrompt(prompt, completionHandler, isSecret);
		sshContainer.SetAuthorizsationPrompt(authorizationPrompt);

		return sshAuthorizationPromptCompletionSource.Task;
	}

	public void Start()
	{
		try
		{
			if (rebexWrapper == null)
				return;

			rebexWrapper.Disconnected += TerminalDisconnected;
			// The wrapper receives the container's current bounds and a new TerminalAssistant
			// built from the secret's font, size and colour preset.
			rebexWrapper.Bind(
				 ssh,
				 this,
				 sshContainer.Bounds,
				 new TerminalAssistant(sshSecret.Font, sshSecret.FontSize, sshSecret.TerminalColors)
			 );
			// Keystrokes and resizes from the container flow back to the wrapper through OnSend
			// and OnResizeAction.
			sshContainer.Connect(OnSend, OnResizeAction);
		}
		catch (Exception e)
		{
			log.LogError(e, "Failed to create Terminal {ExMessage}", e.Message);
			StatusChanged(e.Message);
		}
	}

	private void OnResizeAction(int columns, int rows) => rebexWrapper?.Resize(columns, rows);

	private void OnSend(NSString text) => rebexWrapper?.Put(text, null, 0);

	private Rebex.Net.SshTunnel CreateSshTunel(Dratanor.ConnectionManager.Common.Models.SshTunnel tunnel) =>
		ssh.StartOutgoingTunnel("localhost", int.Parse(tunnel.LocalPort), tunnel.DestinationServer, int.Parse(tunnel.DestinationPort));

	public void CloseSession()
	{
		// Only the first call gets past this check; later calls return at once.
		if (1 == Interlocked.CompareExchange(ref closeFlag, 1, 0))
			return;

		try
		{
			// Cancelling the pending prompt first releases a login thread that is blocked in
			// AuthenticationRequestHandler.
			sshAuthorizationPromptCompletionSource?.TrySetCanceled();

			this.sshContainer.Disconnect();
			this.sshTunnels?.ForEach(tunnel => tunnel.Close());
			this.rebexWrapper?.Unbind();

			// Disconnect runs only on a live connection, while disposal runs either way.
			if (ssh != null)
			{
				if (ssh.IsConnected)
					ssh.Disconnect();
				ssh.Dispose();
				ssh = null;
			}
		}
		catch (Exception e)
		{
			log.LogError(e, "Close Session Error");
		}
	}

	/// <summary>
	/// Remote disconnects are reported without a message.
	/// </summary>
	private void TerminalDisconnected(object sender, EventArgs e) => StatusChanged(null);

	public void DataReceived(string rawData)
	{
		this.sshContainer.DataReceived(rawData);
	}

	private void StatusChanged(String message)
	{
		// Marshals the call to the main thread; if the wrapper has been released by then, nothing
		// is reported.
		BeginInvokeOnMainThread(() => rebexWrapper?.StatusChanged(message));
	}
}
