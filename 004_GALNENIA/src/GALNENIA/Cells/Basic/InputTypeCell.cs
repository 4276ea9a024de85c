namespace A
{
    using CydaRo.SDK;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Objects;

    public class InputTypeCell : EnumCell<InputType>
    {
        public InputTypeCell()
        {
        }

        public InputTypeCell(CellStyle style)
            : base(style)
        {
        }

        public override string FormatValue(InputType value)
        {
            return OH(value);
        }

        public static string OH(InputType inputType)
        {
            switch (inputType)
            {
                case InputType.Boolean:
                    return Resources.sInputCheckbox;

                case InputType.Color:
                    return Resources.sInputColor;

                case InputType.Condition:
                    return Resources.sInputCondition;

                case InputType.Date:
                    return Resources.sInputDate;

                case InputType.DateTime:
                    return Resources.sInputDateTime;

                case InputType.DayOfWeek:
                    return Resources.sInputDayOfWeek;

                case InputType.Integer:
                    return Resources.sInputInteger;

                case InputType.Length:
                    return Resources.sInputLength;

                case InputType.MarketSession:
                    return Resources.sInputMarketSession;

                case InputType.Month:
                    return Resources.sInputMonth;

                case InputType.Numeric:
                    return Resources.sInputNumeric;

                case InputType.Price:
                    return Resources.sInputPrice;

                case InputType.Real:
                    return Resources.sInputReal;

                case InputType.String:
                    return Resources.sInputString;

                case InputType.Time:
                    return Resources.sInputTime;

                case InputType.TimeSpan:
                    return Resources.sInputTimeSpan;

                case InputType.Volume:
                    return Resources.sInputVolume;
            }
            throw new PSSDKException(PSSDKExceptionCode.BadEnum);
        }

        public override string MaxDisplayText
        {
            get
            {
                return OH(InputType.MarketSession);
            }
        }
    }
}
