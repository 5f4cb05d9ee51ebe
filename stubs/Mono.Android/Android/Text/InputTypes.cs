// Stand-in for Android.Text.InputTypes of Mono.Android: what kind of text a field takes (its
// on-screen keyboard).
using System;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        TextVariationPassword = 0x80,
        NumberFlagSigned = 0x1000,
        TextFlagCapCharacters = 0x1000,
        NumberFlagDecimal = 0x2000
    }
}
