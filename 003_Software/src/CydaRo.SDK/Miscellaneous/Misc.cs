/*
 * Provides two static helper classes. PSTimeSpan treats two TimeSpan values, Disabled and
 * TimeSpan.MinValue, as "no value" markers, and its arithmetic, averaging, formatting and clamping
 * skip them instead of computing with them. PSReflection caches Type objects for common types and
 * wraps reflection. Each typed getter or setter looks up a property by name and type, then calls
 * GetValue or SetValue. A missing property raises a PSSDKException with code UnknownProperty.
 */
using System;
using System.Drawing;
using System.Xml.Schema;

using CydaRo.SDK;
using System.Reflection;

namespace CydaRo.SDK
{
	public static class PSTimeSpan
	{
		/// <summary>
		/// The static constructor sets this to minus one day, hour, minute and second, a span of
		/// -1.01:01:01. Every method here checks it alongside TimeSpan.MinValue.
		/// </summary>
		public static readonly TimeSpan		Disabled;
		public const string					MinValueString = "-10675199.02:48:05.4775808";		//	TimeSpan.MinValue.ToString();
		public const string					ZeroValueString = "-9223372036854775808";			//	TimeSpan.MinValue.Ticks.ToString();

		static PSTimeSpan()
		{
			Disabled = new TimeSpan(-1, -1, -1, -1);
		}

		/// <summary>
		/// Invalid operands count as absent. Two valid spans add normally, one valid span is
		/// returned unchanged, and two invalid ones give Zero rather than a marker. For example,
		/// Add(00:00:05, Disabled) returns 00:00:05. The + operator throws OverflowException if the
		/// sum leaves TimeSpan's range.
		/// </summary>
		public static TimeSpan Add(TimeSpan timLeft, TimeSpan timRight)
		{
			if (timLeft != PSTimeSpan.Disabled && timLeft != TimeSpan.MinValue)
			{
				if (timRight != PSTimeSpan.Disabled && timRight != TimeSpan.MinValue)
				{
					return timLeft + timRight;
				}
				else
				{
					return timLeft;
				}
			}
			else
			{
				if (timRight != PSTimeSpan.Disabled && timRight != TimeSpan.MinValue)
				{
					return timRight;
				}
				else
				{
					return TimeSpan.Zero;
				}
			}
		}

		/// <summary>
		/// Divides the tick count by dTimes, and the cast truncates toward zero. For example,
		/// 00:00:10 (100,000,000 ticks) over 3 gives 33,333,333 ticks, or 00:00:03.3333333. Unlike
		/// Add, an invalid span or a zero divisor yields TimeSpan.MinValue, so the result stays
		/// marked invalid.
		/// </summary>
		public static TimeSpan Average(TimeSpan tim, double dTimes)
		{
			if (tim != PSTimeSpan.Disabled && tim != TimeSpan.MinValue)
			{
				if (dTimes != 0.0)
				{
					long		ticks = (long)((double)tim.Ticks / dTimes);
					return TimeSpan.FromTicks(ticks);
				}
				else
				{
					return TimeSpan.MinValue;
				}
			}
			else
			{
				return TimeSpan.MinValue;
			}
		}

		/// <summary>
		/// Valid spans use TimeSpan's default text, and either marker returns
		/// PSString.NotAvailable.
		/// </summary>
		public static string Format(TimeSpan tim)
		{
			if (tim != PSTimeSpan.Disabled && tim != TimeSpan.MinValue)
			{
				return tim.ToString();
			}

			return PSString.NotAvailable;
		}

		/// <summary>
		/// Converts at 10,000,000 ticks per second and rounds any fractional tick up with
		/// Math.Ceiling. So 0.00000001 s becomes 1 tick, while -0.00000001 s becomes 0.
		/// </summary>
		public static TimeSpan FromSeconds(double dSeconds)
		{
			long		ticks = (long)Math.Ceiling(dSeconds * (double)(10 * 1000 * 1000));
			return new TimeSpan(ticks);
		}

		public static bool IsValid(TimeSpan tim)
		{
			return tim != PSTimeSpan.Disabled && tim != TimeSpan.MinValue;
		}

