// Stand-in for the SkiaSharp.Extended.UI.Maui library: a Lottie animation view. Nothing is drawn on
// this host; the view keeps its animation source and repeat count (-1 repeats forever).
namespace SkiaSharp.Extended.UI.Controls;

public class SKLottieView : View
{
    public static readonly BindableProperty SourceProperty = BindableProperty.Create(
        nameof(Source), typeof(SKLottieImageSource), typeof(SKLottieView));

    public static readonly BindableProperty RepeatCountProperty = BindableProperty.Create(
        nameof(RepeatCount), typeof(int), typeof(SKLottieView), 0);

    public SKLottieImageSource Source
    {
        get => (SKLottieImageSource)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    public int RepeatCount
    {
        get => (int)GetValue(RepeatCountProperty);
        set => SetValue(RepeatCountProperty, value);
    }
}

public class SKLottieImageSource
{
    private SKLottieImageSource(string file)
    {
        File = file;
    }

    // The animation file name, as packaged with the app.
    public string File { get; }

    public static SKLottieImageSource FromFile(string file)
    {
        ArgumentException.ThrowIfNullOrEmpty(file);
        return new SKLottieImageSource(file);
    }
}
