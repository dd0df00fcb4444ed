// Stand-in for ControlFreak2, the touch-control asset: the on-screen sticks are the host's part, so
// GetAxis gives the value that the host set for an axis, 0 where none was set. Not the asset's code.
using System.Collections.Generic;

namespace ControlFreak2
{
    public static class CF2Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;

        // The host moves a stick.
        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}
