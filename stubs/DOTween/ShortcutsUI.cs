// Stand-in for DOTween (Demigiant's tweening plugin for Unity): the shortcuts on UI and rendering
// types (Graphic, CanvasGroup, Material, Light, SpriteRenderer) that the game calls. This is not
// DOTween.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        static Tweener ColorTo(object target, DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Make(target, getter, setter, endValue, duration,
                (a, b, r) => new Color(a.r + (b.r - a.r) * r, a.g + (b.g - a.g) * r, a.b + (b.b - a.b) * r, a.a + (b.a - a.a) * r),
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a));
        }

        // Image (SplashScreen, UITween through Graphic)
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return ColorTo(target, () => target.color, c => target.color = c, endValue, duration);
        }

        // Text (ChangeText): the alpha of the colour only.
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
        }

        // GetRewardAnim, FlyingMoney, DropDownItem
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        // ColorDoor, Pai: the material's main colour.
        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return ColorTo(target, () => target.color, c => target.color = c, endValue, duration);
        }

        // LightChange
        public static Tweener DOColor(this Light target, Color endValue, float duration)
        {
            return ColorTo(target, () => target.color, c => target.color = c, endValue, duration);
        }

        // UITween
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return ColorTo(target, () => target.color, c => target.color = c, endValue, duration);
        }
    }
}
