// Stand-in for DOTween (DG.Tweening): tweens are made and configured but move nothing.
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { InOutSine }
    public enum LoopType { Yoyo }
    public enum ShakeRandomnessMode { Harmonic }

    public class Tweener
    {
        public Tweener SetEase(Ease ease) => this;
        public Tweener SetLoops(int loops, LoopType loopType) => this;
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato,
            float randomness, bool snapping, bool fadeOut, ShakeRandomnessMode randomnessMode) => new();
    }
}
