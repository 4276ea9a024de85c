/*
 * Connected or not-connected state; MaxCount equals the number of real states, 2.
 */
namespace A
{
    internal enum KAB
    {
        Connected = 0,
        NotConnected = 1,
        MaxCount = 2
    }
}
