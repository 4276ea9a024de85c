/*
 * Inactive or active state; MaxCount equals the number of real states, 2.
 */
namespace A
{
    internal enum VZ
    {
        Inactive = 0,
        Active = 1,
        MaxCount = 2
    }
}
