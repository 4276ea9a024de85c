using System;
using System.IO;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;
using GALNENIA.Providers.ASCII;

namespace GALNENIA.Providers.ASCII
{
	/// <summary>
	/// An implementation of the <see cref="Bars">Bars</see> class which accesses an ascii file.
	/// </summary>
	public class Bars: CydaRo.SDK.Plugins.Bars
	{
		public const int BufferSize		= 4096;
		public const int LineBuffer		= 256;
		
        private ASCIIInterval intrval;
		private App.Interop.BufferedFileReader file;
		private long lastPosition;
		private long position;
		private ASCIIMatchType matchType;
		private static bool scrollingTowardsFront = false;
		private LongSeries bPROCFS;
        private static NamedLock threadLock = new NamedLock( Strings.Bars_LockName );
        private static int savedEnd = 0;

		public Bars( bool realTime ) : base( realTime )
		{
			// Nothing to construct here
		}

		protected override void _InitBars()
		{
			LongSeries.CheckLength( ref  bPROCFS, TotalBars );
			base._InitBars(); // Must be last to make sure indicators are updated.
		}

		/// <summary>
		/// Copy contents of one bar into another bar. We've added support for
		/// the BufferPos series.
		/// </summary>
		/// <param name="nDestBar">Page number of the destination bar</param>
		/// <param name="sourceBars">Source bars object to copy from</param>
		/// <param name="nSourceBar">Page number of the source bar to copy from</param>
		public override void CopyBar( int nDestBar,  CydaRo.SDK.Plugins.Bars sourceBars, int nSourceBar )
		{
			base.CopyBar( nDestBar, sourceBars, nSourceBar );
			Bars asBars = sourceBars as Bars;
			bPROCFS[ nDestBar ] = asBars.bPROCFS[ nSourceBar ];
		}

		/// <summary>
		/// Write the supplied bar data into the specified bar.
		/// </summary>
		/// <param name="barNum">Which bar to fill</param>
		/// <param name="bar">The bar data</param>
		protected override void _SetInternalSeriesBarData(int barNum, BarData bar)
		{
			base._SetInternalSeriesBarData(barNum, bar);
			A.ASCIIBarData barData = bar as A.ASCIIBarData;
			bPROCFS[ barNum ] = barData.FilePosition;
		}

		/// <summary>
		/// Close the bars and release all resources. This will no longer
		/// react to realtime or ticker request, is closing the file.
		/// </summary>
		protected override void _TermBars()
		{
            CloseFile();
			if( bPROCFS != null )
			{
				bPROCFS.Dispose();
			}
			intrval =  null;
			base._TermBars();
		}

		protected override int _ResolveBarReference( CydaRo.SDK.Plugins.IBarReference barRef )
		{
			A.ASCIIBarReference myRef = barRef as A.ASCIIBarReference;
			if ( myRef != null )
			{
				// See if position in BarRef is OK.
				long bufferPosition = myRef.FilePosition;
				int now = myRef.Bar;
				if ( bufferPosition != this.bPROCFS[ now ] )
				{
					// Find what part of the buffer this was taken from
					now = int.MinValue;

					int filled = this.bPROCFS.Filled;

					for ( int i = 0; i < filled; i++ )
					{
						if ( bufferPosition >= this.bPROCFS[ i ] )
						{
							now = i;
							break;
						}
					}
				}
				return now;
			}
			return base._ResolveBarReference( barRef );
		}

		public override void InitializeBars()
		{
			try
			{
                if ( intrval == null )
                {
                    ASCIIDataSource dataSource = this.Provider as ASCIIDataSource;
                    matchType = dataSource.MatchInterval( ref intrval, Interval );
				    if ( matchType == ASCIIMatchType.None )
				    {
					    throw new PSSDKException( PSSDKExceptionCode.IntervalNotAvailable );
				    }
                    UsageStyle = intrval.UsageStyle;
                }

				base.InitializeBars();

				if ( file == null )
				{
					OpenFile();	// Open requested file
				}
			}
			catch ( Exception ex )
			{
				_TermBars();
				CloseFile();
				throw ex;
			}
		}

