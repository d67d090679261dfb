/*
 * Lets a view controller run a view-model command that is chosen through data binding. The
 * constructor binds this object's Command property one way to a view-model property, so MvvmCross
 * assigns the command whenever that property changes. The Command setter moves the
 * CanExecuteChanged subscription to the new command and reports state changes through
 * CommandStateChangedAction. Execute passes a request of type TRequest to the bound command.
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
    /// <summary>
    /// Generic command with request class
    /// </summary>
    /// <typeparam name="TView">View Controller with viewmodel A</typeparam>
    /// <typeparam name="TModel">ViewModel</typeparam>
    /// <typeparam name="TRequest">Parameters to pass to model</typeparam>
    public class ViewToModelCommandWithArgument<TView, TModel, TRequest> 
        where TView: MvxViewController
        where TModel: MvxViewModel
    {
        protected readonly TView view;
        protected IMvxCommand<TRequest> command;
        public ViewToModelCommandWithArgument(TView view, Expression<Func<TModel, object>> modelProperty)
        {
            this.view = view;

            var set = view.CreateBindingSet<TView, TModel>();
            var bindingDescription1 = set.Bind(this);
            // Builds the expression i => i.Command by hand so the binding target is this class's
            // Command property.
            var v = Expression.Parameter(typeof(ViewToModelCommandWithArgument<TView, TModel, TRequest>), "i");
            bindingDescription1.For(Expression.Lambda<Func<ViewToModelCommandWithArgument<TView, TModel, TRequest>, object>>(
                    Expression.Property(v, v.Type.GetMethod("get_Command")), v
                ))
                .To(modelProperty).OneWay();
            ((MvxApplicable) set).Apply();
        }


        public IMvxCommand<TRequest> Command
        {
            get { return command;}
            set
            {
                // Unsubscribing from the old command stops its state changes from firing the
                // action after it has been replaced.
                if (command != null)
                {
                    command.CanExecuteChanged -= Command_CanExecuteChanged;
                }
                command = value;
                if (command != null)
                {
                    command.CanExecuteChanged += Command_CanExecuteChanged;
                }
            }
        }

        public Action CommandStateChangedAction { get; set; }

        public virtual void Execute(TRequest request)
        {
            // Command is null until the binding has assigned it, so this needs the bound
            // view-model property to hold a command.
            Command.Execute(request);
        }

        private void Command_CanExecuteChanged(object sender, EventArgs e)
        {
            // Nothing happens until a listener is set; the action takes no arguments, so listeners
            // must read the command's state themselves.
            if (CommandStateChangedAction != null)
            {
                CommandStateChangedAction();
            }
        }
    }
}
