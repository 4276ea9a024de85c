/*
 * Three internal enums: GY lists bar periods from daily to yearly, while AY and WY each hold only
 * Default.
 */
using CydaRo.SDK;

namespace A
{
    internal enum AY
    {
        Default
    }

    #region ExchangeBars


    internal enum GY
    {
        Daily,
        Weekly,
        Monthly,
        Year
    }
    #endregion ExchangeBars

    internal enum WY
    {
        Default
    }
}