		/// <summary>
		/// Reads bars from the file into the request. If the requested interval
		/// is built from several native bars, the native bars are read and
		/// aggregated.
		/// </summary>
		/// <param name="request">Bar request being performed.</param>
		/// <param name="readingHistory">Set to <b>true</b> if we read towards older data.</param>
		/// <param name="forward">Set to <b>true</b> to seek to the saved position before reading.</param>
		/// <param name="isReload">Set to <b>true</b> to skip the bar we already have.</param>
		/// <param name="barsToFill">Number of bars to load from file.</param>
		/// <returns>number of bars moved</returns>
		private int LoadData( BarRequest request, bool readingHistory, bool forward, bool isReload, int barsToFill )
		{
            Interval nativeInterval = intrval.Interval;
			Interval wanted = this.Interval;
			int barsToRead = barsToFill;
            int nativeBarsPerBase = wanted.BarsPerBase( nativeInterval );
			bool useAggregation = ( nativeBarsPerBase > 1 );

			if ( useAggregation )
			{	// If we are aggregating we need native number of bars.
				barsToRead *= nativeBarsPerBase;
				request.BaseInterval = nativeInterval;
			}

			if ( forward )
			{
				try
				{
					file.Seek( position, readingHistory );
				}
				catch ( PSSDKException ex )
				{
					if ( ex.Code != PSSDKExceptionCode.BOF ) 
					{
						throw ex;
					}
				}
				catch( EndOfStreamException )
				{
				}
			}

			try
			{
				string line = null;

				if ( isReload ) // Reloading bar we already have. Just load the first bad line.
				{
					line = file.ReadLine( LineBuffer, readingHistory );
					if ( file.Position >= file.FileLength )
					{	// Raed past the end. Don't reload last bar. It isn't done yet.
						return 0;
					}
					isReload = false;
				}

				while ( barsToRead > 0 )
				{
					long now;
					if ( readingHistory )
					{
						line = file.ReadLine( LineBuffer, readingHistory );
						now = file.Position;
					}
					else
					{
						now = file.Position;
						line = file.ReadLine( LineBuffer, readingHistory );
					}
					if ( line == null || now < lastPosition )
					{
						break;
					}
					A.ASCIIBarData barData = new A.ASCIIBarData();
					barData.FilePosition = now;
					intrval.AddBarData( barData, line );
					request.AddBar( barData );
					--barsToRead;
				}
			
				lock ( threadLock )
				{
					scrollingTowardsFront = readingHistory;
					savedEnd = barsToFill;
					barsToFill = MergeBars( request );
				}
			}
			catch
			{	// Just ignore exceptions in this function; no bars are reported.
				barsToFill = 0;
			}
			return barsToFill;
		}

		/// <summary>
		/// Scroll the buffer position series together with the bars.
		/// </summary>
		/// <param name="beginning">Indicates whether we are moving towards the beginning
		/// (<b>true</b>) or end (<b>false</b>).</param>
		/// <param name="barsToCenter">Number of bars to scroll.</param>
		protected override void _ScrollInternalSeries( bool beginning, int barsToCenter )
		{
			if ( barsToCenter > 0 )
			{
				if ( beginning )
				{
					this.bPROCFS.ScrollToBack( barsToCenter );
				}
				else
				{
					this.bPROCFS.ScrollToFront( barsToCenter );
				}
			}
			base._ScrollInternalSeries( beginning, barsToCenter );
		}

		private void CloseFile()
		{
			if ( file != null )
			{	// Close data source
				file.Dispose();
				file = null;
			}
		}

