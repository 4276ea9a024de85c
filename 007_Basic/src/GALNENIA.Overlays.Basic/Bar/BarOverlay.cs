namespace GALNENIA.Overlays.Basic.Bar
{
  using System;
  using System.Drawing;
  using CydaRo.SDK;
  using CydaRo.SDK.Charting;
  using CydaRo.SDK.Plugins;
  using GALNENIA.Overlays.Basic.Common;
  using A;

  [Serializable]
  public sealed class BarOverlayPluginList:SymbolOverlayPluginList
  {
    const int BarColorIndex = 0;
    const int DownBarColorIndex = 1;
    const int CloseMarkerColorIndex = 2;
    const int OpenMarkerColorIndex = 3;

    public BarOverlayPluginList()
    {
      
    }

		public BarOverlayPluginList(IPluginListParent parent):base(parent)
		{
		}

    internal static readonly PluginListItem[] Items = new PluginListItem[] {
       new PluginListItem(
				 PluginType.Value,
				 Strings.sBarColor,
				 PluginListItemStyle.None,
         ValuePlugin.ColorTypes ),
			new PluginListItem(
				 PluginType.Value,
				 Strings.sDownBarColor,
				 PluginListItemStyle.None,
         ValuePlugin.ColorTypes ),
			new PluginListItem(
				 PluginType.Value,
				 Strings.sCloseColor,
				 PluginListItemStyle.None,
         ValuePlugin.ColorTypes ),
			new PluginListItem(
				 PluginType.Value,
				 Strings.sOpenColor,
				 PluginListItemStyle.None,
         ValuePlugin.ColorTypes )
    };

		public void OnClear()
		{
      SetColorPlugin(BarColorIndex, Color.Green);
      SetColorPlugin(CloseMarkerColorIndex, Color.Green);
      SetColorPlugin(DownBarColorIndex, Color.Red);
      SetColorPlugin(OpenMarkerColorIndex, Color.Green);
    }//OnClear

    public override string Suffix()
    {
      return Strings.sBarSuffix;
    }

    public void OnScrollBars(
      OverlayInstance instance,
      CydaRo.SDK.IDisplayInfo displayInfo,
      BarScroll barScroll,
      int nNewBars
    )
    {
      IBarOverlay overlay = instance.OverlayPlugin as IBarOverlay;
      ValuePlugin color;
      int plugin;

      plugin = BarColorIndex;
      color = this[BarColorIndex] as ValuePlugin;
      instance.ScrollColors(
        displayInfo,
        plugin,
        color,
        -1,
        barScroll,
        nNewBars);

      if (overlay.UseDownColor)
      {
        plugin = DownBarColorIndex;
        color = this[DownBarColorIndex] as ValuePlugin;
        instance.ScrollColors(
          displayInfo,
          plugin,
          color,
          -1,
          barScroll,
          nNewBars);
      }//if

      if (overlay.UseOpenCloseColors)
      {
        if (overlay.ShowClose)
        {
          plugin = CloseMarkerColorIndex;
          color = this[CloseMarkerColorIndex] as ValuePlugin;
          instance.ScrollColors(
            displayInfo,
            plugin,
            color,
            -1,
            barScroll,
            nNewBars);
        }//if

        if (overlay.ShowOpen)
        {
          plugin = OpenMarkerColorIndex;
          color = this[OpenMarkerColorIndex] as ValuePlugin;
          instance.ScrollColors(
            displayInfo,
            plugin,
            color,
            -1,
            barScroll,
            nNewBars);
        }//if
      }//if
    }//OnScrollBars

    public void OnUpdateBars(
      OverlayInstance instance,
      IDisplayInfo displayInfo,
      int nChangedBars
    )
    {
      IBarOverlay overlay = instance.OverlayPlugin as IBarOverlay;
      ValuePlugin color;
      int plugin;

      plugin = BarColorIndex;
      color = this[BarColorIndex] as ValuePlugin;
      instance.UpdateColors(
        displayInfo,
        plugin,
        color,
        -1,
        nChangedBars);

      if (overlay.UseDownColor)
      {
        plugin = DownBarColorIndex;
        color = this[DownBarColorIndex] as ValuePlugin;
        instance.UpdateColors(
          displayInfo,
          plugin,
          color,
          -1,
          nChangedBars);
      }//if

      if (overlay.UseOpenCloseColors)
      {
        if (overlay.ShowClose)
        {
          plugin = CloseMarkerColorIndex;
          color = this[CloseMarkerColorIndex] as ValuePlugin;
          instance.UpdateColors(
            displayInfo,
            plugin,
            color,
            -1,
            nChangedBars);
        }//if

        if (overlay.ShowOpen)
        {
          plugin = OpenMarkerColorIndex;
          color = this[OpenMarkerColorIndex] as ValuePlugin;
          instance.UpdateColors(
            displayInfo,
            plugin,
            color,
            -1,
            nChangedBars);
        }//if
      }//if
    }//OnUpdateBars
  }//BarOverlayPluginList
}
