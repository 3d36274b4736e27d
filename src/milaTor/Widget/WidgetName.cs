/*
 * The panels WidgetManager pushes; each loads from Resources "Widget/<name>".
 */
namespace milaTor.Widget
{
    public enum WidgetName
    {
        ShopPanle,
        DailyPanel,
        SettingPanel,
        FirstPuechasePanel,
        FirstPuechaseTipPanel,
    }
}
