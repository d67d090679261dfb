/*
 * Small bridges that let a Mac view controller react to a view model through MvvmCross bindings.
 * Each constructor builds a binding set from the view to the view model and binds one of its own
 * properties to the given view model property. When the binding pushes a value, the property
 * setter moves its event handler from the old object to the new one. Interactions then call the
 * supplied action, and the command bridge forwards Execute, CanExecute and CanExecuteChanged.
 */
using System;
using System.Linq.Expressions;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Platforms.Mac.Views;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    public class ModelToViewInteraction<TView, TModel, TRequest>
        where TView : MvxViewController
        where TModel : MvxViewModel
    {
        private IMvxInteraction<TRequest> interaction;
        protected readonly TView view;
        private readonly Action<TRequest> action;


        public ModelToViewInteraction(TView view, Expression<Func<TModel, object>> modelInteractionProperty, Action<TRequest> action)
        {
            this.view = view;
            this.action = action;
            var set = view.CreateBindingSet<TView, TModel>();
            // OneWay carries only view model changes into Interaction; the setter below is what
            // hooks up the event.
            set.Bind(this).For(p => p.Interaction).To(modelInteractionProperty).OneWay();
            set.Apply();
        }

        public IMvxInteraction<TRequest> Interaction
        {
            get => interaction;
            set
            {
                // Unhooking the previous interaction first keeps a replaced one from still calling
                // action. A null value is allowed and leaves nothing attached.
                if (interaction != null)
                    interaction.Requested -= InteractionRequested;

                interaction = value;

                if (interaction != null)
                    interaction.Requested += InteractionRequested;
            }
        }

        /// <summary>
        /// Virtual so a subclass can handle the request itself rather than only calling the stored
        /// action.
        /// </summary>
        protected virtual void InteractionRequested(object sender, MvxValueEventArgs<TRequest> eventArgs)
        {
            action(eventArgs.Value);
        }
    }

    public class ModelToViewSimpleInteraction<TView, TModel>
        where TView : MvxViewController
        where TModel : MvxViewModel
    {
        private IMvxInteraction interaction;
        protected readonly TView view;
        private readonly Action action;


        public ModelToViewSimpleInteraction(TView view, Expression<Func<TModel, object>> modelInteractionProperty, Action action)
        {
            this.view = view;
            this.action = action;
            var set = view.CreateBindingSet<TView, TModel>();
            set.Bind(this).For(p => p.Interaction).To(modelInteractionProperty).OneWay();
            set.Apply();
        }

        public IMvxInteraction Interaction
        {
            get => interaction;
            set
            {
                if (interaction != null)
                    interaction.Requested -= InteractionRequested;

                interaction = value;

                if (interaction != null)
                    interaction.Requested += InteractionRequested;
            }
        }

        /// <summary>
        /// Same flow as the typed version, but the interaction carries no payload, so action takes
        /// no argument.
        /// </summary>
        protected virtual void InteractionRequested(object sender, EventArgs eventArgs)
        {
            action();
        }
    }

    /// <summary>
    /// Unlike the interaction classes, TModel has no constraint here; it only types the view model
    /// expression used by the binding set.
    /// </summary>
    public class ViewToModelCommand<TView, TModel>
    where TView : MvxViewController
    {
        protected readonly TView view;
        protected IMvxCommand command;

        public ViewToModelCommand(TView view, Expression<Func<TModel, object>> modelProperty)
        {
            this.view = view;
            var set = view.CreateBindingSet<TView, TModel>();
            set.Bind(this).For(p => p.Command).To(modelProperty).OneWay();
            set.Apply();
        }

        public IMvxCommand Command
        {
            get => command;
            set
            {
                if (command != null)
                    command.CanExecuteChanged -= Command_CanExecuteChanged;

                command = value;

                if (command != null)
                    command.CanExecuteChanged += Command_CanExecuteChanged;
            }
        }

        public Action CommandStateChangedAction { get; set; }

        /// <summary>
        /// Does nothing while no command has been bound yet, and it does not check CanExecute
        /// first.
        /// </summary>
        public virtual void Execute()
        {
            if (Command != null)
                Command.Execute();
        }

        /// <summary>
        /// Stays false until the binding has supplied a command.
        /// </summary>
        public bool CanExecute()
        {
            return Command != null && Command.CanExecute();
        }

        /// <summary>
        /// Forwards only when CommandStateChangedAction is set, so an action assigned later misses
        /// earlier changes.
        /// </summary>
        private void Command_CanExecuteChanged(object sender, EventArgs e)
        {
            if (CommandStateChangedAction != null)
                CommandStateChangedAction();
        }
    }
}
