// Stand-in for the outside library "Monads" (namespace System.Monads, in later builds Monads):
// only the argument checks that the photometry tools call.
using System;

namespace System.Monads
{
    public static class ArgumentCheck
    {
        public static T CheckNull<T>(this T source, string name) where T : class
        {
            if (source == null)
                throw new ArgumentNullException(name);
            return source;
        }

        public static T Check<T>(this T source, Func<T, bool> condition, Func<T, Exception> exceptionFactory)
        {
            if (!condition(source))
                throw exceptionFactory(source);
            return source;
        }
    }
}

namespace Monads
{
    // The later namespace is only imported (PhotometricIESFunctions.cs); a type makes it exist.
    internal static class NamespaceMarker
    {
    }
}
