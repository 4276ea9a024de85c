namespace CydaRo.SDK {
    using A;

	/// <summary>
    /// This exception is raised by the CydaRo Software Development Kit (SDK) for exceptional situations that can be handled by the application.
    /// </summary>
    public sealed class PSSDKException : PSException {
		//-----------------------------------------------------------------------------------------
        //--- Public.

        /// <exclude />
        public PSSDKException(PSSDKExceptionCode code)
			: base() {
            _code = code;
        }

		/// <exclude />
        public PSSDKException(PSSDKExceptionCode code, string sParam)
			: base(sParam) {
            _code = code;
        }

		/// <exclude />
        public PSSDKException(PSSDKExceptionCode code, string sParam, string sParam2)
			: base(sParam, sParam2) {
            _code = code;
        }

		/// <exclude />
        public PSSDKException(PSSDKExceptionCode code, System.Exception inner)
			: base(inner) {
            _code = code;
        }

		/// <exclude />
        public PSSDKException(PSSDKExceptionCode code, string sParam, System.Exception inner)
			: base(sParam, inner) {
            _code = code;
        }

		/// <exclude />
        public PSSDKException(PSSDKExceptionCode code, string sParam, string sParam2, System.Exception inner)
			: base(sParam, sParam2, inner) {
            _code = code;
        }

        //-----------------------------------------------------------------------------------------
        //--- Public utility methods.

        /// <exclude />
        public static string GetMessageFormat(PSSDKExceptionCode code) {
            switch (code) {
            case PSSDKExceptionCode.None:                       return OM.sErrorNone;
            case PSSDKExceptionCode.Aborted:                    return OM.sErrorAborted;
            case PSSDKExceptionCode.AccountNotAllowed:          return OM.sErrorAccountNotAllowed;
            case PSSDKExceptionCode.CantCopy:                   return OM.sErrorCantCopy;
            case PSSDKExceptionCode.CantPaste:                  return OM.sErrorCantPaste;
            case PSSDKExceptionCode.CircularReference:          return OM.sErrorCircularReference;
            case PSSDKExceptionCode.FieldFormat:                return OM.sErrorFieldFormat;
            case PSSDKExceptionCode.FileAccessDenied:           return OM.sErrorFileAccessDenied;
            case PSSDKExceptionCode.FileBadPath:                return OM.sErrorFileBadPath;
            case PSSDKExceptionCode.FileBadSeek:                return OM.sErrorFileBadSeek;
            case PSSDKExceptionCode.FileDirFull:                return OM.sErrorFileDirFull;
            case PSSDKExceptionCode.FileDiskFull:               return OM.sErrorFileDiskFull;
            case PSSDKExceptionCode.FileEndOf:                  return OM.sErrorFileEndOf;
            case PSSDKExceptionCode.FileFormat:                 return OM.sErrorFileFormat;
            case PSSDKExceptionCode.FileGeneric:                return OM.sErrorFileGeneric;
            case PSSDKExceptionCode.FileHardIO:                 return OM.sErrorFileHardIO;
            case PSSDKExceptionCode.FileInvalid:                return OM.sErrorFileInvalid;
            case PSSDKExceptionCode.FileLockViolation:          return OM.sErrorFileLockViolation;
            case PSSDKExceptionCode.FileNotFound:               return OM.sErrorFileNotFound;
            case PSSDKExceptionCode.FileOpen:                   return OM.sErrorFileOpen;
            case PSSDKExceptionCode.FileRead:                   return OM.sErrorFileRead;
            case PSSDKExceptionCode.FileRemoveDir:              return OM.sErrorFileRemoveDir;
            case PSSDKExceptionCode.FileShareViolation:         return OM.sErrorFileShareViolation;
            case PSSDKExceptionCode.FileTooManyOpen:            return OM.sErrorFileTooManyOpen;
            case PSSDKExceptionCode.Generic:                    return OM.sErrorGeneric;
            case PSSDKExceptionCode.InsufficientFunds:          return OM.sErrorInsufficientFunds;
            case PSSDKExceptionCode.IntervalNotAvailable:       return OM.sErrorIntervalNotAvailable;
            case PSSDKExceptionCode.InvalidCellLink:            return OM.sErrorInvalidCellLink;
            case PSSDKExceptionCode.InvalidDataLink:            return OM.sErrorInvalidDataLink;
            case PSSDKExceptionCode.InvalidIndex:               return OM.sErrorInvalidIndex;
            case PSSDKExceptionCode.InvalidLogin:               return OM.sErrorInvalidLogin;
            case PSSDKExceptionCode.InvalidObject:              return OM.sErrorInvalidObject;
            case PSSDKExceptionCode.InvalidOperation:           return OM.sErrorInvalidOperation;
            case PSSDKExceptionCode.InvalidOrder:               return OM.sErrorInvalidOrder;
            case PSSDKExceptionCode.InvalidParameter:           return OM.sErrorInvalidParameter;
            case PSSDKExceptionCode.InvalidPlugin:              return OM.sErrorInvalidPlugin;
            case PSSDKExceptionCode.InvalidPluginItem:          return OM.sErrorInvalidPluginItem;
            case PSSDKExceptionCode.InvalidPosition:            return OM.sErrorInvalidPosition;
            case PSSDKExceptionCode.InvalidProperty:            return OM.sErrorInvalidProperty;
            case PSSDKExceptionCode.InvalidString:              return OM.sErrorInvalidString;
            case PSSDKExceptionCode.InvalidType:                return OM.sErrorInvalidType;
            case PSSDKExceptionCode.InvalidValue:               return OM.sErrorInvalidValue;
            case PSSDKExceptionCode.InvalidValueLength:         return OM.sErrorInvalidValueLength;
            case PSSDKExceptionCode.InvalidVersion:             return OM.sErrorInvalidVersion;
            case PSSDKExceptionCode.LibraryFunctionNotFound:    return OM.sErrorLibraryFunctionNotFound;
            case PSSDKExceptionCode.LibraryNotFound:            return OM.sErrorLibraryNotFound;
            case PSSDKExceptionCode.LockTimeout:                return OM.sErrorLockTimeout;
            case PSSDKExceptionCode.MissingAccount:             return OM.sErrorMissingAccount;
            case PSSDKExceptionCode.MissingOrder:               return OM.sErrorMissingOrder;
            case PSSDKExceptionCode.MissingMarket:              return OM.sErrorMissingMarket;
            case PSSDKExceptionCode.MissingPortfolio:           return OM.sErrorMissingPortfolio;
            case PSSDKExceptionCode.MissingPosition:            return OM.sErrorMissingPosition;
            case PSSDKExceptionCode.MissingTrade:               return OM.sErrorMissingTrade;
            case PSSDKExceptionCode.NameNotUnique:              return OM.sErrorNameNotUnique;
            case PSSDKExceptionCode.NameReserved:               return OM.sErrorNameReserved;
            case PSSDKExceptionCode.NoPluginsFound:             return OM.sErrorNoPluginsFound;
            case PSSDKExceptionCode.NotSupported:               return OM.sErrorNotSupported;
            case PSSDKExceptionCode.NoWindowsDirectory:         return OM.sErrorNoWindowsDirectory;
            case PSSDKExceptionCode.ObjectInit:                 return OM.sErrorObjectInit;
            case PSSDKExceptionCode.ParameterRange:             return OM.sErrorParameterRange;
            case PSSDKExceptionCode.PluginNotFound:             return OM.sErrorPluginNotFound;
            case PSSDKExceptionCode.PropertyRange:              return OM.sErrorPropertyRange;
            case PSSDKExceptionCode.ProviderConnect:            return OM.sErrorProviderConnect;
            case PSSDKExceptionCode.ReadOnlyProperty:           return OM.sErrorReadOnlyProperty;
            case PSSDKExceptionCode.TradeNotAllowed:            return OM.sErrorTradeNotAllowed;
            case PSSDKExceptionCode.Unknown:                    return OM.sErrorUnknown;
            case PSSDKExceptionCode.UnknownFormat:              return OM.sErrorUnknownFormat;
            case PSSDKExceptionCode.UnknownProperty:            return OM.sErrorUnknownProperty;
            case PSSDKExceptionCode.ArgumentError:               return OM.sErrorArgumentError;
            case PSSDKExceptionCode.BOF:                         return OM.sErrorBOF;
            case PSSDKExceptionCode.DataOverrun:                 return OM.sErrorDataOverrun;
            case PSSDKExceptionCode.Disabled:                    return OM.sErrorDisabled;
            case PSSDKExceptionCode.InternalError:               return OM.sErrorInternalError;
            case PSSDKExceptionCode.InvalidFileFormat:           return OM.sErrorInvalidFileFormat;
            case PSSDKExceptionCode.NotImplemented:              return OM.sErrorNotImplemented;
            case PSSDKExceptionCode.OutOfRange:                  return OM.sErrorOutOfRange;
            case PSSDKExceptionCode.ParseError:                  return OM.sErrorParseError;
            case PSSDKExceptionCode.RootTypeMismatch:            return OM.sErrorRootTypeMismatch;
            case PSSDKExceptionCode.TableColumnsNotImplemented:  return OM.sErrorTableColumnsNotImplemented;
            case PSSDKExceptionCode.TypeNotCreated:              return OM.sErrorTypeNotCreated;
            case PSSDKExceptionCode.UnknownError:                return OM.sErrorUnknownError;
            case PSSDKExceptionCode.UnsupportedType:             return OM.sErrorUnsupportedType;
            case PSSDKExceptionCode.BadArgument:                 return OM.sErrorBadArgument;
            case PSSDKExceptionCode.BadEnum:                     return OM.sErrorBadEnum;
            case PSSDKExceptionCode.BadStreaming:                return OM.sErrorBadStreaming;
            case PSSDKExceptionCode.BarTime1:                    return OM.sErrorBarTime1;
            case PSSDKExceptionCode.CannotSetTitleProperty:      return OM.sErrorCannotSetTitleProperty;
            case PSSDKExceptionCode.ChartNotInitialized:         return OM.sErrorChartNotInitialized;
            case PSSDKExceptionCode.Factory:                     return OM.sErrorFactory;
            case PSSDKExceptionCode.IndexedObjectNotFound:       return OM.sErrorIndexedObjectNotFound;
            case PSSDKExceptionCode.InvalidArchive:              return OM.sErrorInvalidArchive;
            case PSSDKExceptionCode.InvalidPropertyType:         return OM.sErrorInvalidPropertyType;
            case PSSDKExceptionCode.InvalidPropertyValue:        return OM.sErrorInvalidPropertyValue;
            case PSSDKExceptionCode.NoThreadData:                return OM.sErrorNoThreadData;
            case PSSDKExceptionCode.SideNotSupport:              return OM.sErrorSideNotSupport;
            case PSSDKExceptionCode.Undo:                        return OM.sErrorUndo;
            case PSSDKExceptionCode.UnexpectedCondition:         return OM.sErrorUnexpectedCondition;
            case PSSDKExceptionCode.ValidationError:             return OM.sErrorValidationError;
            case PSSDKExceptionCode.X:                           return OM.sErrorX;
            case PSSDKExceptionCode.CellHasNoContainerInfo:      return OM.sErrorCellHasNoContainerInfo;
            case PSSDKExceptionCode.CellSizeTypeError:           return OM.sErrorCellSizeTypeError;
            case PSSDKExceptionCode.CellTableObjectStructure:    return OM.sErrorCellTableObjectStructure;
            case PSSDKExceptionCode.HierarchyException:          return OM.sErrorHierarchyException;
            case PSSDKExceptionCode.NullPointerException:        return OM.sErrorNullPointerException;
            case PSSDKExceptionCode.Font:                        return OM.sErrorFont;
            default: throw new PSSDKException(PSSDKExceptionCode.InvalidType);
            } // switch
        } // GetMessageFormat

        //-----------------------------------------------------------------------------------------
        //--- Public properties.

        /// <summary>
        /// Returns the exception code.
        /// </summary>
        public PSSDKExceptionCode Code { get { return _code; } }

        //-----------------------------------------------------------------------------------------
        //--- Public utility methods.

        /// <summary>
        /// Returns True if the code of a CydaRo SDK exception is PSSDKExceptionCode.Aborted.
        /// </summary>
        public static bool IsAborted(System.Exception exception) {
            PSSDKException pssdkException = exception as PSSDKException;
            return ((pssdkException != null) && (pssdkException.Code == PSSDKExceptionCode.Aborted));
        }

        public override string Message {
            get {
                string message = GetMessageFormat(_code);

                switch (_code) {
                case PSSDKExceptionCode.FileBadPath:
                case PSSDKExceptionCode.FileNotFound:
                case PSSDKExceptionCode.LibraryNotFound:
                case PSSDKExceptionCode.NameNotUnique:
                case PSSDKExceptionCode.NameReserved:
                case PSSDKExceptionCode.ProviderConnect:
                    return GetMessage(message);

                case PSSDKExceptionCode.LibraryFunctionNotFound:
                case PSSDKExceptionCode.PluginNotFound:
                case PSSDKExceptionCode.UnknownProperty:
                    return GetMessage2(message);

                case PSSDKExceptionCode.PropertyRange:
                    return message;

                default:
                    return message;
                } // switch
            } // get Message
        } // Message

        //-----------------------------------------------------------------------------------------

        // Data
        PSSDKExceptionCode _code;
    } // PSSDKException
} // CydaRo.SDK
