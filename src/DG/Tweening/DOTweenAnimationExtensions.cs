/*
 * Adds a Component extension that reports whether the component is a T or a subtype of T.
 */
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// DoTween extensions
    public static class DOTweenAnimationExtensions
    {
        #region Methods

 public static bool IsSameOrSubclassOf<T>(this Component t)
 {
  return t is T;
 }

        #endregion
    }
}
