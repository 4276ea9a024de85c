using System;
using CydaRo.SDK;

namespace App.Interop
{
	/// <summary>
	/// Represents a primitive class or structure supported by the CydaRo SDK
	/// </summary>
	public class DataDescriptor
	{
		/// <summary>
		/// Size value of data whose length varies.
		/// </summary>
		public const int VariableLength = -1;
		/// <summary>
		/// Size value of data whose length is not specified.
		/// </summary>
		public const int UnspecifiedLength = -1;

		private DataKind typeCode;
		private int arrayLength;
		private string typeName;
		private int memberSize;

		/// <summary>
		/// Initializes a new instance of the <see cref="DataDescriptor"/> class to the given type code.
		/// </summary>
		/// <param name="typeCode">The <see cref="DataKind"/> of the type.</param>
		/// <param name="typeName">The name of the type.</param>
		public DataDescriptor(DataKind typeCode, string typeName)
		{
			this.typeCode = typeCode;
			this.arrayLength = 1;
			this.typeName = typeName;
			this.memberSize = this.InferSize();
		}

		/// <param name="typeCode">The type code of this member.</param>
		/// <param name="typeName">The name of the type of this member.</param>
		/// <param name="arrayLength">The length of the array, only used if this is a primitive array type code.</param>
		public DataDescriptor(DataKind typeCode, string typeName, int arrayLength)
		{
			this.typeCode = typeCode;
			this.arrayLength = arrayLength;
			this.typeName = typeName;
			this.memberSize = InferSize();
		}

		/// <summary>
		/// Infers the size of this type in bytes.
		/// </summary>
		/// <returns>The size of this member in bytes.</returns>
		private int InferSize()
		{
			switch(typeCode)
			{
				case DataKind.Boolean: // 1 byte
					return 1;
				case DataKind.Char: // given length
					return this.arrayLength;
				case DataKind.Single: // 4 bytes
					return 4;
				case DataKind.Double: // 8 bytes
					return 8;
				case DataKind.Decimal: // 8 bytes
					return 8;
				case DataKind.SByte: // given length
					return this.arrayLength;
				case DataKind.Int32: // 4 bytes
					return 4;
				case DataKind.Int64: // 8 bytes
					return 8;
				case DataKind.Int16: // 2 bytes
					return 2;
				case DataKind.UInt32: // 4 bytes
					return 4;
				case DataKind.String: // String size is undetermined.
					return -1;
				case DataKind.DateTime: // 8 bytes
					return 8;
				case DataKind.Point: // 4 bytes
					return 4;
				case DataKind.TimeSpan: // 8 bytes
					return 8;
				case DataKind.UInt16: // 2 bytes
					return 2;
				case DataKind.Color: // 4 bytes, packed
					return 4;
				default:
					throw new PSSDKException(PSSDKExceptionCode.InternalError);
			}
		}

		/// <summary>
		/// Gets the type of this <see cref="DataDescriptor"/>.
		/// </summary>
		/// <value>The type of this <see cref="DataDescriptor"/>.</value>
		public DataKind TypeCode
		{
			get
			{
				return typeCode;
			}
		}

		/// <summary>
		/// Gets the array length of this <see cref="DataDescriptor"/>.
		/// </summary>
		/// <value>The array length of this <see cref="DataDescriptor"/>.</value>
		public int DeclaredSize
		{
			get
			{
				return arrayLength;
			}
		}

		/// <summary>
		/// Gets the size of this <see cref="DataDescriptor"/>.
		/// </summary>
		/// <value>The size of this <see cref="DataDescriptor"/>.</value>
		public int ComputedSize
		{
			get { return memberSize; }
		}

		/// <summary>
		/// Gets the name of the type. This property is intended to be used with the <see cref="System.Reflection.Assembly"/> class.
		/// </summary>
		/// <value>The name of the type.</value>
		public string TypeName
		{
			get
			{
				return typeName;
			}
		}
	}
}
