/*
 * Holds the root of a tree of named objects, creates and edits them by registered object type, and
 * stores them as one serialized file per object under a library folder. Loading reads a system
 * folder first and then a user folder. A user file replaces the system object of the same type and
 * name, and a folder named after a group's file holds that group's children. Saving writes
 * modified objects into the user folder, then moves user files that no longer have a matching
 * object into a deleted folder. A type table, filled by the constructor and indexed by ObjectType,
 * drives object creation, type names and images, and ObjectAdded and ObjectRemoved fire when
 * children are inserted or removed through this class.
 */
using System;
using System.IO;

using System.Windows.Forms;
using System.Drawing;
using CydaRo.Client.Objects;

using SdkObjects = CydaRo.SDK.Objects;
using SdkMessages = CydaRo.SDK.Messages;
using SdkPlugins = CydaRo.SDK.Plugins;

namespace A {
    public class ObjectLibrary : CydaRo.Client.Objects.NamedGroup, SdkObjects.IObjectLibrary {
        /// <summary>
        /// One slot per ObjectType value, sized to MaxType. Types the constructor did not register
        /// stay null, and GetImageIndex and GetObjectTypeName fall back to None and an empty string
        /// for them.
        /// </summary>
        private CydaRo.Client.Objects.ObjectTypeInfo[] objectTypes;
        /// <summary>
        /// Root path from which GetFolder derives the system, user and deleted folders. It is empty
        /// with the parameterless constructor, in which case Path.Combine yields the subfolder
        /// names alone, relative to the current directory.
        /// </summary>
        private string libraryFolder;

        private EventHandler<NamedObjectEventArgs> objectAdded;
        private EventHandler<NamedObjectEventArgs> objectRemoved;

        public ObjectLibrary() : this(string.Empty) {
        }

        /// <summary>
        /// Which types can later be created depends on what is registered here: Library and Group
        /// are always present, and the rest only when ClientEnvironment reports the matching client
        /// type.
        /// </summary>
        public ObjectLibrary(string folder) {
            libraryFolder = string.Empty;
            this.objectTypes = new CydaRo.Client.Objects.ObjectTypeInfo[(uint)SdkObjects.ObjectType.MaxType];
            libraryFolder = folder;
            Name = DefaultName;
            Description = string.Empty;

            // Library and Group use the five-argument overload, so they carry both a closed and an
            // open group image; every other type gets ObjectImage.None as its group image.
            RegisterType(SdkObjects.ObjectType.Library, IH.sObjectLibrary, typeof(ObjectLibrary), ObjectImage.Group, ObjectImage.OpenGroup);
            RegisterType(SdkObjects.ObjectType.Group, IH.sGroup, typeof(CydaRo.Client.Objects.GroupObject), ObjectImage.Group, ObjectImage.OpenGroup);

            if (ClientEnvironment.HasClientType(CydaRo.Client.ClientType.AnalyticObjects)) {
                RegisterType(SdkObjects.ObjectType.Value, IH.sValue, typeof(CydaRo.Client.Objects.ValueObject), ObjectImage.Value);
                RegisterType(SdkObjects.ObjectType.Screen, IH.sScreen, typeof(CydaRo.Client.Objects.ScreenObject), ObjectImage.Screen);
                RegisterType(SdkObjects.ObjectType.Signal, IH.sSignal, typeof(CydaRo.Client.Objects.SignalObject), ObjectImage.Signal);
            }
            if (ClientEnvironment.HasClientType(CydaRo.Client.ClientType.GeneralObjects)) {
                RegisterType(SdkObjects.ObjectType.Provider, IH.sProvider, typeof(CydaRo.Client.Objects.ProviderObject), ObjectImage.Provider);
                RegisterType(SdkObjects.ObjectType.SymbolList, IH.sSymbolList, typeof(CydaRo.Client.Objects.SymbolListObject), ObjectImage.SymbolList);
            }
            ClientEnvironment.HasClientType(CydaRo.Client.ClientType.CellObjects);
            if (ClientEnvironment.HasClientType(CydaRo.Client.ClientType.TradingObjects)) {
                RegisterType(SdkObjects.ObjectType.Market, IH.sMarket, typeof(CydaRo.Client.Objects.MarketObject), ObjectImage.Market);
            }
            if (ClientEnvironment.HasClientType(CydaRo.Client.ClientType.WorkspaceObjects)) {
                // Cell is registered under the workspace client type, together with Window and
                // Workspace.
                RegisterType(SdkObjects.ObjectType.Cell, IH.sCell, typeof(CydaRo.Client.Objects.CellObject), ObjectImage.Cell);
                RegisterType(SdkObjects.ObjectType.Window, IH.sWindow, typeof(CydaRo.Client.Objects.WindowObject), ObjectImage.Window);
                RegisterType(SdkObjects.ObjectType.Workspace, IH.sWorkspace, typeof(CydaRo.Client.Objects.WorkspaceObject), ObjectImage.Workspace);
            }
        }

