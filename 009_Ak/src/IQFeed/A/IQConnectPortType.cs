/*
 * Names four connection port kinds; MaxType equals their count, 4.
 */
namespace A
{
    internal enum IQConnectPortType
    {
        Admin = 0,
        Level1 = 1,
        Level2 = 2,
        Lookup = 3,
        MaxType = 4
    }
}
