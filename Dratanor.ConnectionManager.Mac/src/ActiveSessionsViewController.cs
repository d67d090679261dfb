/*
 * Shows active sessions as a grid of screenshots with names, with an empty panel when there are
 * none. MvvmCross bindings push the view model's Sessions list into the Sessions setter, which
 * rebuilds the screenshot, name and tooltip lists that ActiveSessionsView draws. The view model
 * can also ask for a refresh through UpdateScreenShotsInteraction, and only the visible range is
 * redrawn. When the view reports a scroll, the view model gets the ids of the visible sessions.
 * When an item is clicked, the view model's OpenSessionCommand runs.
 */
using System.Linq;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation.Activity;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Mac.Presenters.Attributes;
using MvvmCross.ViewModels;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac {
    [Register("ActiveSessionsViewController"), MvxViewFor(typeof(ActiveSessionsViewModel)), MvxWindowPresentation("DetailViewController")]
    public class ActiveSessionsViewController : ViewController<ActiveSessionsViewModel>, ISidebarAnimation {

        /// <summary>
        /// Forwards clicks to the view model's OpenSessionCommand, with the selected session view
        /// model as the argument.
        /// </summary>
        protected ViewToModelCommandWithArgument<ActiveSessionsViewController, ActiveSessionsViewModel, object> OpenSessionCommand;

        /// <summary>
        /// The attributes, container view and empty panel are all created before the binding set is
        /// applied, because the Sessions and Selected setters use them.
        /// </summary>
        public ActiveSessionsViewController() {
#pragma warning disable CS8670 // Object or collection initializer implicitly dereferences possibly null member.
            attributes = new NSStringAttributes() {
                ParagraphStyle = new NSMutableParagraphStyle() {
                    LineBreakMode = NSLineBreakMode.Clipping,
                },
                ForegroundColor = IUtils.ColorNamed("SelectionDialogTextColor"),
                Font = IUtils.FontWithType(CMFontType.Detail, IUtils.FontSize.Small),
            };

            View.WantsLayer = true;

            // Reading View triggers the LoadView override below, which is what makes the View a
            // BoxView for this cast.
            BoxView view = View as BoxView;
            containerView = new ActiveSessionsView(view, view.Bounds, null, ItemSelected, ViewIsScrolled);

            emptyPanelView = new EmptyPanel(EmptyPanelType.SessionsNotExist, view.Bounds);
            emptyPanelView.WantsLayer = true;
            emptyPanelView.TranslatesAutoresizingMaskIntoConstraints = true;
            // The panel resizes with the box, so it keeps covering the whole area.
            emptyPanelView.AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;

            view.AddSubview(emptyPanelView);

            OpenSessionCommand = new ViewToModelCommandWithArgument<ActiveSessionsViewController, ActiveSessionsViewModel, object>(this, mv => mv.OpenSessionCommand);
            updateScreenShotsInteraction = new ModelToViewSimpleInteraction<ActiveSessionsViewController, ActiveSessionsViewModel>(this, mv => mv.UpdateScreenShotsInteraction, UpdateScreenShots);

            var set = this.CreateBindingSet<ActiveSessionsViewController, ActiveSessionsViewModel>();
            set.Bind(this).For(v => v.Sessions).To(mv => mv.Sessions);
            set.Bind(this).For(v => v.Selected).To(mv => mv.Selected);
            set.Apply();
#pragma warning restore CS8670 // Object or collection initializer implicitly dereferences possibly null member.
        }

        MvxObservableCollection<ActiveSessionViewModel> sessions;

        protected ModelToViewSimpleInteraction<ActiveSessionsViewController, ActiveSessionsViewModel> updateScreenShotsInteraction;
        public MvxObservableCollection<ActiveSessionViewModel> Sessions {
            get { return sessions; }
            // A null value is stored but leaves the drawn lists unchanged. Each non-null value
            // replaces all three lists, whose indexes line up with the session indexes.
            set {
                sessions = value;
                if (sessions != null) {
                    // Every old screenshot is passed back to UpdateImage with a null source before
                    // the list is rebuilt.
                    containerView.screenshots.ForEach(s => ActiveSessionsView.UpdateImage(null, s));
                    containerView.screenshots = sessions
                        .Select(m => ActiveSessionsView.UpdateImage(m.ScreenShot, null)).
                        ToList();
                    // Names longer than 36 characters are cut. A 40-character name becomes its
                    // first 36 characters plus "...", so 39 in all. Tooltips keep the full text.
                    containerView.names = sessions
                        .Select(m => new NSAttributedString(m.Text.Length > 36 ? m.Text.Substring(0, 36) + "..." : m.Text, attributes))
                        .ToList();
                    containerView.tooltips = sessions
                        .Select(i => new NSString(i.Text))
                        .ToList();
                    containerView.Frame = containerView.Frame;

                    // The panel shows only when there are no sessions, and then the name list is
                    // emptied too.
                    emptyPanelView.Hidden = containerView.screenshots.Count != 0;
                    if (!emptyPanelView.Hidden)
                        containerView.names.Clear();

                    containerView.SetNeedsDisplayInRect(containerView.Frame);
                }
            }
        }

        /// <summary>
        /// The bound value is ignored and the getter always returns false. Each time the binding
        /// sets it, the container is told to scroll.
        /// </summary>
        public bool Selected {
            get { return false; }
            set {
                containerView.Scrolling();
            }
        }

        private readonly NSStringAttributes attributes;
        private ActiveSessionsView containerView;
        private EmptyPanel emptyPanelView;

        /// <summary>
        /// Skipped during a live resize. Otherwise only the screenshots in the visible range are
        /// refreshed from the current session data.
        /// </summary>
        void UpdateScreenShots() {
            if (containerView.InLiveResize)
                return;

            CGRect rect = containerView.VisibleRect();
            var range = containerView.GetRange(rect);

            int cnt = sessions?.Count ?? 0;
            // The range is inclusive and is bounded by both list sizes. With a visible range of 3
            // to 8 and 6 sessions, indexes 3, 4 and 5 are updated.
            for (int i = range.start, top = range.finish; (i <= top) && (i < containerView.screenshots.Count) && (i < cnt); i++) {
                containerView.screenshots[i] = ActiveSessionsView.UpdateImage(sessions[i].ScreenShot, containerView.screenshots[i]);
            }

            containerView.SetNeedsDisplayInRange(range.start, range.finish);
        }

        public override void LoadView() {
            this.View = new BoxView();
        }

        /// <summary>
        /// Only the finished flag is passed on. The animator and expand direction are not used.
        /// </summary>
        public void SwipeSidebar(IViewAnimator animator, bool expand, bool finished) {
            containerView.BoxView.UpdateFrame(finished);
        }

        /// <summary>
        /// Sends the ids of the sessions at indexes start through finish, both inclusive. If
        /// Sessions is null, the whole expression gives null.
        /// </summary>
        public void ViewIsScrolled(int start, int finish) {
            ViewModel.UpdateObservingSessions(sessions?.Where((m, idx) => idx >= start && idx <= finish).Select(m => m.SessionId).ToList());
        }

        /// <summary>
        /// The index comes from the view and is used directly on sessions, so sessions must be set.
        /// </summary>
        public void ItemSelected(int index) {
            OpenSessionCommand.Execute(sessions[index]);
        }
    }
}