        /// <summary>
        /// Looks up the registered System.Type and builds a bare instance by reflection; the as
        /// cast yields null if the registered type is not a NamedObject. CreateObject is what
        /// attaches library, parent, name and list position.
        /// </summary>
        internal CydaRo.Client.Objects.NamedObject NewObject(SdkObjects.ObjectType objectType) {
            CydaRo.Client.Objects.ObjectTypeInfo e = GetTypeInfo(objectType);
            return CydaRo.SDK.PSReflection.CreateInstance(e.Type) as CydaRo.Client.Objects.NamedObject;
        }

        public event EventHandler<NamedObjectEventArgs> ObjectAdded {
            add { objectAdded += value; }
            remove { objectAdded -= value; }
        }

        public event EventHandler<NamedObjectEventArgs> ObjectRemoved {
            add { objectRemoved += value; }
            remove { objectRemoved -= value; }
        }

        /// <summary>
        /// IsObjectUsed is answered by this object's IsObjectUsed with the shared TrueResult, or
        /// null otherwise. Every other code is offered to the children in list order, and the first
        /// non-null result ends the loop, so later children never see that message.
        /// </summary>
        public override SdkMessages.MessageResult OnMessage(SdkMessages.MessageCode code, SdkMessages.MessageArgs m) {
            SdkMessages.MessageResult result = null;

            switch (code) {
            case SdkMessages.MessageCode.IsObjectUsed:
                SdkMessages.IsObjectUsedMessageArgs usedArgs = m as SdkMessages.IsObjectUsedMessageArgs;

                SdkObjects.INamedObject obj = usedArgs.Object as SdkObjects.INamedObject;
                if (IsObjectUsed(obj, usedArgs.ActiveOnly)) {
                    result = CydaRo.SDK.PSSDK.TrueResult;
                }

                break;

            default:
                NamedObjectList children = Children;
                int count = children.Count;

                for (int pos = 0; pos < count; pos++) {
                    SdkMessages.IMessageHandler handler = children[pos];

                    if (handler != null) {
                        result = handler.OnMessage(code, m);

                        if (result != null) {
                            break;
                        }
                    }
                }

                break;
            }
            return result;
        }

        /// <summary>
        /// Type infos are released only when base disposal reports success: each non-null slot is
        /// disposed and cleared, then the table reference is dropped.
        /// </summary>
        protected override bool PerformDisposeOperation() {
            bool result = base.PerformDisposeOperation();

            if (result && objectTypes != null) {
                for (int index = 0; index < objectTypes.Length; index++) {
                    CydaRo.Client.Objects.ObjectTypeInfo typeInfo = objectTypes[index];

                    if (typeInfo != null) {
                        typeInfo.Dispose();
                        objectTypes[index] = null;
                    }
                }
                objectTypes = null;
            }
            return result;
        }

        /// <summary>
        /// Stores by the enum's integer value, so registering the same type again replaces the
        /// earlier entry.
        /// </summary>
        private void RegisterType(SdkObjects.ObjectType objectType, string name, System.Type type, ObjectImage imageIndex, ObjectImage groupImageIndex) {
            this.objectTypes[(uint)(int)objectType] = new CydaRo.Client.Objects.ObjectTypeInfo(objectType, name, type, imageIndex, groupImageIndex);
        }

        private void RegisterType(SdkObjects.ObjectType objectType, string name, System.Type type, ObjectImage imageIndex) {
            this.objectTypes[(uint)(int)objectType] = new CydaRo.Client.Objects.ObjectTypeInfo(objectType, name, type, imageIndex, ObjectImage.None);
        }

        /// <summary>
        /// The target list is the parent group's children when parent is a NamedGroup. It is the
        /// root list when parent is not a group and sName is non-null, and null when both are
        /// absent. With a null list, the object is built and named but not inserted and no
        /// ObjectAdded fires; CreateFromObject relies on this.
        /// </summary>
        public SdkObjects.INamedObject CreateObject(SdkObjects.INamedObject parent, SdkObjects.ObjectType objectType, string sName) {
            CydaRo.Client.Objects.NamedGroup parentGroup = parent as CydaRo.Client.Objects.NamedGroup;
            NamedObjectList children;

            if (parentGroup != null) {
                children = parentGroup.Children;
            } else if (sName != null) {
                children = Children;
            } else {
                children = null;
            }

            // The duplicate check runs only within the target list, and a hit throws NameNotUnique
            // before any object is built.
            if (!string.IsNullOrEmpty(sName)) {
                CydaRo.Client.Objects.NamedObject existingObj = children.Find(SdkObjects.ObjectType.Named, sName);

                if (existingObj != null) {
                    throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.NameNotUnique, sName);
                }
            }

            CydaRo.Client.Objects.NamedObject newObject = NewObject(objectType);
            newObject.Library = this;
            // Parent becomes null when parent was not a group, even though the object then goes
            // into the root list.
            newObject.Parent = parentGroup;
            // Clear also runs for a Library type here, whose override throws NotSupported.
            newObject.Clear();

            // Default naming tries DefaultName, then appends a counter starting at 2. If
            // DefaultName is "Value" and both "Value" and "Value 2" exist, the loop tries "Value
            // 2", finds it, and settles on "Value 3". Without a target list the first candidate is
            // kept unchecked.
            if (string.IsNullOrEmpty(sName)) {
                newObject.Name = newObject.DefaultName;
                for (int n = 2; children != null && children.Find(SdkObjects.ObjectType.Named, newObject.Name) != null; n++) {
                    newObject.Name = newObject.DefaultName + " " + n;
                }
            } else {
                newObject.Name = sName;
            }
            if (children != null) {
                children.Insert(newObject, null);
                OnObjectAdded(new NamedObjectEventArgs(newObject));
            }

