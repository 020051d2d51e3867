// Stand-in for the Acr.UserDialogs library: a short message shown for a while.
namespace Acr.UserDialogs
{
    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        public string Message { get; }

        public TimeSpan Duration { get; private set; } = TimeSpan.FromSeconds(2.5);

        public ToastPosition Position { get; private set; } = ToastPosition.Bottom;

        public ToastConfig SetDuration(int millis)
        {
            Duration = TimeSpan.FromMilliseconds(millis);
            return this;
        }

        public ToastConfig SetPosition(ToastPosition position)
        {
            Position = position;
            return this;
        }
    }
}
