using Foundation;
using ObjCRuntime;
using System;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
    // @interface PasswordDialogAdapterWrapper : NSObject <PasswordDialogAdapter>
    [BaseType(typeof(NSObject))]
    [Protocol(Name = "ConnectionManagerUI.PasswordDialogAdapterWrapper")]
    [Internal]
    interface PasswordDialogAdapter
    {
        // -(void)onResult:(enum PasswordDialogResult)result;
        [Abstract]
        [Export("onResult:")]
        void OnResult(PasswordDialogResult result);
        
        // @property (readonly, copy, nonatomic) NSString * serverHostname;
        [Abstract, Export("serverHostname")]
        string ServerHostname { get; }
        
        // @property (copy, nonatomic) NSString * username;
        [Abstract, Export("username")]
        string Username { get; set; }
        
        // @property (copy, nonatomic) NSString * password;
        [Abstract, Export("password")]
        string Password { get; set; }
        
        // @property (copy, nonatomic) NSString * domain;
        [Abstract, Export("domain")]
        string Domain { get; set; }
        
        // @property (readonly, nonatomic) enum PasswordDialogResult result;
        [Abstract, Export("result")]
        PasswordDialogResult Result { get; }
    }
    
    // @interface PropertiesPanelAdapterWrapper : NSObject <PropertiesPanelAdapter>
    [BaseType(typeof(NSObject))]
    [Protocol(Name = "ConnectionManagerUI.PropertiesPanelAdapterWrapper")]
    [Internal]
    interface PropertiesPanelAdapter
    {
        // -(void)edit;
        [Abstract]
        [Export("edit")]
        void Edit();
        
        // -(void)refresh;
        [Abstract]
        [Export("refresh")]
        void Refresh();
        
        // -(void)close;
        [Abstract]
        [Export("close")]
        void Close();
        
        // -(void)onLauncherSelected:(SecretLauncher * _Nonnull)launcher;
        [Abstract]
        [Export("onLauncherSelected:")]
        void OnLauncherSelected(SecretLauncher launcher);
        
        // -(void)checkIn;
        [Abstract]
        [Export("checkIn")]
        void CheckIn();
        
        // -(void)extendCheckout;
        [Abstract]
        [Export("extendCheckout")]
        void ExtendCheckout();
        
        // -(NSString * _Nonnull)checkInText:(NSInteger)minutesRemaining;
        [Abstract]
        [Export("checkInText:")]
        string CheckInText(nint minutesRemaining);
        
        // @property (readonly, nonatomic, strong) RepositoryEntityModel * _Nullable selectedItem;
        [Abstract]
        [NullAllowed, Export("selectedItem", ArgumentSemantic.Strong)]
        RepositoryEntityModel SelectedItem { get; }
        
        // @property (readonly, nonatomic, strong) PropertiesInaccessibleInfo * _Nullable propertiesInaccessibleInfo;
        [Abstract]
        [NullAllowed, Export("propertiesInaccessibleInfo", ArgumentSemantic.Strong)]
        PropertiesInaccessibleInfo PropertiesInaccessibleInfo { get; }
        
        // @property (readonly, nonatomic) BOOL canEdit;
        [Abstract, Export("canEdit")]
        bool CanEdit { get; }
        
        // @property (copy, nonatomic) void (^ _Nonnull)(void) onDataChanged;
        [Abstract, Export("onDataChanged", ArgumentSemantic.Copy)]
        Action OnDataChanged { set; get; }
    }
    
    [BaseType(typeof(NSObject))]
    [Protocol(Name = "ConnectionManagerUI.RDPInteractorWrapper")]
    interface RDPInteractor
    {
        // -(void)copy;
        [Abstract]
        [Export("copy")]
        void Copy();
        
        // -(void)paste;
        [Abstract]
        [Export("paste")]
        void Paste();
        
        // -(void)cut;
        [Abstract]
        [Export("cut")]
        void Cut();
        
        // -(void)reconnect:(BOOL)afterRetry;
        [Abstract]
        [Export("reconnect:")]
        void Reconnect(bool afterRetry);
        
        // -(void)dataChanged;
        [Abstract]
        [Export("dataChanged")]
        void DataChanged();
        
        // -(void)closeWithCompletion:(void (^ _Nonnull)(void))completion;
        [Abstract]
        [Export("closeWithCompletion:")]
        void CloseWithCompletion(Action completion);
        
        // @property (readonly, strong, nonatomic) ImagesData * screenshot;
        [Abstract, Export("screenshot")]
        ImagesData Screenshot { get; }
    }
    
    // @interface RdpSessionAdapterWrapper : NSObject <RdpSessionAdapter>
    [BaseType(typeof(NSObject))]
    [Protocol(Name = "ConnectionManagerUI.RdpSessionAdapterWrapper")]
    [Internal]
    interface RdpSessionAdapter
    {
        // -(void)log:(NSString * _Nonnull)message level:(enum LogLevel)level;
        [Abstract]
        [Export("log:level:")]
        void Log(string message, LogLevel level);
        
        // -(void)connectionStarted;
        [Abstract]
        [Export("connectionStarted")]
        void ConnectionStarted();
        
        // -(void)connectionFailedWithError:(NSString * _Nullable)error;
        [Abstract]
        [Export("connectionFailedWithError:")]
        void ConnectionFailedWithError([NullAllowed] string error);
        
        // -(void)shouldReconnect;
        [Abstract]
        [Export("shouldReconnect")]
        void ShouldReconnect();
        
        // -(void)closeSession;
        [Abstract]
        [Export("closeSession")]
        void CloseSession();
        
        // -(void)prepareConnectionWithCompletion:(void (^ _Nonnull)(NSString * _Nullable))completion;
        [Abstract]
        [Export("prepareConnectionWithCompletion:")]
        void PrepareConnectionWithCompletion(Action<NSString> completion);
        
        // @property (readonly, nonatomic, strong) RdpSecret * rdpSecret;
        [Abstract, Export("rdpSecret", ArgumentSemantic.Strong)]
        RdpSecret RdpSecret { get; }
        
        // @property (readonly, copy, nonatomic) NSString * title;
        [Abstract, Export("title")]
        string Title { get; }
        
        // @property (readonly, copy, nonatomic) NSString * rdpConfigPath;
        [Abstract, Export("rdpConfigPath")]
        string RdpConfigPath { get; }
        
        // @property (readonly, nonatomic) NSInteger rdpConnectionTimeoutSeconds;
        [Abstract, Export("rdpConnectionTimeoutSeconds")]
        nint RdpConnectionTimeoutSeconds { get; }
        
        // @property (nonatomic, strong) IRDPInteractor _Nullable interactor;
        [Abstract]
        [NullAllowed, Export("interactor", ArgumentSemantic.Strong)]
        IRDPInteractor Interactor { get; set; }
        
        // @property (nonatomic) BOOL isInFullScreen;
        [Abstract, Export("isInFullScreen")]
        bool IsInFullScreen { get; set; }
        
        // @property (readonly, nonatomic) BOOL sessionRecording;
        [Abstract, Export("sessionRecording")]
        bool SessionRecording { get; }
        
        // @property (readonly, nonatomic) enum LogLevel logLevel;
        [Abstract, Export("logLevel")]
        LogLevel LogLevel { get; }
        
        // @property (readonly, nonatomic) BOOL isClipboardClientToServerEnabled;
        [Abstract, Export("isClipboardClientToServerEnabled")]
        bool IsClipboardClientToServerEnabled { get; }
        
        // @property (readonly, nonatomic) BOOL isClipboardServerToClientEnabled;
        [Abstract, Export("isClipboardServerToClientEnabled")]
        bool IsClipboardServerToClientEnabled { get; }
    }
    
    // @interface ReconnectingDialogAdapterWrapper : NSObject <ReconnectingDialogAdapter>
    [BaseType(typeof(NSObject))]
    [Protocol(Name = "ConnectionManagerUI.ReconnectingDialogAdapterWrapper")]
    [Internal]
    interface ReconnectingDialogAdapter
    {
        // -(void)onReconnect;
        [Abstract]
        [Export("onReconnect")]
        void OnReconnect();
        
        // -(void)onCancel;
        [Abstract]
        [Export("onCancel")]
        void OnCancel();
        
        // @property (readonly, copy, nonatomic) NSString * Title;
        [Abstract, Export("Title")]
        string Title { get; }
        
        // @property (readonly, copy, nonatomic) NSString * Message;
        [Abstract, Export("Message")]
        string Message { get; }
        
        // @property (readonly, copy, nonatomic) NSString * ReconnectButtonName;
        [Abstract, Export("ReconnectButtonName")]
        string ReconnectButtonName { get; }
        
        // @property (readonly, copy, nonatomic) NSString * CancelButtonName;
        [Abstract, Export("CancelButtonName")]
        string CancelButtonName { get; }
    }
    
    // @interface SecretStepUpMfaAdapterWrapper : NSObject <SecretStepUpMfaAdapter>
    [BaseType(typeof(NSObject))]
    [Protocol(Name = "ConnectionManagerUI.SecretStepUpMfaAdapterWrapper")]
    [Internal]
    interface SecretStepUpMfaAdapter
    {
        // -(void)onTokenReceived:(NSString * _Nonnull)token;
        [Abstract]
        [Export("onTokenReceived:")]
        void OnTokenReceived(string token);
        
        // -(void)onClose;
        [Abstract]
        [Export("onClose")]
        void OnClose();
        
        // @property (readonly, copy, nonatomic) NSString * stepUpMfaUrl;
        [Abstract, Export("stepUpMfaUrl")]
        string StepUpMfaUrl { get; }
    }
    
    // @interface SmartErrorDialogAdapterWrapper : NSObject <SmartErrorDialogAdapter>
    [BaseType(typeof(NSObject))]
    [Protocol(Name = "ConnectionManagerUI.SmartErrorDialogAdapterWrapper")]
    [Internal]
    interface SmartErrorDialogAdapter
    {
        // -(void)onClose;
        [Abstract]
        [Export("onClose")]
        void OnClose();
        
        // @property (readonly, copy, nonatomic) NSString * Title;
        [Abstract, Export("Title")]
        string Title { get; }
        
        // @property (readonly, copy, nonatomic) NSString * Message;
        [Abstract, Export("Message")]
        string Message { get; }
        
        // @property (readonly, copy, nonatomic) NSString * Details;
        [Abstract, Export("Details")]
        string Details { get; }
        
        // @property (readonly, copy, nonatomic) NSString * Link;
        [Abstract, Export("Link")]
        string Link { get; }
        
        // @property (readonly, copy, nonatomic) NSString * LinkText;
        [Abstract, Export("LinkText")]
        string LinkText { get; }
    }
}
