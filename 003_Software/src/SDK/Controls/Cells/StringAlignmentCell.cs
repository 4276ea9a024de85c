using System.Diagnostics;
using System.Drawing;

using A;

namespace CydaRo.SDK.Controls
{
    /// <summary>
    /// A cell for picking an alignment.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    public class StringAlignmentCell : EnumCell<StringAlignment>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StringAlignmentCell"/> class.
        /// </summary>
        public StringAlignmentCell()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StringAlignmentCell"/> class.
        /// </summary>
        public StringAlignmentCell(CellStyle style) : base(style)
        {
        }

         public override string FormatValue(StringAlignment value)
         {
             return GetTypeString(value);
         }
 
         /// <summary>
         /// Translates the value of the <see cref="StringAlignment"/> type to
         /// a localized string.
         /// </summary>
         /// <param name="value">The <see cref="StringAlignment"/> value to translate.</param>
         /// <returns>A localized string containing the value of the type.</returns>
         public static string GetTypeString(StringAlignment value)
         {
             switch (value)
             {
                 case StringAlignment.Center:
                     return OM.sAlignmentCenter;

                 case StringAlignment.Far:
                     return OM.sAlignmentRight;

                 case StringAlignment.Near:
                     return OM.sAlignmentLeft;
             }

             Debug.Assert(false);
             throw new PSSDKException(PSSDKExceptionCode.InvalidType);
         }
 
         /// <summary>
         /// Returns the center alignment text as the maximum string for an alignment cell.
         /// </summary>
         public override string MaxDisplayText
         {
             get
             {
                 return GetTypeString(StringAlignment.Center);
             }
         }
     }
}
