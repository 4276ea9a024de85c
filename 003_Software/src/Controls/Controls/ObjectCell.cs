namespace CydaRo.SDK.Controls
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  using CydaRo.SDK;
  using CydaRo.SDK.Plugins;
  using CydaRo.SDK.Resources;
  using CydaRo.SDK.Drawing;


  /// <summary>
  /// A cell with an object area followed by three equal-width buttons on the right: edit, copy and
  /// paste. Derived classes paint the object area and supply the clipboard format.
  /// </summary>
  public abstract class ObjectCell : Cell
  {
    #region ctor
    ///<summary>Initializes an instance of the cell. The value of cell style is none.</summary>
    public ObjectCell()
      : base(CellStyle.None)
    {
    }

    ///<summary>Initializes an instance of the cell with a specified cell style.</summary>
    ///<param name="style">A CellStyle specifying the cell style.</param>
    public ObjectCell(CellStyle style)
      : base(style)
    {
    }
    #endregion

    #region Static Members
    #region Enumeration
    /// <summary>
    /// Hit testing and navigation step through main to paste by integer value, so these members
    /// must stay contiguous, with main first and paste last.
    /// </summary>
    enum ObjectArea { none, main, edit, copy, paste };
    #endregion

    #region Constant
    ///<summary>The value of cell style is none.</summary>
    public const CellStyle DefaultStyle = CellStyle.None;
    #endregion

    #region Field
    /// <summary>
    /// This field is static, so one selected area is shared by every ObjectCell instance.
    /// </summary>
    static ObjectArea objArea = ObjectArea.none;
    #endregion
    #endregion

    #region Abstract Member
    ///<summary>DrawObjectArea is a callback function, used to paint object based on different areas. </summary>
    ///<param name="cellDraw">The drawing information of the cell.</param>
    ///<param name="rcArea">The object that corresponds to some sub areas of the edit cell.</param>
    ///<param name="bFocus">A boolean value indicates if the object is focus. </param>
    public abstract void DrawObjectArea(CellDraw cellDraw, Rectangle rcArea, bool bFocus);
    #endregion

    #region Propertities
    ///<summary>The allow copy or not.</summary>
    public override bool AllowCopy
    {
      get
      {
        ObjectCellData dataCell = this.ObjectData;
        return dataCell.AllowCopy;

      }
      set
      {
        ObjectCellData dataCell = this.ObjectData;
        if (dataCell.AllowCopy == value)
          return;

        dataCell.AllowCopy = value;

        // The button rectangle is computed from Bounds, so the repaint is skipped while Bounds is
        // empty.
        if (dataCell.Bounds != Rectangle.Empty)
          Invalidate(ObjectArea.copy);

      }
    }

    ///<summary>The object that allows paste or not.</summary>
    public override bool AllowPaste
    {
      get
      {
        ObjectCellData dataCell = this.ObjectData;
        return dataCell.AllowPaste;
      }
      set
      {
        ObjectCellData dataCell = this.ObjectData;
        if (dataCell.AllowPaste == value)
          return;

        dataCell.AllowPaste = value;

        if (dataCell.Bounds != Rectangle.Empty)
          Invalidate(ObjectArea.paste);
      }
    }

    ///<summary>Gets the an ObjectCellData that associates with this cell.</summary>
    public ObjectCellData ObjectData
    {
      // as gives null when Data is another type. AllowCopy, AllowPaste and Draw use the result
      // directly, so they require ObjectCellData.
      get { return this.Data as ObjectCellData; }
    }
    #endregion

    #region Overridable
    ///<summary>CopyObject copies the object to clipboard.</summary>
    ///<exception cref="PSSDKException"> throws while object can not be copied.</exception>
    public virtual void CopyObject()
    {
      ObjectCellData dataCell = this.ObjectData;

      // Missing data and disabled copy raise the same error.
      if (dataCell == null || !dataCell.AllowCopy)
        throw new PSSDKException(PSSDKExceptionCode.CantCopy);

      // The format, application name and version written here must match what PasteObject reads
      // back.
      PSSDK.SetClipboardData(dataCell.Object, DF, PSSDK.ApplicationName, PSSDK.Version);
    }

    ///<summary>Paste object from the clip board.</summary>
    ///<exception cref="PSSDKException"> throws while object can not be pasted.</exception>
    ///<returns>The object that returns from the clip board.</returns>
    public virtual object PasteObject()
    {
      ObjectCellData dataCell = this.ObjectData;

      if (dataCell == null || !dataCell.AllowPaste)
        throw new PSSDKException(PSSDKExceptionCode.CantPaste);

      // This reads with the same format, application name and version that CopyObject writes.
      return PSSDK.GetClipboardData(null, DF, PSSDK.ApplicationName, PSSDK.Version,false);

    }
    #endregion

    #region Override Events

    ///<summary>Activates the selected area on Return or Space and moves the selection between the areas with the Left and Right keys.</summary>
    ///<param name="rcCell">The display rectangle of this cell.</param>
    ///<param name="e">An instance of KeyEventArgs.</param> 
    public override void OnKeyDown(Rectangle rcCell, KeyEventArgs e)
    {
      Control parentControl    = this.ParentControl;

      // The base cell handles keys when there is no parent, an edit is in progress, or the cell is
      // disabled or read-only.
      if (parentControl == null || Editing || !Enabled || ReadOnly)
      {
        if (!e.Handled)
        {
          base.OnKeyDown(rcCell, e);
        }
        return;
      }


      ObjectCellData dataCell = this.ObjectData;
       
      // The first key press with nothing selected starts from the main area.
      if(objArea == ObjectArea.none)
      {
        objArea = ObjectArea.main;
      }

      bool hasFocus = this.Focus;

      switch (e.KeyCode)
      {
        case Keys.Up:
        break;
        case Keys.Return:
        {
          // Return on an unfocused cell always acts on the main area.
          if(!hasFocus)
          {
            objArea = ObjectArea.main;
          }
                
          // Passing true shows the button pressed before its action runs.
          if (NavigateObjButton(objArea, true))
          {
            e.Handled = true;
          }
          break;
        }
        case Keys.Space:
        {
          if (hasFocus && NavigateObjButton(objArea, true))
          {
            e.Handled = true;
          }

          break;
        }
        case Keys.Left:
        {
          // Left and Right move the selection only while the cell has focus, and they wrap around
          // the ends.
          if (hasFocus && NavigateObjButton(true))
          {
            e.Handled = true;
          }
          break;
        }
        case Keys.Right:
        {
          if (hasFocus && NavigateObjButton(false))
          {
              e.Handled = true;
          }

          break;
        }
      }
      // Keys not consumed here, including Up, go on to the base cell.
      if (!e.Handled)
      {
        base.OnKeyDown(rcCell, e);
      }
    }
    
    ///<summary>If the edit button is enabled and the main area is double clicked, start editing.</summary>
    ///<param name="rcCell">The editing cell rectangle.</param>
    ///<param name="e">An instance of MouseEventArgs.</param> 
    public override void OnMouseDoubleClick(Rectangle rcCell, MouseEventArgs e)
    {
      Control parentControl = this.ParentControl;

      if (parentControl == null || e.Button != MouseButtons.Left || !Enabled || !IsObjButtonEnabled(ObjectArea.edit))
        return;

      // Any edit in progress is ended before the hit test.
      EndEdit(true);

      Rectangle rcArea;
      // This local shadows the static field, so a double-click never changes the selected area.
      ObjectArea objArea = ObjArea(out rcArea, e.Location);
      
      if (objArea == ObjectArea.main)
      {
        Edit();
      }
    }

    ///<summary>Selects the area under the mouse. If the mouse down point is at the edit, copy or paste button, the button is pressed and mouse-tracking capture is initiated, so the cell receives mouse events outside of the cell boundaries.
    /// After this procedure, the containing control will not process this mouse down event.
    /// </summary>
    ///<param name="rcCell">The display rectangle of the cell.</param>
    ///<param name="e">The mouse event arguments.</param>
    public override void OnMouseDown(Rectangle rcCell, MouseEventArgs e)
    {
      bool handled = false;

      Control parentControl = this.ParentControl;

      if (parentControl == null || e.Button != MouseButtons.Left || Editing || !Enabled || ReadOnly)
      {
        if (!handled)
        {
          base.OnMouseDown(rcCell, e);
        }
        return;
      }
       
      // Capture is released first and taken again below only for a button, so a click on the main
      // area never leaves the mouse captured.
      parentControl.Capture   = false;

      ObjectCellData dataCell = this.ObjectData;
      ObjectArea objAreaOld   = objArea;

      Rectangle rcArea;
      ObjectArea objAreaNew   = ObjArea(out rcArea, e.Location);


      // A click outside the cell or on a disabled area clears the selection.
      if (IsObjButtonEnabled(objAreaNew))
      {
        objArea = objAreaNew;
      }
      else
      {
        objArea = ObjectArea.none;
      }

      

      // Both the old and new areas are repainted, and Update paints them at once so the new
      // selection shows before any button action.
      if (objArea != objAreaOld)
      {
        Invalidate(objAreaOld);
        Invalidate(objArea);
        parentControl.Update();
      }

      // Only the buttons capture the mouse and consume the event. A main-area click still reaches
      // the base cell.
      if (objArea != ObjectArea.main && objArea != ObjectArea.none)
      {
        IsPressed(true, rcArea);
        parentControl.Capture = true;
        handled = true;
      }
      if (!handled)
      {
        base.OnMouseDown(rcCell, e);
      }
    }

    ///<summary>While the cell captures the mouse for a button, the button is shown pressed when the mouse is over it and released otherwise.
    /// </summary>
    ///<param name="rcCell">The display rectangle of the cell.</param>
    ///<param name="e">The mouse event arguments.</param> 
    public override void OnMouseMove(Rectangle rcCell, MouseEventArgs e)
    {
      Control parentControl = this.ParentControl;

      // Tracking only applies while a button press holds the capture.
      if (parentControl == null || !parentControl.Capture   || Editing || objArea  == ObjectArea.none || objArea == ObjectArea.main)
      {
        base.OnMouseMove(rcCell, e);
        return;
      }

      Rectangle rcArea = Rectangle.Empty;
      ObjectArea objAreaNew = this.ObjArea(out rcArea, e.Location);

      // The pressed look follows whether the pointer is still over the button that was pressed.
      if (objArea == objAreaNew)
      {
        IsPressed(true, rcArea);
      }
      else if (objArea != ObjectArea.none)
      {
        rcArea = ObjectButtonBounds(objArea);
        IsPressed(false, rcArea);
      }
    }

    ///<summary>Checks if the control has the mouse capture and the mouse left button is up and no cell in edit mode. If true, the pressed button is released and its action performed.</summary>
    ///<param name="rcCell">The editing cell rectangle.</param>
    ///<param name="e">The mouse event arguments.</param> 
    public override void OnMouseUp(Rectangle rcCell, MouseEventArgs e)
    {
      Control parentControl = this.ParentControl;

      if (parentControl == null || !parentControl.Capture || e.Button != MouseButtons.Left || Editing)
      {
        base.OnMouseUp(rcCell, e);
        return;
      }

      // The move logic runs first so Pressed reflects the final pointer position. Releasing
      // outside the button cancels its action.
      OnMouseMove(rcCell, e);

      parentControl.Capture = false;

      if (Pressed)
      {
        Rectangle rcArea = this.ObjectButtonBounds(objArea);

        IsPressed(false, rcArea);
        
        // Passing false because the button is already shown pressed; the action runs only on
        // release over it.
        NavigateObjButton(objArea, false);
      }
    }
    #endregion

    #region Drawings
    ///<summary>Draws the object area and the buttons of the cell.</summary>
    ///<param name="cellDraw">Draws with canvas & cell infomation & drawing info.</param>
    public override void Draw(CellDraw cellDraw)
    {
       ObjectCellData dataCell = this.ObjectData;

      // Bounds is stored here. Button layout, hit testing and invalidation all read it, so they
      // follow the last drawn position.
      dataCell.Bounds = cellDraw.CellBounds;
      Rectangle bounds = dataCell.Bounds;

      if (!bounds.IntersectsWith(cellDraw.ClipBounds))
        return;

      Graphics graphics = cellDraw.Graphics;
      Font font = this.Font;

      bool bFocus = cellDraw.Focused;
      bool bDisabled = !cellDraw.Enabled;

      // A focused cell with nothing selected selects its main area so the focus is visible.
      if (bFocus && objArea == ObjectArea.none)
      {
        objArea = ObjectArea.main;
      }

      Rectangle rcMain = ObjectButtonBounds(ObjectArea.main);
      // The strip right of the main area holds the buttons. The gaps above and below them are
      // filled at the end.
      Rectangle rcButtons = new Rectangle(rcMain.Right, bounds.Top, bounds.Right - rcMain.Right, bounds.Height);

      if (rcMain.IntersectsWith(cellDraw.ClipBounds))
      {
        DrawObjectArea(cellDraw, rcMain, (bFocus && objArea == ObjectArea.main));
      }
      
      if (rcButtons.IntersectsWith(cellDraw.ClipBounds))
      {
        bool bPressed = Pressed && (_dropData == dataCell);// Only if the exact object is pressed not at the other cell with the same object.
        Rectangle rcArea    = ObjectButtonBounds(ObjectArea.edit);

        bool bHaveFocus = (objArea == ObjectArea.edit);
        
        // Only the selected button shows the focus and pressed states.
        Canvas.DrawButton(graphics, PSSDK.Condensed, font, StringAlignment.Center, rcArea, (bDisabled || !IsObjButtonEnabled(ObjectArea.edit)), (bHaveFocus ? bFocus : false), (bHaveFocus ? bPressed : false));

        rcArea = ObjectButtonBounds(ObjectArea.copy);
        bHaveFocus = (objArea == ObjectArea.copy);

        Canvas.DrawButton(graphics, PSSDK.CopyBitmap, rcArea, (bDisabled || !IsObjButtonEnabled(ObjectArea.copy)), (bHaveFocus ? bFocus : false), (bHaveFocus ? bPressed : false));

        rcArea = ObjectButtonBounds(ObjectArea.paste);
        bHaveFocus = (objArea == ObjectArea.paste);

        Canvas.DrawButton(graphics, PSSDK.PasteBitmap, rcArea, (bDisabled || !IsObjButtonEnabled(ObjectArea.paste)), (bHaveFocus ? bFocus : false), (bHaveFocus ? bPressed : false));
  

        // All three buttons share one top and bottom, centred in the cell, so the paste rectangle
        // marks the gaps for the whole strip.
        if (rcButtons.Top < rcArea.Top)
        {
          Rectangle rcTmp = new Rectangle(rcButtons.Left, rcButtons.Top, rcButtons.Width, rcArea.Top - rcButtons.Top);
          Canvas.FillControlRectangle(graphics, rcTmp, bDisabled, false);
        }

        if (rcButtons.Bottom > rcArea.Bottom)
        {
          Rectangle rcTmp = new Rectangle(rcButtons.Left, rcArea.Bottom, rcButtons.Width, rcButtons.Bottom - rcArea.Bottom);
          Canvas.FillControlRectangle(graphics, rcTmp, bDisabled, false);
        }
      }
    }
    #endregion

    #region Utilities
    /// <summary>
    /// Main spans the cell width minus three button widths, and edit, copy and paste follow it,
    /// each one button wide. For example, a cell at Left 0, 200 wide, with 20-wide buttons puts
    /// main at 0 to 140 and the buttons at 140, 160 and 180. A cell 30 high with 20-high buttons
    /// puts them at Top + 5. ObjectArea.none yields Rectangle.Empty.
    /// </summary>
    private Rectangle ObjectButtonBounds(ObjectArea objAreaChoose)
    {
      ObjectCellData dataCell = this.ObjectData;
      Rectangle rectangle     = dataCell.Bounds;

      Rectangle buttonBound   = Rectangle.Empty;

      Size size               = PSSDK.DefaultButtonSize;

      int buttonSize          = size.Width;
      int buttonShortSize     = size.Height;
      
      switch (objAreaChoose)
      {
        case ObjectArea.main:
        {
          buttonBound = new Rectangle(rectangle.Left, rectangle.Top, rectangle.Width - (buttonSize * 3), rectangle.Height);
          break;
        }
        case ObjectArea.edit:
        {
          buttonBound = new Rectangle(rectangle.Right - buttonSize * 3, rectangle.Top + ((rectangle.Height - buttonShortSize) / 2), buttonSize, buttonShortSize);
          break;
        }
        case ObjectArea.copy:
        {
          buttonBound = new Rectangle(rectangle.Right - buttonSize * 2, rectangle.Top + ((rectangle.Height - buttonShortSize) / 2), buttonSize, buttonShortSize);
          break;
        }
        case ObjectArea.paste:
        {
          buttonBound = new Rectangle(rectangle.Right - buttonSize, rectangle.Top + ((rectangle.Height - buttonShortSize) / 2), buttonSize, buttonShortSize);
          break;
        }

      }

      return buttonBound;
    }

    ///<summary>The display rectangle of this cell's editing control.</summary>
    ///<param name="bounds">The Rectangle to measure.</param>
    ///<returns>An System.Drawing.Rectangle that represents the dimensions of the new editing control.</returns>
    protected override Rectangle GetParseRect(Rectangle bounds)
    {
      // The editing control covers only the main area, so the buttons stay visible.
      return ObjectButtonBounds(ObjectArea.main);
    }

    private void Invalidate(ObjectArea objBoundRect)
    {
      
      Rectangle redrawRect = ObjectButtonBounds(objBoundRect);
      // none has an empty rectangle, so invalidating it does nothing.
      if (redrawRect.IsEmpty == false)
        Invalidate(redrawRect, false);
    }

    private ObjectArea ObjArea(out Rectangle objBoundRect, Point objRelatedPoint)
    {
      ObjectCellData dataCell = this.ObjectData;
     
      // Only activities that happen within the object boundaries are valid.
      if (dataCell.Bounds.Contains(objRelatedPoint))
      {
        int i;

        // The first area containing the point decides. A disabled area returns none instead of
        // falling through to the next one.
        for (i = (int)ObjectArea.main; i <= (int)ObjectArea.paste; i++)
        {
          ObjectArea testArea = (ObjectArea)i;
          objBoundRect  = ObjectButtonBounds(testArea);

          if(objBoundRect.Contains(objRelatedPoint))
          {
            if(IsObjButtonEnabled(testArea))
              return testArea;

            break;
          }
        }
      }

      // objBoundRect is Empty whenever none is returned.
      objBoundRect = Rectangle.Empty;
      return ObjectArea.none;
    }

    private bool IsObjButtonEnabled(ObjectArea objBoundRect)
    {
      // No area is enabled when there is no data or the cell is disabled.
      if (this.ObjectData == null || !Enabled)
        return false;

      ObjectCellData dataCell = this.ObjectData;

      switch (objBoundRect)
      {
        case ObjectArea.main:
        case ObjectArea.edit:
          // Main and edit both open the editor, so they follow ReadOnly. Copy is allowed on a
          // read-only cell, but paste is not.
          return !ReadOnly;
        case ObjectArea.copy:
          return dataCell.AllowCopy;
        case ObjectArea.paste:
          return dataCell.AllowPaste && !ReadOnly;
      }
      return false;

    }
    #endregion

    #region Private Member
    
    /// <summary>
    /// Moves the selection to the nearest enabled area in the given direction, wrapping at the
    /// ends. For example, Left from main tries paste, copy, then edit, and Right from paste tries
    /// main, edit, then copy. Returns false and leaves the selection unchanged when no other area
    /// is enabled.
    /// </summary>
    private bool NavigateObjButton(bool bLeft)
    {
      bool bChanged = false;
      
      if (objArea != ObjectArea.none)
      {
        // Search in the suitable direction among the object bounds for an link bound
        // that is not already selected.
        int        searchDir;
        ObjectArea searchBegin;

        if (bLeft)
        {
          searchDir     = -1;
          searchBegin   = ObjectArea.main;
        }
        else
        {
          searchDir     = 1;
          searchBegin   = ObjectArea.paste;
        }

        ObjectArea newObjBound = objArea;

        while (newObjBound != searchBegin)
        {
          newObjBound = (ObjectArea)((int)newObjBound + searchDir);
          if (IsObjButtonEnabled(newObjBound))
          {
            bChanged = true;
            break;
          }
        }

        // No other object found, wrap around and test the remaining areas of the cell.
        if (!bChanged)
        {
          if (bLeft)
          {
            newObjBound = ObjectArea.paste;
          }
          else
          {
            newObjBound = ObjectArea.main;
          }

          for (; newObjBound != objArea; newObjBound = (ObjectArea)((int)newObjBound + searchDir))
          {
   
            if (IsObjButtonEnabled(newObjBound))
            {
              bChanged = true;
              break;
            }
          }
        }

        if (bChanged == true)
        {
          Invalidate(objArea);      // Unselect current sub area
          objArea = newObjBound;    // Get new sub area
          Invalidate(objArea);      // Select new sub area

          Control parentControl = this.ParentControl;
          // Callers check ParentControl for null before reaching this point.
          parentControl.Update();
        }
      }

      return bChanged;
    }

    private bool NavigateObjButton(ObjectArea ObjectArea, bool activate)
    {

      // A disabled area does nothing and reports the key as unhandled.
      if (!IsObjButtonEnabled(ObjectArea))
        return false;

      if (activate)
      {
        switch (ObjectArea)
        {
          case ObjectArea.edit:
            Rectangle rc = ObjectButtonBounds(ObjectArea);
            IsPressed(true, rc);
            break;
          case ObjectArea.copy:
            rc = ObjectButtonBounds(ObjectArea);
            IsPressed(true, rc);
            break;
          case ObjectArea.paste:
            rc = ObjectButtonBounds(ObjectArea);
            IsPressed(true, rc);
            break;
        }
      }
      
      switch(ObjectArea)
      {
        case ObjectArea.copy:
          Copy();
          return true;
        case ObjectArea.edit:
          Edit();
          return true;
        case ObjectArea.paste:
          Paste();
          return true;
        case ObjectArea.main:
          {
            // On the main area, activation always edits. Without activation it edits only when
            // AllowParse is false.
            if (activate || !AllowParse)
            {
              Edit();
              return true;
            }
            break;
          }
      }

      return false;
    }

    /// <summary>
    /// Copy is enabled whenever a format exists. Paste is enabled only when the clipboard holds
    /// data in that format. The setters repaint any button that changed.
    /// </summary>
    public void UpdateClipState()
    {
      DataFormats.Format format = this.DF;

      AllowCopy   = (format != null);
      AllowPaste  = PSSDK.HasClipboardData(format);
    }

    protected abstract DataFormats.Format DF { get; }

    #endregion
    #region Measuration
    ///<summary>GetMinimumHeight returns the minimum height of the cell.</summary>
    ///<param name="graphics">The graphics object to draw with.</param>
    ///<param name="displayInfo">The display information instance.</param> 
    ///<param name="nWidth">The width of cell while the height is calculated.</param>
    ///<returns>The height of the default button.</returns>
    public override int GetMinHeight(Graphics graphics, IDisplayInfo displayInfo, int nWidth)
    {
      return PSSDK.DefaultButtonSize.Height;
    }

    ///<summary>GetMinimumWidth returns the minimum width of the cell.</summary>
    ///<param name="graphics">The graphics object to draw with.</param>
    ///<param name="displayInfo">The display information instance.</param>
    ///<returns>The calculated width of cell.</returns>
    public override int GetMinWidth(Graphics graphics, IDisplayInfo displayInfo)
    {
      Size size                     = PSSDK.DefaultButtonSize;

      int    buttonSize             = size.Width;

      Size borderSize               = SystemInformation.BorderSize;
      int    nBorderWidth           = borderSize.Width;

      int    nButtonNumber          = this.NoEditButton ? 2 : 3;

      // For example, 20-wide buttons, a 1-pixel border and three buttons give 10 + 60 + 1 + 4 =
      // 75.
      int    nWidth                 = 10 + (buttonSize * nButtonNumber) + nBorderWidth + 4;
      
      return nWidth;

    }
    #endregion

    
    #region Unused

    ///<summary>IsInputKey determines whether the specified key should be pre-processed by the containing DataGridView.</summary>
    ///<param name="keyData">One of the System.Windows.Forms.Keys values.</param>
    ///<returns>A System.Boolean indicating whether the key is an input key for this cell.</returns>
    public override bool IsInputKey(System.Windows.Forms.Keys keyData)
    {
      // These keys are claimed so OnKeyDown receives them. Up is left to the base cell.
      switch (keyData)
      {
        case Keys.Space:
        case Keys.Left:
        case Keys.Right:
        case Keys.Return:
          return true;
        case Keys.Up:
          break;
      }
      return base.IsInputKey(keyData);
    }

    #region Null Event Override

    ///<summary>Overridden to do nothing for this cell.</summary>
    ///<param name="rcCell">The display rectangle of the cell.</param>
    ///<param name="point">The point of the event.</param>
    protected override void LaunchDropDown(Rectangle rcCell, Point point)
    {
    }
    #endregion
    #endregion
  }
}
