/*
 * Single is 0 and so the default; value 2 is unused.
 */
using System;

namespace Solnoto.Core.Domain.Master
{
    public enum MaritalStatas
    {
        Single = 0,
        Married = 1,
        Unknown = 3,
        Default = 4
    }
}
