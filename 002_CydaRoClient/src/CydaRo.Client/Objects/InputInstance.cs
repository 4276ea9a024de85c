using System;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using System.Xml.Serialization;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using System.ComponentModel;


namespace CydaRo.Client.Objects
{
	#region public sealed class InputInstance : Input
	/// <summary>
	/// <para>
	/// This object is used to store runtime user selected inputs.</para>
	/// </summary>
	[Serializable()]
	public sealed class InputInstance : Input
	{
		/// <summary>
		/// This is the private field that stores the HasValue
		/// property.
		/// </summary>
		private bool m_bHasValue = true;

		/// <summary>
		/// <para>
		/// Initializes a new instance of the 
		/// <see cref="InputInstance"/> class.</para>
		/// </summary>
		public InputInstance() { }

		/// <summary>
		/// <para>
		/// Initializes a new instance of the 
		/// <see cref="InputInstance"/> class.</para>
		/// </summary>
		/// <param name="parent">
		/// <para>
		/// A parent <see cref="InputManagerInstance"/> of 
		/// this input instance.</para>
		/// </param>
		public InputInstance(InputManagerInstance parent)
			: base(parent)
		{ }

		/// <summary>
		/// <para>
		/// Gets or sets a value that determines if the instance has a 
		/// value.</para>
		/// </summary>
		/// <value>
		/// <para>
		/// A <see cref="Boolean"/> value.</para>
		/// </value>
		[DefaultValue(true)]
		public override bool HasValue
		{
			get
			{
				// Unlike the base Input, this can be set. False lets UpdateValue take its value
				// from another input.
				return m_bHasValue;
			}
			set
			{
				m_bHasValue = value;
			}
		}

		/// <summary>
		/// Gets the <see cref="IInputManager"/> instance of this
		/// object.  This value is <b>null</b> unless the instance
		/// is in context in the workspace.
		/// </summary>
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override IInputManager InputManager
		{
			get
			{
				// The manager is reached through the owning InputManagerInstance. It is null when
				// the instance is detached, so renaming then skips the uniqueness check.
				InputManagerInstance p = this.Parent as InputManagerInstance;

				if (p != null)
					return p.InputManager;

				return null;
			}
		}

		/// <summary>
		/// <para>
		/// Clears the current state of the instance.</para>
		/// </summary>
		public override void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// <para>
		/// Copies the contents of another similar object to this 
		/// one.</para>
		/// </summary>
		/// <param name="o">
		/// <para>
		/// A similar <see cref="ChildObject"/> to be added to the 
		/// instance.</para>
		/// </param>
		/// <param name="bSet">
		/// <para>
		/// A <see cref="Boolean"/> value indicating if the persistent
		/// values should be copied as well.  Typically only applies to
		/// Workspace workspaces and not parent instances.</para>
		/// </param>
		/// <param name="bTotal">
		/// <para>
		/// A <see cref="Boolean"/> value indicating if all embedded 
		/// items should be copied as well, useful mostly in very limited 
		/// cases of undo or total instance manipulation.</para>
		/// </param>
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			// Name, type, check state and plugin come from the base copy. HasValue is taken only
			// from another InputInstance; otherwise it is kept.
			base.Copy(o, bSet, bTotal);

			InputInstance ii = o as InputInstance;

			if (ii != null)
			{
				m_bHasValue = ii.m_bHasValue;
			}
		}

		/// <summary>
		/// <para>
		/// Not used.  Do not call.</para>
		/// </summary>
		/// <value>
		/// <para>
		/// Not used.  Do not call.</para>
		/// </value>
		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal override IInput OtherInput
		{
			get
			{
				// An instance never delegates, so its own state always decides evaluation. Setting
				// this throws.
				return null;
			}
			set
			{
				throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}

		/// <summary>
		/// <para>
		/// Takes over the check state and value of another input when this
		/// instance has no value of its own.</para>
		/// </summary>
		/// <param name="input">
		/// <para>
		/// The source input object.</para>
		/// </param>
		/// <returns>
		/// <c>true</c> if the instance was updated with the new input,
		/// otherwise <c>false</c>.</returns>
		public bool UpdateValue(Input input)
		{
			// Only an instance without a value of its own takes over the source input's state.
			if (!m_bHasValue)
			{
				// Checked must come before Value: checking clears the plugin, and the cloned
				// plugin set below then stays.
				this.Checked = input.Checked;

				ValuePlugin val = input.Value;

				// The plugin is cloned, so the instance never shares a plugin object with the
				// source input.
				if (val != null)
					this.Value = val.Clone(true, true) as ValuePlugin;
				else
					this.Value = null;

				// HasValue is left false, so later calls keep replacing the value.
				return true;
			}

			return false;
		}

	}
	#endregion
}