		private void OpenFile()
		{
            string ticker = this.Ticker;
            string dataSpec = intrval.DataSource(ticker);
            if (!File.Exists(dataSpec))
            {
                throw new PSAnalyticsException(PSAnalyticsExceptionCode.DataNotAvailable, ticker);
            }
            file = new App.Interop.BufferedFileReader(dataSpec, FileMode.Open, FileAccess.Read, FileShare.Read, BufferSize);
			if ( file.FileLength <= 0 )	// bail if file size is zero, hence file not found.
			{	// Clean-up and throw error.
				throw new PSAnalyticsException( PSAnalyticsExceptionCode.DataNotAvailable, ticker );
			}

            for (uint headerLines = intrval.HeaderLines; headerLines > 0; --headerLines)
			{	// Read past header lines of data source.
				file.ReadLine( LineBuffer, false );	// Throw-away read
			}
			lastPosition = file.Position;
        }

		public override IBarReference BarReference( int nBar )
		{
			if ( bPROCFS == null || nBar >= bPROCFS.Filled )
			{
				return base.BarReference( nBar );
			}
			return new A.ASCIIBarReference( nBar, DateTime( nBar ), this.bPROCFS[ nBar ] );
		}

		/// <summary>
		/// Set or get the number of filled bars. The base class checks
		/// for a lock, but performs the buffer allocation, so we update BarsFilled
		///  here. Setting then call the base class after.
		/// </summary>
		public override int BarsFilled
		{
			get
			{
				return base.BarsFilled;
			}
			set
			{
				if ( this.bPROCFS != null )
				{
					this.bPROCFS.Filled = value;
				}
				base.BarsFilled = value;
			}
		}

		/// <summary>
		/// Get the size of the specified value within the active Bar Series. Must
		/// be overriden if any other Series were used.
		/// </summary>
		/// <param name="barValue">The Bar Value in question.</param>
		/// <returns>The size of the specified Bar Value.</returns>
		public override int ValueSize( BarValue barValue )
		{
			if ( barValue == BarValue.Offset )
			{
				if ( bPROCFS == null )
				{
					return 0;
				}
				return this.bPROCFS.Filled;
			}
			return base.ValueSize( barValue );
		}
		/// <summary>
		/// Name of lock object used when the worker thread modifies this
		/// object.
		/// </summary>
		/// <value>Name of lock object</value>
		public override string LockName
		{
			get { return Strings.Bars_LockName; }
		}

		/// <summary>
		/// Notification from CydaRo API that the specified attribute has changed
		/// in someway not related to the bar data. Derived Bars objects should
		/// override this function and re-initialize all internal data.
		/// </summary>
		/// <returns>true if object doesn't know about attribute.</returns>
		protected override bool UpdateAttributes()
		{
			bool unknown = base.UpdateAttributes();
			if ( unknown )
			{
				_TermBars();
			}
			return unknown;
		}

        public ASCIIMatchType MatchType
		{
            get { return matchType; }
        }

		/// <summary>
		/// This overriden member stops data from being put into the current bar when
		/// you have too many bars.
		/// </summary>
		/// <param name="request">Request currently being made.</param>
		/// <param name="barsToMerge">Bars to merge into the current bar.</param>
		/// <param name="allocatedBars">Number of allocated bars.</param>
		/// <returns>Number of bars merged.</returns>
		protected override int _MergeBaseBars( BarRequest request, PSList<BarData> barsToMerge, int allocatedBars)
		{
			int barsMerged = base._MergeBaseBars( request, barsToMerge, allocatedBars);

			if ( barsMerged > savedEnd )
			{
				int end;
				if ( scrollingTowardsFront )
				{
					end = savedEnd;
				}
				else
				{
					end = 0;
				}

				int newEnd = barsMerged - savedEnd;
				barsToMerge.RemoveRange( end, newEnd );
				barsMerged = savedEnd;
			}
			return barsMerged;
		}

