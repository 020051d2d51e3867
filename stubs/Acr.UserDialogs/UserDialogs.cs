// Stand-in for the Acr.UserDialogs library: the phone's dialogs as text. A dialog writes its title,
// message and numbered buttons, then reads the chosen button (its number or text; for the date
// prompt a date yyyy-MM-dd) as one line of input. The end of input counts as cancel.
using System.Globalization;

namespace Acr.UserDialogs
{
    public class UserDialogs : IUserDialogs
    {
        private bool _loading;

        public static IUserDialogs Instance { get; set; } = new UserDialogs();

        /// <summary>
        /// Where dialogs read the user's answer: one line, or null at the end of input. Defaults to
        /// standard input; the host and tests replace it.
        /// </summary>
        public static Func<Task<string>> ReadAnswer { get; set; } = () => Task.Run(Console.In.ReadLine);

        /// <summary>
        /// Where dialogs write their lines. Defaults to standard output.
        /// </summary>
        public static Action<string> WriteLine { get; set; } = Console.WriteLine;

        /// <summary>
        /// Only sets a flag and writes a line, and maskType is ignored, whereas Acr.UserDialogs
        /// shows a modal progress overlay until HideLoading is called.
        /// </summary>
        public void ShowLoading(string title = null, MaskType? maskType = null)
        {
            _loading = true;
            WriteLine($"[loading] {title}");
        }

        public void HideLoading()
        {
            if (_loading)
            {
                _loading = false;
                WriteLine("[loading done]");
            }
        }

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            _ = AlertAsync(message, title, okText);
            // Disposing the returned value does nothing in this stub, unlike Acr.UserDialogs,
            // where it dismisses the open alert; here the alert keeps waiting for its line of
            // input.
            return new Closed();
        }

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
        {
            return ChooseAsync(title, message, new[] { okText ?? "Ok" }, -1, cancelToken);
        }

        public async Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
        {
            return await ChooseAsync(title, message, new[] { okText ?? "Ok", cancelText ?? "Cancel" }, 1, cancelToken) == 0;
        }

        public Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null)
        {
            return ConfirmAsync(config.Message, config.Title, config.OkText, config.CancelText, cancelToken);
        }

        public async Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons)
        {
            var texts = (buttons ?? Array.Empty<string>()).ToList();
            if (destructive != null)
            {
                texts.Add(destructive);
            }
            if (cancel != null)
            {
                texts.Add(cancel);
            }
            var chosen = await ChooseAsync(title, null, texts, cancel != null ? texts.Count - 1 : -1, cancelToken);
            return chosen >= 0 ? texts[chosen] : cancel;
        }

        public IDisposable ActionSheet(ActionSheetConfig config)
        {
            var options = config.Options.ToList();
            if (config.Cancel != null)
            {
                options.Add(config.Cancel.Value);
            }
            _ = RunActionSheet(options, config.Cancel != null ? options.Count - 1 : -1);
            return new Closed();
        }

        public async Task<DatePromptResult> DatePromptAsync(DatePromptConfig config, CancellationToken? cancelToken = null)
        {
            var cancelText = config.CancelText ?? "Cancel";
            WriteLine(string.IsNullOrEmpty(config.Title) ? "[dialog]" : $"[dialog] {config.Title}");
            WriteLine($"  enter a date yyyy-MM-dd ({config.OkText ?? "Ok"}), or 1) {cancelText}");
            while (true)
            {
                var answer = await Read(cancelToken);
                if (answer == null || answer == "1" || string.Equals(answer, cancelText, StringComparison.OrdinalIgnoreCase))
                {
                    return new DatePromptResult(false, DateTime.MinValue);
                }
                if (DateTime.TryParseExact(answer, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                    && (config.MinimumDate == null || date >= config.MinimumDate.Value.Date)
                    && (config.MaximumDate == null || date <= config.MaximumDate.Value))
                {
                    return new DatePromptResult(true, date);
                }
                WriteLine("  not a date in range; enter yyyy-MM-dd or 1");
            }
        }

        /// <summary>
        /// The dismissTimer is ignored and the toast is a single written line, while
        /// Acr.UserDialogs hides the toast after that time; the ToastConfig overload also drops
        /// Position.
        /// </summary>
        public IDisposable Toast(string title, TimeSpan? dismissTimer = null)
        {
            WriteLine($"[toast] {title}");
            return new Closed();
        }

        public IDisposable Toast(ToastConfig cfg)
        {
            return Toast(cfg.Message, cfg.Duration);
        }

        private async Task RunActionSheet(List<(string Text, Action Action)> options, int cancelIndex)
        {
            var chosen = await ChooseAsync(null, null, options.Select(o => o.Text).ToList(), cancelIndex, null);
            if (chosen >= 0)
            {
                options[chosen].Action?.Invoke();
            }
        }

        /// <summary>
        /// Shows the dialog and returns the index of the chosen button; at the end of input the
        /// cancel index (-1 when there is no cancel button).
        /// </summary>
        private async Task<int> ChooseAsync(string title, string message, IList<string> buttons, int cancelIndex, CancellationToken? cancelToken)
        {
            WriteLine(string.IsNullOrEmpty(title) ? "[dialog]" : $"[dialog] {title}");
            if (!string.IsNullOrEmpty(message))
            {
                WriteLine($"  {message}");
            }
            for (var i = 0; i < buttons.Count; i++)
            {
                WriteLine($"  {i + 1}) {buttons[i]}");
            }
            while (true)
            {
                var answer = await Read(cancelToken);
                if (answer == null)
                {
                    return cancelIndex;
                }
                if (int.TryParse(answer, out var number) && number >= 1 && number <= buttons.Count)
                {
                    return number - 1;
                }
                for (var i = 0; i < buttons.Count; i++)
                {
                    if (string.Equals(buttons[i], answer, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
                WriteLine($"  choose 1-{buttons.Count}");
            }
        }

        private static async Task<string> Read(CancellationToken? cancelToken)
        {
            var line = await ReadAnswer().WaitAsync(cancelToken ?? CancellationToken.None);
            return line?.Trim();
        }

        private sealed class Closed : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
