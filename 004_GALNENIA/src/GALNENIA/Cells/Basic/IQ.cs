namespace A
{
    using CydaRo.SDK;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Objects;

    public class IQ : EnumCell<InputType>
    {
        public IQ()
        {
        }

        public IQ(CellStyle style)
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
                    return RN.sInputCheckbox;

                case InputType.Color:
                    return RN.sInputColor;

                case InputType.Condition:
                    return RN.sInputCondition;

                case InputType.Date:
                    return RN.sInputDate;

                case InputType.DateTime:
                    return RN.sInputDateTime;

                case InputType.DayOfWeek:
                    return RN.sInputDayOfWeek;

                case InputType.Integer:
                    return RN.sInputInteger;

                case InputType.Length:
                    return RN.sInputLength;

                case InputType.MarketSession:
                    return RN.sInputMarketSession;

                case InputType.Month:
                    return RN.sInputMonth;

                case InputType.Numeric:
                    return RN.sInputNumeric;

                case InputType.Price:
                    return RN.sInputPrice;

                case InputType.Real:
                    return RN.sInputReal;

                case InputType.String:
                    return RN.sInputString;

                case InputType.Time:
                    return RN.sInputTime;

                case InputType.TimeSpan:
                    return RN.sInputTimeSpan;

                case InputType.Volume:
                    return RN.sInputVolume;
            }
            throw new PSSDKException(PSSDKExceptionCode.ObjectInvalidRuleInputType);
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