            return newObject;
        }

        /// <summary>
        /// Builds a detached object of the source's type; the null parent and null name keep it out
        /// of every list. It copies the source via LoadFrom with false, renames it, and only then
        /// inserts it under parent through InsertObject, so ObjectAdded fires once with the
        /// finished copy. sNewName is not checked against existing names here.
        /// </summary>
        public SdkObjects.INamedObject CreateFromObject(SdkObjects.INamedObject parent, SdkObjects.INamedObject namedObject, string sNewName) {
            CydaRo.Client.Objects.NamedObject obj = CreateObject(null, namedObject.ObjectType, null) as CydaRo.Client.Objects.NamedObject;
            obj.LoadFrom(namedObject, false);
            obj.Name = sNewName;
            InsertObject(parent, obj, null);

            return obj;
        }

        /// <summary>
        /// An undo scope opens before the editor runs and is finished in finally with the outcome,
        /// so an exception or a cancelled edit finishes it with false. The editor plugin is
        /// disposed on every path. Only an accepted edit marks the object and the SDK as modified
        /// and broadcasts ObjectChanged.
        /// </summary>
        public bool EditObject(Control parent, SdkObjects.INamedObject namedObject, string sMenuText, bool bTotal) {
            bool result = false;
            
            CydaRo.SDK.Plugins.ObjectEditPlugin editPlugin = null;
            CydaRo.SDK.Undo.ObjectUndo undo = null;  

            try {
                undo = CydaRo.SDK.Undo.ObjectUndo.Start((CydaRo.SDK.Objects.ISettableObject)namedObject, (CydaRo.SDK.Undo.IUndoParent)CydaRo.SDK.PSSDK.PluginHost, sMenuText, bTotal, false);

                CydaRo.Client.PluginManager plugMgr = CydaRo.SDK.PSSDK.PluginManager as CydaRo.Client.PluginManager;
                editPlugin = plugMgr.GetNewPlugin((SdkPlugins.IPluginParent)null, 0, 0, SdkPlugins.PluginItems.ObjectEditor, CydaRo.SDK.TypeStyles.Full) as CydaRo.SDK.Plugins.ObjectEditPlugin;

                // A missing editor, or one that is not an ObjectEditPlugin, throws NotSupported;
                // the finally block still finishes the undo with false.
                if (editPlugin == null) {
                    throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.NotSupported);
                }
                if (editPlugin.Edit(parent, namedObject)) {
                    CydaRo.Client.Objects.NamedObject obj = namedObject as CydaRo.Client.Objects.NamedObject;
                    obj.Modified = true;
                    CydaRo.SDK.PSSDK.Modified = true;
                    CydaRo.SDK.PSSDK.BroadcastMessage(SdkMessages.MessageCode.ObjectChanged, new CydaRo.SDK.Messages.ObjectChangedMessageArgs(namedObject, true));

                    result = true;
                }
            } finally {
                if (undo != null) {
                    undo.Finish(result, true);
                }
                if (editPlugin != null) {
                    editPlugin.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// Walks the whole tree depth-first from the root list; ForEachChild decides how groups and
        /// ObjectType.Named are handled.
        /// </summary>
        public void ForEachObject(SdkObjects.ObjectType objectType, bool bAllowGroups, Action<SdkObjects.INamedObject> action) {
            ForEachChild(Children, objectType, bAllowGroups, action);
        }

        /// <summary>
        /// First tries the SDK's configured default name for the type, accepting that object only
        /// if typeStyles allows its instance style. Otherwise it returns the first allowed object
        /// of that type in depth-first order, or null. That fallback never returns a group, since
        /// FindObject is called with bAllowGroups false.
        /// </summary>
        public SdkObjects.INamedObject GetDefaultObject(SdkObjects.ObjectType objectType, CydaRo.SDK.TypeStyles typeStyles) {
            string sDefaultName = CydaRo.SDK.PSSDK.GetDefaultObjectName(objectType, typeStyles);

            if (!string.IsNullOrEmpty(sDefaultName)) {
                SdkObjects.INamedObject obj = GetObject(objectType, sDefaultName);

                if (obj != null && typeStyles.IsStyleAllowed(obj.InstanceStyle)) {
                    return obj;
                }
            }
            SdkObjects.INamedObject match = FindObject(Children, objectType, typeStyles, false);

            if (match != null) {
                return match;
            }
            return null;
        }

        public Bitmap GetObjectTypeImage(SdkObjects.ObjectType objectType) {
            // objectType is checked against MaxType before the type table is indexed. The method
            // returns null for unregistered types and for types registered without an image.
            if (objectType < SdkObjects.ObjectType.MaxType) {
                ObjectImage imageIndex = GetImageIndex(objectType);

                if (imageIndex != ObjectImage.None) {
                    return ObjectImages.GetImage(imageIndex);
                }
            }
            return null;
        }

        /// <summary>
        /// Casts the SDK interfaces to client types. A parent that is not a NamedGroup becomes
        /// null, so the object lands in the root list.
        /// </summary>
        public void InsertObject(SdkObjects.INamedObject parentGroup, SdkObjects.INamedObject namedObject, SdkObjects.INamedObject nextObject) {
            InsertChild(parentGroup as CydaRo.Client.Objects.NamedGroup, namedObject as CydaRo.Client.Objects.NamedObject, nextObject as CydaRo.Client.Objects.NamedObject);
        }

        public Size ObjectImageSize {
            get {
                return ObjectImages.ImageSize;
            }
        }

        public bool PickObject(Control parent, SdkObjects.ObjectRef objectRef, SdkObjects.PickObjectType pickObjectType) {
            // All four supported pick kinds open the same ObjectRebindView editor on objectRef.
            // The pick kind only chooses between that editor and an InvalidParameter exception.
            switch (pickObjectType) {
            case SdkObjects.PickObjectType.Choose:
            case SdkObjects.PickObjectType.New:
            case SdkObjects.PickObjectType.SaveAs:
            case SdkObjects.PickObjectType.SaveTo: {
                return CydaRo.Com.CydaroUI.ObjectRebindView.Edit(parent, objectRef);
            }
            default:
                throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.InvalidParameter);
            }
        }

        /// <summary>
        /// Same cast rule as InsertObject: a non-group parent means the root list.
        /// </summary>
        public void RemoveObject(SdkObjects.INamedObject parentGroup, SdkObjects.INamedObject namedObject) {
            RemoveChild(parentGroup as CydaRo.Client.Objects.NamedGroup, namedObject as CydaRo.Client.Objects.NamedObject);
        }

        /// <summary>
        /// Order matters here. Modified objects are written to the user folder first, so
        /// MoveDeletedObjects then finds their files and moves only files and folders whose objects
        /// are gone. Nothing is written to the system folder.
        /// </summary>
        public void SaveObjects() {
            string sysFolder = GetFolder(LibraryFolder.Deleted);
            string userFolder = GetFolder(LibraryFolder.User);
            NamedObjectList children = Children;
            SaveModified(children, userFolder, string.Empty);
            MoveDeletedObjects(children, userFolder, sysFolder);
        }

        public override void Clear() {
            throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.NotSupported);
        }

