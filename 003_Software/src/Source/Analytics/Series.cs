using System;

namespace CydaRo.SDK.Analytics
{
    /// <summary>
    /// Static class that provides a home for various Series constants
    /// </summary>
    public static class Series
    {
        /// <summary>
        /// A value that is returned by certain methods and properties to indicate failure to
        /// find a index.
        /// </summary>
        public const int BadIndex = -1;

        /// <summary>
        /// Allocates a new Series of the desired type and length, or verifies that the length of
        /// an already existing Series is adequate; used by Fill methods
        /// </summary>
        /// <param name="series">
        /// A reference to an existing <see cref="ISeries"/> or null. If it is not null, its length
        /// will be checked for sufficient length. If it is null, and <paramref name="nLength"/> > 0, it will be allocated.
        /// If <paramref name="series"/> is null and <paramref name="nLength"/> = 0, there is no change, and false is returned.
        /// </param>
        /// <param name="seriesType">The type of the Series to be allocated or checked.</param>
        /// <param name="nLength">The desired length of the Series to check or allocate</param>
        /// <returns>
        /// Returns true if <paramref name="series"/> is adequate or was allocated successfully, false otherwise.
        /// </returns>
        internal static bool CheckLength(ref ISeries series, Type seriesType, int nLength)
        {
            // Length only grows here and never shrinks. With Length 50, nLength 20 leaves it at
            // 50, and nLength 80 raises it to 80.
            if (nLength > 0)
            {
                if (series == null)
                    series = CreateSeries(seriesType, nLength);
                else if (series.Length < nLength)
                    series.Length = nLength;
                return true;
            }
            else
            {
                // For nLength of zero or less, an existing series is emptied (Filled = 0) but
                // kept, and false is returned.
                if (series != null)
                    series.Filled = 0;
                return false;
            }
        }


		/// <summary>
		/// Allocates a new Series of the desired type and length, or verifies that the length of an already existing Series is adequate; used by Fill
		/// methods.
		/// </summary>
		/// <typeparam name="T">The strongly typed object inhertance from <see cref="ISeries"/></typeparam>
		/// <param name="series">
		/// A reference to an existing T or null. If it is not null, its length will be checked for sufficient length. 
		/// If it is null, and <paramref name="nLength"/> > 0, it will be allocated. If <paramref name="series"/> is null and <paramref name="nLength"/> = 0, 
		/// there is no change, and false is returned.
		/// </param>
		/// <param name="nLength">The desired length of the Series to check or allocate.</param>
		/// <returns>Returns true if <paramref name="series"/> is adequate or was allocated successfully, false otherwise.</returns>
		internal static bool CheckLength<T>(ref T series, int nLength) where T:class, ISeries, new()
        {
            // Same rules as the non-generic overload. Because CreateSeries receives typeof(T), a
            // null series is replaced by a new T of length nLength.
            if (nLength > 0)
            {
                if (series == null)
                    series = Series.CreateSeries(typeof(T), nLength) as T;
                else if (series.Length < nLength)
                    series.Length = nLength;
                return true;
            }
            else
            {
                if (series != null)
                    series.Filled = 0;
                return false;
            }
        }

        /// <summary>
        /// Allocates a new Series of the specified Type, passing the length as the argument to its constructor.
        /// </summary>     
        /// <param name="seriesType">The Type of Series to be created.</param>
        /// <param name="nLength">The Length argument for the Constructor</param>
        /// <returns>Returns a reference to a newly allocated series of the desired type, or null in case of error.</returns>
        /// <exception cref="PSSDKException">
        /// Thrown if <paramref name="seriesType"/> is null.
        /// </exception>
        internal static ISeries CreateSeries(Type seriesType, int nLength)
        {
            // The built-in series types are constructed directly. Any other type goes through
            // reflection with nLength as the only constructor argument, so a custom series needs a
            // constructor taking a single int. The "as ISeries" cast yields null if the created
            // object is not an ISeries.
            if (seriesType == null)
                throw new PSSDKException(PSSDKExceptionCode.InvalidType);
            else if (seriesType == typeof(BoolSeries))
                return new BoolSeries(nLength);
            else if (seriesType == typeof(ByteSeries))
                return new ByteSeries(nLength);
            else if (seriesType == typeof(ColorSeries))
                return new ColorSeries(nLength);
            else if (seriesType == typeof(DateTimeSeries))
                return new DateTimeSeries(nLength);
            else if (seriesType == typeof(DoubleSeries))
                return new DoubleSeries(nLength);
            else if (seriesType == typeof(IntSeries))
                return new IntSeries(nLength);
            else if (seriesType == typeof(LongSeries))
                return new LongSeries(nLength);
            else if (seriesType == typeof(ObjectSeries))
                return new ObjectSeries(nLength);
            else if (seriesType == typeof(ShortSeries))
                return new ShortSeries(nLength);
            else if (seriesType == typeof(SingleSeries))
                return new SingleSeries(nLength);
            else if (seriesType == typeof(StringSeries))
                return new StringSeries(nLength);
            else if (seriesType == typeof(TimeSpanSeries))
                return new TimeSpanSeries(nLength);
            else if (seriesType == typeof(UIntSeries))
                return new UIntSeries(nLength);
            else if (seriesType == typeof(ULongSeries))
                return new ULongSeries(nLength);
            else if (seriesType == typeof(UShortSeries))
                return new UShortSeries(nLength);
            else
                return PSReflection.CreateInstance(seriesType, new object[] { nLength }) as ISeries;
        }

