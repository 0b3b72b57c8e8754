/*
 * Detects Mono by whether the Mono.Runtime type resolves, and checks again on every read.
 */
using System;

namespace PRINETOR.Print.Core.Helpers
{
    public static class RuntimeHelper
    {
        public static bool IsMono => Type.GetType("Mono.Runtime") != null;
    }
}
