/*
 * Two-state off/on flag; MaxCount equals the number of real states, 2.
 */
namespace A
{
    internal enum BAB
    {
        Off = 0,
        On = 1,
        MaxCount = 2
    }
}