        public override void Copy(object o, bool bSet, bool bTotal) {
            base.Copy(o, bSet, bTotal);
        }

        /// <summary>
        /// A missing folder or an empty match returns quietly, and any exception during the scan is
        /// swallowed, so a bad folder leaves the tree partly loaded with no message. Each file's
        /// name and subFolder are handed to AC.A, and LoadFile receives the result as fileName,
        /// which it combines with rootFolder.
        /// </summary>
        private void LoadFolder(object parent, NamedObjectList children, string rootFolder, string subFolder, bool isUser) {
            try {
                string folderPath = Path.Combine(rootFolder, subFolder);
                string searchPattern = DK.A(1477) + FileExtension;

                if (!Directory.Exists(folderPath)) {
                    return;
                }
                string[] fileList = Directory.GetFiles(folderPath, searchPattern, SearchOption.TopDirectoryOnly);

                if (fileList.Length == 0) {
                    return;
                }
                foreach (string file in fileList) {
                    string fileName = AC.A(subFolder, Path.GetFileName(file));
                    LoadFile(parent, children, rootFolder, fileName, isUser);
                }
            } catch {
            }
        }

        private void LoadFile(object parent, NamedObjectList children, string rootFolder, string fileName, bool isUser) {
            try {
                // The full file path minus its extension, e.g. root\Sub\G plus the extension gives
                // root\Sub\G, the folder that may hold a group's children.
                string childFolderPath = Path.ChangeExtension(Path.Combine(rootFolder, fileName), null);
                bool isDirectory = Directory.Exists(childFolderPath);
                bool isModified = false;

                CydaRo.Client.Objects.NamedObject obj = LoadObject(rootFolder, fileName, out isModified) as CydaRo.Client.Objects.NamedObject;

                if (obj != null) {
                    obj.Parent = parent;

                    // A group whose folder is missing has the path passed to AC.A and is then
                    // treated as having one. A non-group ignores any folder with the same name.
                    if (obj.Group) {
                        if (!isDirectory) {
                            AC.A(childFolderPath);
                            isDirectory = true;
                        }
                    } else {
                        isDirectory = false;
                    }
                    // User pass: a new name is inserted at the end of the list. A system object of
                    // the same type and name is handed to Insert as the position and then removed,
                    // so the user object takes its place and keeps it as SystemObject. Any other
                    // clash is logged as not unique, and the file and its folder are skipped.
                    if (isUser) {
                        string name = obj.Name;
                        SdkObjects.ObjectType objectType = obj.ObjectType;
                        CydaRo.Client.Objects.NamedObject objSys = children.Find(objectType, name);

                        if (objSys == null) {
                            children.Insert(obj, (CydaRo.Client.Objects.NamedObject)null);
                        } else if (objSys.System && objSys.ObjectType == objectType) {
                            children.Insert(obj, objSys);
                            children.Remove(objSys);
                            obj.SystemObject = objSys;
                        } else {
                            CydaRo.SDK.PSSDK.AddMessage(string.Format(IH.sObjectNotUnique, name), Path.ChangeExtension(fileName, null), (CydaRo.SDK.MessageLog.MessageStyle.Error | CydaRo.SDK.MessageLog.MessageStyle.ObjectLibrary));
                            return;
                        }
                        // Loaded user objects are marked non-system, and Modified follows the
                        // serializer's change flag, so a file that deserialized with changes is
                        // rewritten by the next SaveObjects.
                        obj.System = false;
                        obj.Modified = isModified;
                    } else {
                        // System pass: the object is always inserted and marked System. A changed
                        // deserialization is only reported as an error, and Modified is not set.
                        children.Insert(obj, (CydaRo.Client.Objects.NamedObject)null);
                        obj.System = true;

                        if (isModified) {
                            CydaRo.SDK.PSSDK.AddMessage(string.Format(IH.sObjectLoadModified, obj.Name), Path.ChangeExtension(fileName, null), (CydaRo.SDK.MessageLog.MessageStyle.Error | CydaRo.SDK.MessageLog.MessageStyle.ObjectLibrary));
                        }
                    }
                    if (isDirectory) {
                        // Recursion passes the relative path (fileName without its extension), so
                        // nested file names stay relative to rootFolder.
                        childFolderPath = Path.ChangeExtension(fileName, null);
                        LoadFolder(obj, obj.Children, rootFolder, childFolderPath, isUser);
                    }
                }
            } catch {
            }
        }

