/*
 * Idle or busy state; MaxCount equals the number of real states, 2.
 */
namespace A
{
    internal enum SZ
    {
        Idle = 0,
        Busy = 1,
        MaxCount = 2
    }
}
