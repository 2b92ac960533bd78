using System;

namespace Elledor.Tags.Variables
{
    /// <summary>
    /// Kinds of characters a <c>StringField</c> refuses in its value (Patient's Class refuses
    /// lowercase letters; its setter stores upper case).
    /// </summary>
    [Flags]
    public enum Characters
    {
        Lowercase = 0x01
    }
}
