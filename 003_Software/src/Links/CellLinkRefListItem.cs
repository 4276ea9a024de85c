/*
 * Empty sealed type that holds no data and has only a default constructor.
 */
namespace CydaRo.SDK.Links
{
    public sealed class CellLinkRefListItem
    {
        public CellLinkRefListItem()
        {
        }
    }
}
