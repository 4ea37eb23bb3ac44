using System;

namespace Allabex.Core.Personalization
{
    public class ProfileProvider { public static ProfileProvider Current { get { return null; } } public void Clear(Allabex.Core.__NullOnly a, Allabex.Core.__NullOnly b) { } }
}