		/// <summary>
		/// Retrieve a bar by file position and insert it into the proper location
		/// in this Bars object.
		/// </summary>
		/// <param name="request">A request object that contains the reference of the bar
		/// to retrieve.</param>
		/// <returns><b>true</b> on success; <b>false</b> on failure</returns>
		private bool BarScrollBarReference( BarRequest request )
		{
			int left = int.MinValue;
			try
			{
				EnterLock();
				if ( !this.Historical )
				{
					throw new PSSDKException( PSSDKExceptionCode.InvalidOperation );
				}
				A.ASCIIBarReference barRef = request.BarReference as A.ASCIIBarReference;
				int barsToReq = 0;

				try
				{
					InitializeBars();
					long fileEnd = file.FileLength;

					long firstBufferPosition = barRef.FilePosition;

					if ( firstBufferPosition < fileEnd )
					{
                        long firstSeriesPosition = bPROCFS[0];
                        long lastSeriesPosition = (bPROCFS.Filled > 0) ? bPROCFS[bPROCFS.Filled - 1] : -1;

                        if (firstBufferPosition >= firstSeriesPosition && firstBufferPosition <= lastSeriesPosition)
                        {
                            // already loaded
                            left = _ResolveBarReference(barRef);
                        }
                        else
                        {
                            bool backwards = firstBufferPosition > 16384;
                            bool readingHistory = !backwards;
                            position = firstBufferPosition;
                            barsToReq = LoadData(request, backwards, true, readingHistory, TotalBars);
                            if (barsToReq > 0)
                            {
                                left = _ResolveBarReference(barRef);
                            }
                        }
                    }
					else
					{
						throw new PSAnalyticsException( PSAnalyticsExceptionCode.DataNotAvailable, this.Ticker );
					}
				}
				finally
				{
					CloseFile();
				}
			}
			finally
			{
				ExitLock();
			}
			return left != int.MinValue;
		}

		/// <summary>
		/// Processes a request based on bar scrolling type.
		/// </summary>
		/// <param name="request">Gives information about the data we want to get.</param>
		/// <returns><b>true</b>, if successful. Otherwise, <b>false</b> on failure.</returns>
		public override bool ProcessRequest( CydaRo.SDK.Plugins.BarRequest request )
		{
			switch ( request.RequestType )
			{
				case BarRequestType.Scroll:
					return ProcessBarScroll( request );
				case BarRequestType.MoveToReference:
					return BarScrollBarReference( request );
				case BarRequestType.Fill:
					return ProcessBarScroll( request );
				case BarRequestType.ScrollToTime:
					return ScrollBar( request );
				default:
					throw new PSSDKException( PSSDKExceptionCode.NotSupported );
			}
		}

		/// <summary>
		/// Handle requests involving BarScroll enum.
		/// </summary>
		/// <param name="request">Information about the request.</param>
		/// <returns><b>true</b> on success; <b>false</b> on failure</returns>
		private bool ProcessBarScroll( BarRequest request )
		{
			BarScroll action = request.BarScroll;
			int barsFilled = 0;

			try
			{
				EnterLock();

				if ( !this.Historical )
				{
					action = BarScroll.Newest; // Don't let it just replace bars during realtime.
				}

				try
				{
					int totalBars = TotalBars;
					InitializeBars();
                    long fileEnd = file.FileLength;
                    int filled = bPROCFS.Filled;
                    bool readingHistory = false;
                    bool forward = true;
                    bool isReload = false;
                    int barsToRead;
                    switch (action)
                    {
                        case BarScroll.Oldest:
                            if (filled == 0 || this.bPROCFS[filled - 1] > this.lastPosition)
                            {
                                readingHistory = false;
                                position = lastPosition;
                                barsToRead = totalBars;
                            }
                            else
                            {
                                barsToRead = 0;    // No bars to return
                            }
                            break;
                        case BarScroll.Back:
                            if (filled > 0 && this.bPROCFS[filled - 1] > this.lastPosition)
                            {
                                readingHistory = true;
                                position = this.bPROCFS[filled - 1];
                                barsToRead = request.ScrollBars;
                                if (barsToRead > 0)
                                {
                                    if (barsToRead < totalBars)
                                    {
                                        barsToRead = barsToRead;
                                    }
                                    else
                                    {
                                        barsToRead = totalBars;
                                    }
                                }
                                else
                                {
                                    barsToRead = totalBars / 4;
                                }
                            }
                            else
                            {
                                barsToRead = 0;    // No bars to return
                            }
                            break;
                        case BarScroll.Forward:
                            if (filled > 0)
                            {
                                if (file.Position < fileEnd || !IsNewest)
                                {
                                    readingHistory = false;
                                    isReload = true;
                                    position = this.bPROCFS[0];
                                    barsToRead = request.ScrollBars;
                                    if (barsToRead > 0)
                                    {
                                        if (barsToRead < totalBars)
                                        {
                                            barsToRead = barsToRead;
                                        }
                                        else
                                        {
                                            barsToRead = totalBars;
                                        }
                                    }
                                    else
                                    {
                                        barsToRead = totalBars / 4;
                                    }
                                }
                                else
                                {
                                    barsToRead = 0;    // No bars to return
                                }
                            }
                            else
                            {
                                barsToRead = 0;    // No bars to return
                            }
                            break;
                        case BarScroll.Newest:
                            if (filled == 0 || file.Position < fileEnd || !IsNewest)
                            {
                                readingHistory = true;
                                position = fileEnd;
                                barsToRead = totalBars;
                            }
                            else
                            {
                                barsToRead = 0;    // No bars to return
                            }
                            break;
                        default:
                            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
                    }
					barsFilled = barsToRead;
					if ( barsFilled > 0 )
					{
						try
						{
                            barsFilled = LoadData(request, readingHistory, forward, isReload, barsFilled);
						}
						catch ( PSSDKException ex )
						{
							if ( ex.Code != PSSDKExceptionCode.BOF ) 
							{
								throw ex;
							}
							// If this is the case, then we might not have all
							// the bars left to sync too.
							// We just scrolled back off the disk in a big way.
						}
						catch( EndOfStreamException )
						{
						}
					}
				}
				catch ( Exception ex )
				{
									barsFilled = 0;
					throw ex;
				}
				finally
				{
					CloseFile();
				}
			}
			finally
			{
				ExitLock();
			}
			NotifyBarsChanged( action, barsFilled );
			return true;
		}

