using System;

using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Undo;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// The application that hosts the plugins: its forms, undo list, messages and status.
	/// </summary>
	public interface IPluginHost
	{
		string			ApplicationDescription
		{
			get;
		}
		string			ApplicationName
		{
			get;
		}
		string			ApplicationPath
		{
			get;
		}
		bool			IgnoreUndoError
		{
			get;
		}
		bool			InForm
		{
			get;
		}
		bool			InShutdown
		{
			get;
		}
		IUndo			LastUndo
		{
			get;
		}
		bool			Modified
		{
			get;
			set;
		}
		void			AddUndo(IUndo undo);
		AllowUndoType	AllowUndo(IUndoParent parent);
		MessageResult	BroadcastMessage(MessageCode code, MessageArgs m);
		void			EnterForm();
		string			GetDefaultObjectName(ObjectType objectType, TypeStyles typeStyles);
		void			LeaveForm();
		void			RemoveUndo(IUndo undo);
		void			ShowError(Exception e);
		void			ShowHelp(string sHelpFile, int nTopicId);
		void			ShowStatus(string sMessage);
		void			Trace(string sMessage);
	}
}
