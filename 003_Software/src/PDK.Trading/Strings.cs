/*
 * Static class that declares no members.
 */
namespace CydaRo.SDK.Trading
{
    public static class Strings
    {
    }
}
