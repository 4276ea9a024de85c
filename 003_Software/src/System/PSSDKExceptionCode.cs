using System;

namespace CydaRo.SDK
{
	/// <summary>
	/// Indicates identification of an SDK exception.
	/// </summary>
	public enum PSSDKExceptionCode
	{
		/// <summary>
		/// An undefined error code.
		/// </summary>
		None,
		/// <summary>
		/// The operation was aborted by the user.
		/// </summary>
		Aborted,
		/// <summary>
		/// Account not allowed.
		/// </summary>
		AccountNotAllowed,
		/// <summary>
		/// Cant copy.
		/// </summary>
		CantCopy,
		/// <summary>
		/// Cant paste.
		/// </summary>
		CantPaste,
		/// <summary>
		/// Circular reference.
		/// </summary>
		CircularReference,
		/// <summary>
		/// Field format.
		/// </summary>
		FieldFormat,
		/// <summary>
		/// File access denied.
		/// </summary>
		FileAccessDenied,
		/// <summary>
		/// File bad path.
		/// </summary>
		FileBadPath,
		/// <summary>
		/// File bad seek.
		/// </summary>
		FileBadSeek,
		/// <summary>
		/// File dir full.
		/// </summary>
		FileDirFull,
		/// <summary>
		/// File disk full.
		/// </summary>
		FileDiskFull,
		/// <summary>
		/// File end of.
		/// </summary>
		FileEndOf,
		/// <summary>
		/// File format.
		/// </summary>
		FileFormat,
		/// <summary>
		/// File generic.
		/// </summary>
		FileGeneric,
		/// <summary>
		/// File hard I O.
		/// </summary>
		FileHardIO,
		/// <summary>
		/// File invalid.
		/// </summary>
		FileInvalid,
		/// <summary>
		/// File lock violation.
		/// </summary>
		FileLockViolation,
		/// <summary>
		/// File not found.
		/// </summary>
		FileNotFound,
		/// <summary>
		/// File open.
		/// </summary>
		FileOpen,
		/// <summary>
		/// File read.
		/// </summary>
		FileRead,
		/// <summary>
		/// File remove dir.
		/// </summary>
		FileRemoveDir,
		/// <summary>
		/// File share violation.
		/// </summary>
		FileShareViolation,
		/// <summary>
		/// File too many open.
		/// </summary>
		FileTooManyOpen,
		/// <summary>
		/// Generic.
		/// </summary>
		Generic,
		/// <summary>
		/// Insufficient funds.
		/// </summary>
		InsufficientFunds,
		/// <summary>
		/// Interval not available.
		/// </summary>
		IntervalNotAvailable,
		/// <summary>
		/// Invalid cell link.
		/// </summary>
		InvalidCellLink,
		/// <summary>
		/// Invalid data link.
		/// </summary>
		InvalidDataLink,
		/// <summary>
		/// Invalid index.
		/// </summary>
		InvalidIndex,
		/// <summary>
		/// Invalid login.
		/// </summary>
		InvalidLogin,
		/// <summary>
		/// Invalid object.
		/// </summary>
		InvalidObject,
		/// <summary>
		/// Invalid operation.
		/// </summary>
		InvalidOperation,
		/// <summary>
		/// Invalid order.
		/// </summary>
		InvalidOrder,
		/// <summary>
		/// Invalid parameter.
		/// </summary>
		InvalidParameter,
		/// <summary>
		/// Invalid plugin.
		/// </summary>
		InvalidPlugin,
		/// <summary>
		/// Invalid plugin item.
		/// </summary>
		InvalidPluginItem,
		/// <summary>
		/// Invalid position.
		/// </summary>
		InvalidPosition,
		/// <summary>
		/// Invalid property.
		/// </summary>
		InvalidProperty,
		/// <summary>
		/// Invalid string.
		/// </summary>
		InvalidString,
		/// <summary>
		/// Invalid type.
		/// </summary>
		InvalidType,
		/// <summary>
		/// Invalid value.
		/// </summary>
		InvalidValue,
		/// <summary>
		/// Invalid value length.
		/// </summary>
		InvalidValueLength,
		/// <summary>
		/// Invalid version.
		/// </summary>
		InvalidVersion,
		/// <summary>
		/// Library function not found.
		/// </summary>
		LibraryFunctionNotFound,
		/// <summary>
		/// Library not found.
		/// </summary>
		LibraryNotFound,
		/// <summary>
		/// Lock timeout.
		/// </summary>
		LockTimeout,
		/// <summary>
		/// Missing account.
		/// </summary>
		MissingAccount,
		/// <summary>
		/// Missing order.
		/// </summary>
		MissingOrder,
		/// <summary>
		/// Missing market.
		/// </summary>
		MissingMarket,
		/// <summary>
		/// Missing portfolio.
		/// </summary>
		MissingPortfolio,
		/// <summary>
		/// Missing position.
		/// </summary>
		MissingPosition,
		/// <summary>
		/// Missing trade.
		/// </summary>
		MissingTrade,
		/// <summary>
		/// Name not unique.
		/// </summary>
		NameNotUnique,
		/// <summary>
		/// Name reserved.
		/// </summary>
		NameReserved,
		/// <summary>
		/// No plugins found.
		/// </summary>
		NoPluginsFound,
		/// <summary>
		/// Not supported.
		/// </summary>
		NotSupported,
		/// <summary>
		/// No windows directory.
		/// </summary>
		NoWindowsDirectory,
		/// <summary>
		/// Object init.
		/// </summary>
		ObjectInit,
		/// <summary>
		/// Parameter range.
		/// </summary>
		ParameterRange,
		/// <summary>
		/// Plugin not found.
		/// </summary>
		PluginNotFound,
		/// <summary>
		/// Property range.
		/// </summary>
		PropertyRange,
		/// <summary>
		/// Provider connect.
		/// </summary>
		ProviderConnect,
		/// <summary>
		/// Read only property.
		/// </summary>
		ReadOnlyProperty,
		/// <summary>
		/// Trade not allowed.
		/// </summary>
		TradeNotAllowed,
		/// <summary>
		/// Unknown.
		/// </summary>
		Unknown,
		/// <summary>
		/// Unknown format.
		/// </summary>
		UnknownFormat,
		/// <summary>
		/// Unknown property.
		/// </summary>
		UnknownProperty,
		/// <summary>
		/// Argument error.
		/// </summary>
		ArgumentError,
		/// <summary>
		/// Beginning of file.
		/// </summary>
		BOF,
		/// <summary>
		/// Data overrun.
		/// </summary>
		DataOverrun,
		/// <summary>
		/// Disabled.
		/// </summary>
		Disabled,
		/// <summary>
		/// Internal error.
		/// </summary>
		InternalError,
		/// <summary>
		/// Invalid file format.
		/// </summary>
		InvalidFileFormat,
		/// <summary>
		/// Not implemented.
		/// </summary>
		NotImplemented,
		/// <summary>
		/// Out of range.
		/// </summary>
		OutOfRange,
		/// <summary>
		/// Parse error.
		/// </summary>
		ParseError,
		/// <summary>
		/// Root type mismatch.
		/// </summary>
		RootTypeMismatch,
		/// <summary>
		/// Table columns not implemented.
		/// </summary>
		TableColumnsNotImplemented,
		/// <summary>
		/// Type not created.
		/// </summary>
		TypeNotCreated,
		/// <summary>
		/// Unknown error.
		/// </summary>
		UnknownError,
		/// <summary>
		/// Unsupported type.
		/// </summary>
		UnsupportedType,
		/// <summary>
		/// Bad argument.
		/// </summary>
		BadArgument,
		/// <summary>
		/// Bad enumeration value.
		/// </summary>
		BadEnum,
		/// <summary>
		/// Bad streaming.
		/// </summary>
		BadStreaming,
		/// <summary>
		/// Bar time interval must have a scale of one.
		/// </summary>
		BarTime1,
		/// <summary>
		/// Title property cannot be set.
		/// </summary>
		CannotSetTitleProperty,
		/// <summary>
		/// Chart not initialized.
		/// </summary>
		ChartNotInitialized,
		/// <summary>
		/// Object not created by its factory.
		/// </summary>
		Factory,
		/// <summary>
		/// Indexed object not found.
		/// </summary>
		IndexedObjectNotFound,
		/// <summary>
		/// Invalid archive.
		/// </summary>
		InvalidArchive,
		/// <summary>
		/// Invalid property type.
		/// </summary>
		InvalidPropertyType,
		/// <summary>
		/// Invalid property value.
		/// </summary>
		InvalidPropertyValue,
		/// <summary>
		/// No thread data.
		/// </summary>
		NoThreadData,
		/// <summary>
		/// Side not supported.
		/// </summary>
		SideNotSupport,
		/// <summary>
		/// Undo failed.
		/// </summary>
		Undo,
		/// <summary>
		/// Unexpected condition.
		/// </summary>
		UnexpectedCondition,
		/// <summary>
		/// Validation error.
		/// </summary>
		ValidationError,
		/// <summary>
		/// Unexpected axis style.
		/// </summary>
		X,
		/// <summary>
		/// The cell table keeps its own container info.
		/// </summary>
		CellHasNoContainerInfo,
		/// <summary>
		/// Unknown cell size type.
		/// </summary>
		CellSizeTypeError,
		/// <summary>
		/// The cell table's node structure is broken.
		/// </summary>
		CellTableObjectStructure,
		/// <summary>
		/// A node's children do not fit its type.
		/// </summary>
		HierarchyException,
		/// <summary>
		/// A null object was given.
		/// </summary>
		NullPointerException,
		/// <summary>
		/// A font could not be loaded.
		/// </summary>
		Font,
	}
}
