/*
 * Presets a KewlButton with bold white text at size 14, the primary background, a translucent
 * primary highlight and the disabled color, and sets InputTransparent so the control itself takes
 * no touch input.
 */
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui.Controls;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.Controls
{
    public class LkwButton : KewlButton
    {
        public LkwButton()
        {
            FontAttributes = FontAttributes.Bold;
            // 14 equals the default, so the setter returns early and the icons stay at 14 by 14.
            FontSize = 14;
            ForegroundColor = Colors.White;
            BackgroundColor = Colors.Primary;
            HighlightBackgroundColor = Colors.AddAlpha(Colors.Primary);
            DisabledBackgroundColor = Colors.Disabled;
            InputTransparent = true;
        }
    }
}
