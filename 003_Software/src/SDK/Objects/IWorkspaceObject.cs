/*
 * Declares a workspace: a named object that holds its windows as IObjectParent children and
 * creates new windows from a template. It owns the cell and data link managers and the default
 * market. Its other properties are settings: link, selection and session colours, cell spacing,
 * and limits on undo steps and expression levels.
 */
using System.Drawing;
using System.Drawing.Design;
using Microsoft.Win32;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Undo;
using CydaRo.SDK.Messages;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for IWorkspaceObject.
	/// </summary>
	public interface IWorkspaceObject		: INamedObject, IObjectParent<IWindowObject>
	{
		bool					Active
		{
			get;
		}
		Color					ActiveLinkColor
		{
			get;
			set;
		}
		CellLinkManager			CellLinkManager
		{
			get;
		}
		Color					CellSelectionColor
		{
			get;
			set;
		}
		int						CellSpacingSize
		{
			get;
			set;
		}
		IWindowObject			CreateWindow(IWindowObject template, IWindowObject nextWindow);
		DataLinkManager			DataLinkManager
		{
			get;
		}
		Color					DefaultLinkColor
		{
			get;
			set;
		}

		IMarketObject			DefaultMarket
		{
			get;
		}
		bool					EmptyUndoOnSave
		{
			get;
			set;
		}
		int						ExprLevels
		{
			get;
			set;
		}

		bool					LimitExprLevels
		{
			get;
			set;
		}
		bool					LimitUndoSteps
		{
			get;
			set;
		}
		int						MaxUndoSteps
		{
			get;
			set;
		}
		/// <summary>
		/// There is one session colour for each MarketSession member name: After, Before, Closed
		/// and Regular.
		/// </summary>
		Color					MarketAfterSessionColor
		{
			get;
			set;
		}
		Color					MarketBeforeSessionColor
		{
			get;
			set;
		}
		Color					MarketClosedSessionColor
		{
			get;
			set;
		}
		Color					MarketRegularSessionColor
		{
			get;
			set;
		}
		bool					ShowCellLinks
		{
			get;
			set;
		}
		bool					ShowCellSelection
		{
			get;
			set;
		}
		bool					Use3DCellSpacing
		{
			get;
			set;
		}
	}
}
