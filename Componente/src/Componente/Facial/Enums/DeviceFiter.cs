/*
 * Flag values are powers of two, so they combine with |, as in Present | AllClasses.
 */
using System;

namespace Componente.Facial.Enums
{
    [Flags]
    public enum DeviceFiter
    {
        Default = 1,
        Present = 2,
        AllClasses = 4,
        Profile = 8,
        DeviceInterface = 16
    }
}
