/*
 * Holds two static object slots, Path and Polyline, that can be set only within this assembly.
 */
namespace Google
{
    internal class Maps
    {
        public static object Path { get; internal set; }
        public static object Polyline { get; internal set; }
    }
}