		/// <summary>
		/// Handle requests to scroll to a given time.
		/// </summary>
		/// <param name="request">Information about the request</param>
		/// <returns><b>True</b> on success; <b>false</b> on failure</returns>
		private bool ScrollBar( BarRequest request )
		{
			DateTime time = request.ScrollTime;
			int barsMoved = 0;
			try
			{
				EnterLock();
				if ( !this.Historical )
				{
					throw new PSSDKException( PSSDKExceptionCode.InvalidOperation );
				}
				try
				{
					if ( this.bPROCFS == null )
					{
						throw new PSSDKException( PSSDKExceptionCode.ObjectInit );
					}

					DateTime myFirstTime = this.DateTime(0);
					if ( myFirstTime == time )
					{
						return true;
					}

					InitializeBars();
					long fileEnd = file.FileLength;
					int totalBars = TotalBars;
					bool backwards = myFirstTime > time;
					bool forward = true;
					bool isReload = !backwards;

					try
					{
						for ( ;; )
						{
							int index = BarIndexForTime( time );
							if ( index != int.MinValue && DateTime( index ) == time )
							{
								break;
							}
							else if ( backwards )
							{	// Let it load more bars below.
								int filled = bPROCFS.Filled;
								position = bPROCFS[ filled-1 ];
								if ( position <= lastPosition )
								{
									break;
								}
							}
							else
							{	// Load data starting from First bar
								position = bPROCFS[0];
							}
							barsMoved = LoadData( request, backwards, forward, isReload, totalBars);
							if ( barsMoved <= 0 )
							{
								break;
							}
						}
					}
					catch ( PSSDKException ex )
					{
						if ( ex.Code != PSSDKExceptionCode.BOF ) 
						{
							throw ex;
						}
						// If this is the case, then we might not have all
						// the bars left to sync too.
						// We just scrolled back off the disk in a big way.
					}
					catch( EndOfStreamException )
					{
					}
				}
				catch ( Exception ex )
				{
					barsMoved = 0;
					throw ex;
				}
				finally
				{
					CloseFile();
				}
			}
			finally
			{
				ExitLock();
			}
			NotifyBarsChanged( BarScroll.Forward, barsMoved );
			return true;
		}
	}
}