        /// <summary>
        /// Builds a loading status message and delegates with ignoreBadParameters false. The catch
        /// must assign modified because an out parameter has to be set on every return path; it
        /// also logs the error against the file name without its extension.
        /// </summary>
        public object LoadObject(string folder, string fileName, out bool modified) {
            object loaded = null;

            try {
                string msg = IH.sLoadingObjectPrefix + Path.ChangeExtension(fileName, null) + CydaRo.SDK.PSString.Ellipses;
                loaded = LoadObject(folder, fileName, out modified, msg, false);
            } catch (Exception ex) {
                modified = false;
                CydaRo.SDK.PSSDK.AddMessage(ex.Message, Path.ChangeExtension(fileName, null), (CydaRo.SDK.MessageLog.MessageStyle.Error | CydaRo.SDK.MessageLog.MessageStyle.ObjectLibrary));
            }
            return loaded;
        }

        /// <summary>
        /// Returns null when the file does not exist or reading fails, and modified stays false
        /// then. On success, modified comes from the static SerializationChanged flag after this
        /// Read, and a NamedObject result is attached to this library.
        /// </summary>
        public object LoadObject(string folder, string fileName, out bool modified, string statusText, bool ignoreBadParameters) {
            object obj = null;
            string path = string.Empty;

            modified = false;

            try {
                CydaRo.SDK.PSSDK.ShowStatus(statusText);
                path = Path.Combine(folder, fileName);

                if (File.Exists(path)) {
                    // Reading and SaveObject both give the serializer the application name and the
                    // SDK version from FileVersion.
                    App.Interop.XmlGraphSerializer args = new App.Interop.XmlGraphSerializer(typeof(object), CydaRo.SDK.PSSDK.ApplicationName, FileVersion);
                    obj = ObjectFile.Read(path, typeof(object), args);

                    CydaRo.Client.Objects.NamedObject namedObj = obj as CydaRo.Client.Objects.NamedObject;

                    if (namedObj != null) {
                        namedObj.Library = this;
                    }
                    modified = App.Interop.XmlGraphSerializer.SerializationChanged;
                }
            } catch (Exception ex) {
                CydaRo.SDK.PSSDKException sx = ex as CydaRo.SDK.PSSDKException;

                // With ignoreBadParameters set, only PSSDKExceptions with code InvalidParameter
                // are silenced, and every other failure is logged. path is still empty if
                // Path.Combine itself threw, so the message falls back to fileName.
                if (!ignoreBadParameters || sx == null || sx.Code != CydaRo.SDK.PSSDKExceptionCode.InvalidParameter) {
                    if (string.IsNullOrEmpty(path)) {
                        path = fileName;
                    }
                    string sName = Path.ChangeExtension(path, null);
                    CydaRo.SDK.PSSDK.AddMessage(ex.Message, sName, (CydaRo.SDK.MessageLog.MessageStyle.Error | CydaRo.SDK.MessageLog.MessageStyle.ObjectLibrary));
                }
            }
            return obj;
        }

        /// <summary>
        /// The system folder is loaded first, then the user folder, into the same root list.
        /// LoadFile's user branch depends on this order to find and replace system objects of the
        /// same type and name.
        /// </summary>
        public void LoadObjects() {
            NamedObjectList children = Children;
            string sysFolder = GetFolder(LibraryFolder.System);
            string userFolder = GetFolder(LibraryFolder.User);

            LoadFolder(null, children, sysFolder, string.Empty, false);
            LoadFolder(null, children, userFolder, string.Empty, true);
        }

