/*
 * Four port kinds take implicit values 0 to 3; MaxType is 4, their count.
 */
namespace GALNENIA.Providers.IQFeed.MessageWrappers
{
    enum ClientStatisticsType
    {
        Admin,
        Level1,
        Level2,
        Lookup,
        MaxType
    }
}
