/*
 * Extension method that turns an AdOrientation into the int passed to Java: Vertical gives 1 and
 * Horizontal gives 2. Any other value, such as an integer cast to the enum, throws
 * NotSupportedException.
 */
using System;

namespace ByteDance.Union
{
    /// <summary>
    /// C# 枚举和安卓 int 常量值的映射
    /// </summary>
    internal static class AdOrientationAndroid
    {
        public static int ToAndroid(this AdOrientation orientation) {
            switch (orientation) {
                case AdOrientation.Vertical:
                    return 1;
                case AdOrientation.Horizontal:
                    return 2;
                default:
                    throw new NotSupportedException(String.Format("Unknown AdOrientation:{0}", orientation));
            }
        }
    }
}