		/// <summary>
		/// Maps either marker to Zero, so callers can sum or display a value without checking it
		/// first.
		/// </summary>
		public static TimeSpan Safe(TimeSpan tim)
		{
			if (tim != PSTimeSpan.Disabled && tim != TimeSpan.MinValue)
				return tim;

			return TimeSpan.Zero;
		}

		/// <summary>
		/// Follows Add, treating an invalid operand as absent. For example, Disabled minus 00:00:05
		/// gives -00:00:05 through Negate, and two invalid operands give Zero.
		/// </summary>
		public static TimeSpan Subtract(TimeSpan timLeft, TimeSpan timRight)
		{
			if (timLeft != PSTimeSpan.Disabled && timLeft != TimeSpan.MinValue)
			{
				if (timRight != PSTimeSpan.Disabled && timRight != TimeSpan.MinValue)
				{
					return timLeft - timRight;
				}
				else
				{
					return timLeft;
				}
			}
			else
			{
				if (timRight != PSTimeSpan.Disabled && timRight != TimeSpan.MinValue)
				{
					return timRight.Negate();
				}
				else
				{
					return TimeSpan.Zero;
				}
			}
		}
	} // PSTimeSpan

	//	The PSReflection class provides convenient APIs to reflection that
	//	reduce a template call to a single actual call.
	public static class PSReflection
	{
		/// <summary>
		/// The static constructor fills these fields. The typed getters and setters then pass them
		/// to Type.GetProperty as the required property type.
		/// </summary>
		public static Type			BoolType;
		public static Type			ByteArrayType;
		public static Type			ByteType;
		public static Type			ColorType;
		public static Type			DateTimeType;
		public static Type			DoubleType;
		public static Type			FloatType;
		public static Type			IntType;
		public static Type			LongType;
		public static Type			ShortType;
		public static Type			StringType;
		public static Type			TimeSpanType;
		public static Type			UIntType;
		public static Type			ULongType;
		public static Type			UShortType;

		static PSReflection()
		{
			BoolType = typeof(bool);
			ByteArrayType = typeof(byte[]);
			ByteType = typeof(byte);
			ColorType = typeof(Color);
			DateTimeType = typeof(DateTime);
			DoubleType = typeof(double);
			FloatType = typeof(float);
			IntType = typeof(int);
			LongType = typeof(long);
			ShortType = typeof(short);
			StringType = typeof(string);
			TimeSpanType = typeof(System.TimeSpan);
			UIntType = typeof(uint);
			ULongType = typeof(ulong);
			UShortType = typeof(ushort);
		}