        /// <summary>
        /// Every folder is derived from libraryFolder; an unknown LibraryFolder value throws
        /// InvalidParameter.
        /// </summary>
        public string GetFolder(LibraryFolder folder) {
            switch (folder) {
            case LibraryFolder.Deleted:
                return Path.Combine(libraryFolder, IH.sDeletedFolder);
            case LibraryFolder.Root:
                return libraryFolder;
            case LibraryFolder.System:
                return Path.Combine(libraryFolder, IH.sSystemFolder);
            case LibraryFolder.User:
                return Path.Combine(libraryFolder, IH.sUserFolder);
            default:
                throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.InvalidParameter);
            }
        }

        /// <summary>
        /// Moves the matching top-level files one by one through MoveFile, so existing targets are
        /// overwritten, and recurses into each file's same-named subfolder. The source folder is
        /// deleted non-recursively only when every move succeeded. Directory.Delete with false
        /// throws on a non-empty folder, e.g. one still holding a file outside the pattern; the
        /// outer catch then returns false while the moved files stay moved.
        /// </summary>
        public bool MoveFolder(string sourceFolder, string targetFolder) {
            if (!Directory.Exists(sourceFolder)) {
                return false;
            }
            bool result = true;

            try {
                AC.A(targetFolder);
                string[] fileArray = Directory.GetFiles(sourceFolder, DK.A(1480), SearchOption.TopDirectoryOnly);

                if (fileArray.Length > 0) {
                    foreach (string sFileA in fileArray) {
                        // A failing file only marks the result false; the remaining files are
                        // still moved.
                        try {
                            string sFileB = Path.Combine(targetFolder, Path.GetFileName(sFileA));
                            MoveFile(sFileA, sFileB);

                            string sFolderName = Path.GetFileNameWithoutExtension(sFileA);
                            string sFolderA = Path.Combine(sourceFolder, sFolderName);

                            if (Directory.Exists(sFolderA)) {
                                string sFolderB = Path.Combine(targetFolder, sFolderName);

                                if (!MoveFolder(sFolderA, sFolderB)) {
                                    result = false;
                                }
                            }
                        } catch {
                            result = false;
                        }
                    }
                }
                if (result) {
                    Directory.Delete(sourceFolder, false);
                }
            } catch {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Compares the files in folder with one level of the object list and moves each file
        /// without a matching object into deletedFolder. It then handles the same-named subfolder
        /// of each file. It does nothing when folder is missing, PSSDK.IsActive() is false or no
        /// files match, and all exceptions are swallowed.
        /// </summary>
        public void MoveDeletedObjects(NamedObjectList objects, string folder, string deletedFolder) {
            try {
                if (!Directory.Exists(folder)) {
                    return;
                }
                if (!CydaRo.SDK.PSSDK.IsActive()) {
                    return;
                }
                string[] fileList;

                string searchPattern = DK.A(1477) + FileExtension;
                fileList = Directory.GetFiles(folder, searchPattern, SearchOption.TopDirectoryOnly);

                if (fileList.Length == 0) {
                    return;
                }
                NamedObjectList children = null;
                CydaRo.Client.Objects.NamedObject obj = null;
                string sName = string.Empty;
                string sNewFile = string.Empty;
                string sSubFolder = string.Empty;
                int count = objects.Count;

                CydaRo.Client.Objects.NamedObject curObj;
                int pos;

                foreach (string sFile in fileList) {
                    obj = null;
                    sName = Path.GetFileNameWithoutExtension(sFile);

                    for (pos = 0; pos < count; pos++) {
                        curObj = objects[pos];

                        // Names match ignoring case, but a case-only match counts only when no
                        // file with the object's exact name exists. Example: object Alpha, with
                        // files alpha and Alpha both present. The alpha file matches ignoring
                        // case, but the exact Alpha file is in fileList, so alpha is moved to
                        // deletedFolder. The IndexOf lookup needs Path.Combine(folder, ...) to
                        // produce the same string form that GetFiles returned.
                        if (string.Compare(sName, curObj.Name, true) == 0 && (sName == curObj.Name || Array.IndexOf(fileList, Path.Combine(folder, curObj.Name + FileExtension)) < 0)) {
                            obj = curObj;
                            break;
                        }
                    }
                    if (obj == null) {
                        AC.A(deletedFolder);
                        sNewFile = Path.Combine(deletedFolder, Path.GetFileName(sFile));
                        MoveFile(sFile, sNewFile);
                    }
                    // The subfolder is handled even when its file was just moved, so a group's
                    // folder follows its file. A matched object with non-null Children is recursed
                    // into. With no matched object, or null Children, the whole subfolder moves
                    // via MoveFolder.
                    sSubFolder = Path.Combine(folder, sName);

                    if (Directory.Exists(sSubFolder)) {
                        sNewFile = Path.Combine(deletedFolder, sName);
                        children = (obj != null) ? obj.Children : null;

                        if (children != null) {
                            MoveDeletedObjects(children, sSubFolder, sNewFile);
                        } else {
                            MoveFolder(sSubFolder, sNewFile);
                        }
                    }
                }
            } catch {
            }
        }

        /// <summary>
        /// Depth-first, and the first hit wins. A group is returned itself only when bAllowGroups
        /// is set and its style is allowed; otherwise its children are searched before the next
        /// sibling. A non-group matches when objectType is Named or equals its type, and typeStyles
        /// allows its InstanceStyle. Group entries are cast to NamedGroup to reach their children.
        /// </summary>
        private CydaRo.SDK.Objects.INamedObject FindObject(NamedObjectList objects, CydaRo.SDK.Objects.ObjectType objectType, CydaRo.SDK.TypeStyles typeStyles, bool bAllowGroups) {
            NamedObjectList children;
            CydaRo.Client.Objects.NamedGroup childGroup;
            CydaRo.SDK.Objects.INamedObject curObject;

            int count = objects.Count;
            for (int i = 0; i < count; i++) {
                curObject = objects[i];
                if (curObject.Group) {
                    if (bAllowGroups && typeStyles.IsStyleAllowed(curObject.InstanceStyle)) {
                        return curObject;
                    }
                    childGroup = curObject as CydaRo.Client.Objects.NamedGroup;

                    children = childGroup.Children;
                    curObject = FindObject(children, objectType, typeStyles, bAllowGroups);

                    if (curObject != null) {
                        return curObject;
                    }
                } else if (objectType == SdkObjects.ObjectType.Named || objectType == curObject.ObjectType) {
                    if (typeStyles.IsStyleAllowed(curObject.InstanceStyle)) {
                        return curObject;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same traversal as FindObject, but it never stops early. With bAllowGroups, a group is
        /// passed to action before its children. Groups are always descended into and are never
        /// compared with objectType.
        /// </summary>
        private void ForEachChild(NamedObjectList objects, SdkObjects.ObjectType objectType, bool bAllowGroups, Action<SdkObjects.INamedObject> action) {
            NamedObjectList children;
            CydaRo.Client.Objects.NamedGroup childGroup;
            SdkObjects.INamedObject curObject;

            int count = objects.Count;
            for (int i = 0; i < count; i++) {
                curObject = objects[i];
                if (curObject.Group) {
                    if (bAllowGroups) {
                        action(curObject);
                    }
                    childGroup = curObject as CydaRo.Client.Objects.NamedGroup;

                    children = childGroup.Children;
                    ForEachChild(children, objectType, bAllowGroups, action);
                } else if (objectType == curObject.ObjectType || objectType == SdkObjects.ObjectType.Named) {
                    action(curObject);
                }
            }
        }

        /// <summary>
        /// Gives the image registered for the closed state only, or ObjectImage.None for an
        /// unregistered type.
        /// </summary>
        public ObjectImage GetImageIndex(SdkObjects.ObjectType objectType) {
            CydaRo.Client.Objects.ObjectTypeInfo t = GetTypeInfo(objectType);

            if (t != null) {
                return t.ImageIndex;
            }
            return ObjectImage.None;
        }

        /// <summary>
        /// Indexes the table directly by the enum value and returns null for a type the constructor
        /// did not register.
        /// </summary>
        public CydaRo.Client.Objects.ObjectTypeInfo GetTypeInfo(SdkObjects.ObjectType objectType) {
            return this.objectTypes[(uint)objectType];
        }

        public string GetObjectTypeName(SdkObjects.ObjectType objectType) {
            CydaRo.Client.Objects.ObjectTypeInfo t = GetTypeInfo(objectType);

            if (t != null) {
                return t.Name;
            }
            return string.Empty;
        }

        /// <summary>
        /// A null parentGroup means the root list. Library and Parent are set before the insert,
        /// and ObjectAdded fires afterwards; nextObject is passed to NamedObjectList.Insert
        /// unchanged.
        /// </summary>
        public void InsertChild(CydaRo.Client.Objects.NamedGroup parentGroup, CydaRo.Client.Objects.NamedObject namedObject, CydaRo.Client.Objects.NamedObject nextObject) {
            NamedObjectList children;

            if (parentGroup != null) {
                children = parentGroup.Children;
            } else {
                children = Children;
            }
            namedObject.Library = this;
            namedObject.Parent = parentGroup;
            children.Insert(namedObject, nextObject);
            OnObjectAdded(new NamedObjectEventArgs(namedObject));
        }

        /// <summary>
        /// With no subscribers the field is null and nothing is raised.
        /// </summary>
        private void OnObjectAdded(NamedObjectEventArgs e) {
            if (objectAdded != null) {
                objectAdded(this, e);
            }
        }

        private void OnObjectRemoved(NamedObjectEventArgs e) {
            if (objectRemoved != null) {
                objectRemoved(this, e);
            }
        }


        /// <summary>
        /// Removes from the parent's list or the root list, then raises ObjectRemoved. Library and
        /// Parent on the removed object are left as they were.
        /// </summary>
        public void RemoveChild(CydaRo.Client.Objects.NamedGroup parentGroup, CydaRo.Client.Objects.NamedObject namedObject) {
            NamedObjectList children;

            if (parentGroup != null) {
                children = parentGroup.Children;
            } else {
                children = Children;
            }
            children.Remove(namedObject);
            OnObjectRemoved(new NamedObjectEventArgs(namedObject));
        }

        public override string DefaultName {
            get {
                return IH.sObjectLibrary;
            }
        }

        /// <summary>
        /// Shared by loading, saving and the deletion scan to build both search patterns and file
        /// names.
        /// </summary>
        public static string FileExtension {
            get {
                return DK.A(1487);
            }
        }

        public override SdkObjects.ObjectType ObjectType {
            get {
                return SdkObjects.ObjectType.Library;
            }
        }

        public override string ObjectTypeName {
            get {
                return IH.sObjectLibrary;
            }
        }

        public string Folder {
            get {
                return libraryFolder;
            }
        }

        /// <summary>
        /// Counts table slots, which equals MaxType, not the number of registered types.
        /// </summary>
        public uint TypeCount {
            get {
                return (uint)this.objectTypes.Length;
            }
        }

        private System.Version FileVersion {
            get {
                return CydaRo.SDK.PSSDK.Version;
            }
        }

        /// <summary>
        /// A ChildObject's Parent is cleared for the write and restored in finally. The parent is
        /// therefore not reachable from item while it is serialized, and the link is back in place
        /// on every exit path.
        /// </summary>
        public bool SaveObject(object item, string folder, string fileName, bool overwrite) {
            bool result = false;

            CydaRo.SDK.ChildObject namedObj = item as CydaRo.SDK.ChildObject;
            object obj;

            if (namedObj != null) {
                obj = namedObj.Parent;
                namedObj.Parent = null;
            } else {
                obj = null;
            }
            try {
                string sMsg = string.Format(IH.sSavingObjectFormat, Path.ChangeExtension(fileName, null));
                string path = Path.Combine(folder, fileName);

                CydaRo.SDK.PSSDK.ShowStatus(sMsg);
                App.Interop.XmlGraphSerializer args = new App.Interop.XmlGraphSerializer(item.GetType(), CydaRo.SDK.PSSDK.ApplicationName, FileVersion);
                result = ObjectFile.Write(item, path, overwrite, args);

                // Modified is cleared whenever Write returns without throwing, whatever value it
                // returns. A thrown error is shown through ShowError and leaves result false.
                CydaRo.Client.Objects.NamedObject namedObj2 = item as CydaRo.Client.Objects.NamedObject;
                if (namedObj2 != null) {
                    namedObj2.Modified = false;
                }
            } catch (Exception ex) {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
            finally {
                if (namedObj != null) {
                    namedObj.Parent = obj;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true without writing when PSSDK.IsActive() is false. The inner SaveObject then
        /// replaces statusText with its own saving message, and errors that escape it are logged
        /// against the file name.
        /// </summary>
        public bool SaveObject(object item, string folder, string fileName, bool overwrite, string statusText) {
            bool result = false;

            try {
                if (!CydaRo.SDK.PSSDK.IsActive()) {
                    return true;
                }
                CydaRo.SDK.PSSDK.ShowStatus(statusText);
                result = this.SaveObject(item, folder, fileName, overwrite);
            } catch (Exception ex) {
                CydaRo.SDK.PSSDK.AddMessage(ex.Message, Path.ChangeExtension(fileName, null), (CydaRo.SDK.MessageLog.MessageStyle.Error | CydaRo.SDK.MessageLog.MessageStyle.ObjectLibrary));
            }

            return result;
        }

        /// <summary>
        /// Recurses depth-first, so children are written under subFolder/Name before their parent
        /// is considered. An object is written when it is Modified, or when it is a System object
        /// and something beneath it was written. Example: system group G with modified child X
        /// writes subFolder/G/X, then subFolder/G, giving the layout LoadFile expects. Returns true
        /// if any write succeeded, or at once when inactive.
        /// </summary>
        private bool SaveModified(NamedObjectList objects, string folder, string subFolder) {
            string path = string.Empty;
            string childFolderPath = string.Empty;
            bool result = false;

            try {
                if (!CydaRo.SDK.PSSDK.IsActive()) {
                    return true;
                }
                bool value;
                CydaRo.Client.Objects.NamedObject obj;

                int count = objects.Count;
                for (int index = 0; index < count; index++) {
                    obj = objects[index];
                    if (obj.ChildCount > 0) {
                        childFolderPath = Path.Combine(subFolder, obj.Name);
                        value = SaveModified(obj.Children, folder, childFolderPath);

                        if (value) {
                            result = true;
                        }
                    } else {
                        value = false;
                    }
                    if (obj.Modified || (value && obj.System)) {
                        path = Path.Combine(subFolder, obj.Name + FileExtension);

                        if (this.SaveObject(obj, folder, path, true)) {
                            result = true;
                        }
                    }
                }
            } catch (Exception ex) {
                CydaRo.SDK.PSSDK.ShowError(ex);
            }
            return result;
        }
        /// <summary>
        /// File.Move does not overwrite an existing file, so the target is deleted first; the
        /// target is gone even if the move then fails.
        /// </summary>
        private static void MoveFile(string source, string target) {
            if (File.Exists(target)) {
                File.Delete(target);
            }
            File.Move(source, target);
        }

        /// <summary>
        /// Raises ObjectAdded with extra data for an object the caller placed itself; nothing is
        /// inserted or changed here.
        /// </summary>
        public void NotifyObjectAdded(CydaRo.Client.Objects.NamedObject namedObject, object data)
        {
            OnObjectAdded(new NamedObjectEventArgs(namedObject, data));
        }
    }
}
