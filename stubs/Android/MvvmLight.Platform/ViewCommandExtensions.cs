// Stand-in for the Android platform part of GalaSoft.MvvmLight's binding helpers (MvvmLightLibs, Android): SetCommand hooks
// a view's event (Click, or the event named) to a command's Execute, and keeps the view's Enabled in step with the
// command's CanExecute (now and on every CanExecuteChanged).
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using Android.Views;

namespace GalaSoft.MvvmLight.Helpers
{
    public static class ViewCommandExtensions
    {
        public static void SetCommand(this View element, ICommand command) => SetCommand(element, "Click", command);

        public static void SetCommand(this View element, string eventName, ICommand command)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));
            if (command == null)
                throw new ArgumentNullException(nameof(command));
            var eventInfo = element.GetType().GetEvent(eventName, BindingFlags.Public | BindingFlags.Instance)
                            ?? throw new ArgumentException($"Event not found: {eventName}", nameof(eventName));

            element.Enabled = command.CanExecute(null);
            command.CanExecuteChanged += (s, e) => element.Enabled = command.CanExecute(null);

            // A handler of the event's own delegate type, whatever its arguments, that runs the command.
            var invoke = eventInfo.EventHandlerType.GetMethod("Invoke");
            var parameters = Array.ConvertAll(invoke.GetParameters(), p => Expression.Parameter(p.ParameterType, p.Name));
            Action execute = () =>
            {
                if (command.CanExecute(null))
                    command.Execute(null);
            };
            var body = Expression.Invoke(Expression.Constant(execute));
            var handler = Expression.Lambda(eventInfo.EventHandlerType, body, parameters).Compile();
            eventInfo.AddEventHandler(element, handler);
        }
    }
}