		/// <summary>
		/// Delegates to PSReflectorFactory.NewInstance. If a TargetInvocationException escapes, its
		/// inner exception is rethrown, so callers see the constructor's own error rather than the
		/// reflection wrapper.
		/// </summary>
		public static object CreateInstance(Type type)
		{
			try
			{
				return PSReflectorFactory.NewInstance(type);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		/// <summary>
		/// Activator.CreateInstance picks the constructor that matches args. As above, a
		/// TargetInvocationException is replaced by its inner exception.
		/// </summary>
		public static object CreateInstance(Type type, object[] args)
		{
			try
			{
				return Activator.CreateInstance(type, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		/// <summary>
		/// Resolves the property on the runtime type of o, with T as the required property type. A
		/// wrong name or type raises UnknownProperty. Because GetType is called on o, o must be
		/// non-null.
		/// </summary>
		public static T GetProperty<T>(object o, string sProperty)
		{
			Type		type = o.GetType();
			PropertyInfo info = type.GetProperty(sProperty, typeof(T));

			if (info == null)
				throw new PSSDKException(PSSDKExceptionCode.UnknownProperty, sProperty, type.ToString());

			return (T)info.GetValue(o, null);
		}

		/// <summary>
		/// Takes the type explicitly, so o is never dereferenced here. A null o is passed straight
		/// to GetValue, which reads static properties.
		/// </summary>
		public static T GetProperty<T>(object o, Type oType, string sProperty)
		{
			PropertyInfo info = oType.GetProperty(sProperty, typeof(T));

			if (info == null)
				throw new PSSDKException(PSSDKExceptionCode.UnknownProperty, sProperty, oType.ToString());

			return (T)info.GetValue(o, null);
		}

		/// <summary>
		/// Keeps the lookup type tType apart from the cast type T. The typed getters below pass
		/// matching pairs from the cached fields, and for value types the unboxing cast needs T to
		/// match the property type exactly.
		/// </summary>
		public static T GetProperty<T>(object o, Type oType, Type tType, string sProperty)
		{
			PropertyInfo info = oType.GetProperty(sProperty, tType);

			if (info == null)
				throw new PSSDKException(PSSDKExceptionCode.UnknownProperty, sProperty, oType.ToString());

			return (T)info.GetValue(o, null);
		}

		/// <summary>
		/// Each typed getter below forwards to the three-type overload with its cached Type field.
		/// </summary>
		public static bool GetBoolProperty(object o, Type oType, string sProperty)
		{
			return GetProperty<bool>(o, oType, BoolType, sProperty);
		}

		public static byte[] GetByteArrayProperty(object o, Type oType, string sProperty)
		{
			return GetProperty<byte[]>(o, oType, ByteArrayType, sProperty);
		}

		public static byte GetByteProperty(object o, Type oType, string sProperty)
		{
			return GetProperty<byte>(o, oType, ByteType, sProperty);
		}

		public static Color GetColorProperty(object o, Type oType, string sProperty)
		{
			return GetProperty<Color>(o, oType, ColorType, sProperty);
		}

		public static DateTime GetDateTimeProperty(object o, Type oType, string sProperty)
		{
			return GetProperty<DateTime>(o, oType, DateTimeType, sProperty);
		}

		public static double GetDoubleProperty(object o, Type oType, string sProperty)
		{
			return GetProperty<double>(o, oType, DoubleType, sProperty);
		}
		    
		public static float GetFloatProperty(object o, Type oType, string sProperty)
		{
			return GetProperty<float>(o, oType, FloatType, sProperty);
		}
		    
		public static int GetIntProperty(object o, Type oType, string sProperty)
		{
			return GetProperty<int>(o, oType, IntType, sProperty);
		}
		    
		public static long GetLongProperty(object o, Type oType, string sProperty)
		{
			return GetProperty<long>(o, oType, LongType, sProperty);
		}

		public static short GetShortProperty(object o, Type oType, string sProperty)
		{
			return GetProperty<short>(o, oType, ShortType, sProperty);
		}
		    
		public static string GetStringProperty(object o, Type oType, string sProperty)
		{
			return GetProperty<string>(o, oType, StringType, sProperty);
		}
		    
		public static TimeSpan GetTimeSpanProperty(object o, Type oType, string sProperty)
		{
			return GetProperty<TimeSpan>(o, oType, TimeSpanType, sProperty);
		}
		    
		public static uint GetUIntProperty(object o, Type oType, string sProperty)
		{
			return GetProperty<uint>(o, oType, UIntType, sProperty);
		}
		    
		public static ulong GetULongProperty(object o, Type oType, string sProperty)
		{
			return GetProperty<ulong>(o, oType, ULongType, sProperty);
		}
		    
		public static ushort GetUShortProperty(object o, Type oType, string sProperty)
		{
			return GetProperty<ushort>(o, oType, UShortType, sProperty);
		}

		/// <summary>
		/// Mirrors GetProperty&lt;T&gt;: it resolves the property on o's runtime type with T as the
		/// property type, then writes through PropertyInfo.SetValue. An unknown name or mismatched
		/// type raises UnknownProperty before anything is written.
		/// </summary>
		public static void SetProperty<T>(object o, string sProperty, T value)
		{
			Type		type = o.GetType();
			PropertyInfo info = type.GetProperty(sProperty, typeof(T));

			if (info == null)
				throw new PSSDKException(PSSDKExceptionCode.UnknownProperty, sProperty, type.ToString());

			info.SetValue(o, value, null);
		}

		public static void SetProperty<T>(object o, Type oType, string sProperty, T value)
		{
			PropertyInfo info = oType.GetProperty(sProperty, typeof(T));

			if (info == null)
				throw new PSSDKException(PSSDKExceptionCode.UnknownProperty, sProperty, oType.ToString());

			info.SetValue(o, value, null);
		}

		/// <summary>
		/// The lookup uses tType, while the value arrives as T. SetValue boxes the value, and it
		/// must be assignable to the property type.
		/// </summary>
		public static void SetProperty<T>(object o, Type oType, Type tType, string sProperty, T value)
		{
			PropertyInfo info = oType.GetProperty(sProperty, tType);

			if (info == null)
				throw new PSSDKException(PSSDKExceptionCode.UnknownProperty, sProperty, oType.ToString());

			info.SetValue(o, value, null);
		}
		
		/// <summary>
		/// Each typed setter below forwards to the three-type overload with its matching cached
		/// Type.
		/// </summary>
		public static void SetBoolProperty(object o, Type oType, string sProperty, bool bValue)
		{
			SetProperty<bool>(o, oType, PSReflection.BoolType, sProperty, bValue);
		}
		    
		public static void SetByteArrayProperty(object o, Type oType, string sProperty, byte[] abyValue)
		{
			SetProperty<byte[]>(o, oType, PSReflection.ByteArrayType, sProperty, abyValue);
		}
		    
		public static void SetByteProperty(object o, Type oType, string sProperty, byte byValue)
		{
			SetProperty<byte>(o, oType, PSReflection.ByteType, sProperty, byValue);
		}
		    
		public static void SetColorProperty(object o, Type oType, string sProperty, Color clrValue)
		{
			SetProperty<Color>(o, oType,PSReflection.ColorType, sProperty, clrValue);
		}
		    
		public static void SetDateTimeProperty(object o, Type oType, string sProperty, DateTime timValue)
		{
			SetProperty<DateTime>(o, oType, PSReflection.DateTimeType, sProperty, timValue);
		}
		    
		public static void SetDoubleProperty(object o, Type oType, string sProperty, double dValue)
		{
			SetProperty<double>(o, oType, PSReflection.DoubleType, sProperty, dValue);
		}
		    
		public static void SetFloatProperty(object o, Type oType, string sProperty, float fValue)
		{
			SetProperty<float>(o, oType, PSReflection.FloatType, sProperty, fValue);
		}
		    
		public static void SetIntProperty(object o, Type oType, string sProperty, int nValue)
		{
			SetProperty<int>(o, oType, PSReflection.IntType, sProperty, nValue);
		}
		    
		public static void SetLongProperty(object o, Type oType, string sProperty, long lValue)
		{
			SetProperty<long>(o, oType, PSReflection.LongType, sProperty, lValue);
		}

		public static void SetShortProperty(object o, Type oType, string sProperty, short nValue)
		{
			SetProperty<short>(o, oType, PSReflection.ShortType, sProperty, nValue);
		}
		    
		public static void SetStringProperty(object o, Type oType, string sProperty, string sValue)
		{
			SetProperty<string>(o, oType, PSReflection.StringType, sProperty, sValue);
		}
		    
		public static void SetTimeSpanProperty(object o, Type oType, string sProperty, TimeSpan timValue)
		{
			SetProperty<TimeSpan>(o, oType, PSReflection.TimeSpanType, sProperty, timValue);
		}
		    
		public static void SetUIntProperty(object o, Type oType, string sProperty, uint uValue)
		{
			SetProperty<uint>(o, oType, PSReflection.UIntType, sProperty, uValue);
		}
		    
		public static void SetULongProperty(object o, Type oType, string sProperty, ulong ulValue)
		{
			SetProperty<ulong>(o, oType, PSReflection.ULongType, sProperty, ulValue);
		}
		    
		public static void SetUShortProperty(object o, Type oType, string sProperty, ushort uValue)
		{
			SetProperty<ushort>(o, oType, PSReflection.UShortType, sProperty, uValue);
		}
	} // PSReflection
} // CydaRo.SDK