        #region Helper Functions

        /// <summary>
        /// Populates a series object with the desired data length, and returns a reference to the series. This function uses <paramref name="seriesType"/> 
        /// to specify the type of Series object to be populated, if <paramref name="series"/> is null.
        /// </summary>
        /// <param name="series">
        /// A reference to an existing <see cref="ISeries"/> to be populated, or null. If <paramref name="series"/> is not null, 
        /// the current Filled property will be set to 0 before any other actions are performed. If <paramref name="nLength"/>
        /// is 1 or greater, and <paramref name="series"/> is null, a new instance of the object will be created, with the specified length.
        /// If <paramref name="nLength"/> is greater than the Length of <paramref name="series"/>, then the length of the series is increased
        /// before populating.
        /// </param>
        /// <param name="seriesType">
        /// The specific type of object to allocate if <paramref name="series"/> is null.
        /// </param>
        /// <param name="evaluation">
        /// The <see cref="Evaluation"/> object that, along with <paramref name="source"/>, is responsible for filling series.
        /// </param>
        /// <param name="nLength">
        /// Contains the requested length filling <paramref name="series"/> on entry. Receives the number of
        /// indexes in <paramref name="series"/> actually filled, which may be less than that requested if 
        /// <paramref name="source"/> does not return enough data for series.
        /// </param>
        /// <param name="source">
        /// An <see cref="IEvaluator"/> object, which returns values to use to fill <paramref name="series"/>.
        /// </param>
        /// <param name="nOffset">
        /// Position in the OutputSeries at which to start filling other than 0.  This represents a 
        /// positive offset from the most recent OutputSeries value, and is zero based.
        /// </param>        
        /// <returns>Returns true if at least 1 index in <paramref name="series"/> is filled.</returns>
        public static bool Fill(ref ISeries series, Type seriesType, Evaluation evaluation, ref int nLength, IEvaluator source, int nOffset)
        {
            // This overload hands everything to Evaluation. None of the early exit, exception
            // swallowing or nLength clamping of the generic Fill happens here.
            return evaluation.EvaluateValues(ref series, seriesType, ref nLength, source, nOffset);
        }

        /// <summary>
        /// Populates an series object of type T (where T is a container for ISeries) with the desired data length, and returns a reference to the series; 
		/// used by the predefined ISeries.
        /// </summary>
		/// <typeparam name="T">The strongly typed object inhertance from <see cref="ISeries"/></typeparam>
        /// <param name="series">
        /// A reference to an existing T to be populated, or null. If <paramref name="series"/> is not null, 
        /// the current Filled property will be set to 0 before any other actions are performed. If <paramref name="nLength"/>
        /// is 1 or greater, and <paramref name="series"/> is null, a new instance of T will be created, with the specified length.
        /// If <paramref name="nLength"/> is greater than the Length of <paramref name="series"/>, then the length of the series is increased
        /// before populating.
        /// </param>        
        /// <param name="evaluation">
        /// The <see cref="Evaluation"/> object that, along with <paramref name="source"/>, is responsible for filling series.
        /// </param>
        /// <param name="nLength">
        /// Contains the requested length filling <paramref name="series"/> on entry. Receives the number of
        /// indexes in <paramref name="series"/> actually filled, which may be less than that requested if 
        /// <paramref name="source"/> does not return enough data for series.
        /// </param>
        /// <param name="source">
        /// An <see cref="IEvaluator"/> object, which returns values to use to fill <paramref name="series"/>.
        /// </param>
        /// <param name="nOffset">
        /// Position in the OutputSeries at which to start filling other than 0.  This represents a 
        /// positive offset from the most recent OutputSeries value, and is zero based.
        /// </param>        
        /// <returns>Returns true if at least 1 index in <paramref name="series"/> is filled.</returns>
        public static bool Fill<T>(ref T series, Evaluation evaluation, ref int nLength, IEvaluator source, int nOffset) where T:class, ISeries, new() 
        {
            // Nothing is evaluated for a request below 1. An existing series is only emptied.
            if (nLength < 1)
            {
                if (series != null)
                    series.Filled = 0;
                return false;
            }
            // Exceptions from allocation or evaluation are swallowed, so the caller gets whatever
            // was filled before the failure. The finally below still corrects nLength.
            try
            {
                CheckLength(ref series, nLength);
                evaluation.EvaluateValues(series, ref nLength, source, nOffset);
            }
            catch 
            {
            }
            finally
            {
                // A series that is still null, for example because creation threw, counts as 0
                // filled.
                int nExisting = series != null ? series.Filled : 0;
                // nLength can only shrink here. If 100 were requested and the source filled 60
                // before throwing, nLength becomes 60 and true is returned. If evaluation reported
                // 40 while Filled is 60, 40 stands.
                if (nLength > nExisting)
                    nLength = nExisting;
            }
            return nLength > 0;
        }

        /// <summary>
        /// Sets the Filled property of <paramref name="series"/> to <paramref name="nFilled"/>, provided <paramref name="series"/> is not null.
        /// </summary>
        /// <param name="series">
        /// A reference to a valid <see cref="ISeries"/> actually filled by an application, certain evaluators, or within Evaluator.Load.
        /// </param>        
        /// <param name="nFilled">The new value of the Filled property.</param>
        public static void SetSafeFilled(ISeries series, int nFilled)
        {
            // A null series is ignored, so callers need no null check.
            if (series != null)
                series.Filled = nFilled;
        }
        #endregion
    }
}
