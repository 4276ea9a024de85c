using System;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using System.ComponentModel;

namespace CydaRo.Client.Objects
{
	#region public class Input : ChildObject, IInput
	/// <summary>
	/// A base class that implements an input for an input manager.  The
	/// bare-bones Input class simply implements a true/false value derived from a
	/// true/false check box or plugin.  To use an Input, you need to set the
	/// workspace InputManager property.  You can then solicite input values by
	/// name.
	/// </summary>
	[Serializable()]
	public class Input : ChildObject, IInput, IEvaluator, IPluginParent, ILockObject, IMessageHandler, ISettableObject
	{
		#region Public Constants

		/// <summary>
		/// The highest <see cref="InputType"/> value an input may hold.
		/// </summary>
		public const InputType MaxInputType = InputType.Volume;

		#endregion

		#region Private Data

		private bool m_bChecked;
		private InputType m_inputType;
		private IInput m_otherInput;
		private string m_sName;
		private ValuePlugin m_valuePlugin;

		#endregion

		#region Constructor(s)

		/// <summary>
		/// <para>
		/// Initializes a new instance of the <see cref="Input"/> 
		/// class.</para>
		/// </summary>
		public Input() { }

		/// <summary>
		/// <para>
		/// Initializes a new instance of the <see cref="Input"/> 
		/// class.</para>
		/// </summary>
		/// <param name="parent">
		/// <para>
		/// A parent object for the new instance.</para>
		/// </param>
		public Input(object parent)
			: base(parent)
		{ }

		#endregion

		#region Public Members

		/// <summary>
		/// Depending upon the input type this function either fills the results
		/// with the value of the check box or evaluates the value plugin.
		/// </summary>
		/// <param name="evaluation">
		/// An evaluation that contains the data with which to evaluate the function.
		/// </param>
		/// <returns>
		/// true if successful, false otherwise.
		/// </returns>
		public bool Evaluate(Evaluation evaluation)
		{
			// When OtherInput is set, all evaluation goes to that input. This input's own type,
			// check state and plugin are then ignored.
			if (m_otherInput != null)
				return m_otherInput.Evaluate(evaluation);

			bool bOK;

			// A boolean input writes Checked into every element. With SeriesLength 5 and Checked
			// true, results gets five true values and Filled becomes 5.
			if (m_inputType == InputType.Boolean)
			{
				BoolSeries results;

				bool b = this.Checked;
				results = evaluation.Results as BoolSeries;

				int n = 0;

				// A failure part-way through stops the fill. The finally block still records how
				// many elements were written.
				try
				{
					int nEnd = evaluation.SeriesLength;

					for (; n < nEnd; n++)
						results[n] = b;
				}
				catch
				{
				}
				finally
				{
					results.Filled = n;
				}

				// Success means at least one element was written, so a SeriesLength of 0 returns
				// false.
				bOK = n > 0;
			}
			else
				bOK = m_valuePlugin != null && m_valuePlugin.Evaluate(evaluation);

			return bOK;
		}

		/// <summary>
		/// Alter the passed usage to include an assessment of the usage implicated
		/// by this function and its arguments.
		/// </summary>
		/// <param name="usage">
		/// The <see cref="Usage"/> instance to expand to indicate the usage.
		/// </param>
		/// <exception cref="Exception">
		/// May throw an exception if an error occurs.
		/// </exception>
		public void GetUsage(Usage usage)
		{
			if (m_otherInput != null)
			{
				m_otherInput.GetUsage(usage);
				return;
			}

			// Only non-boolean inputs have a value plugin whose usage counts.
			if (m_inputType != InputType.Boolean && m_valuePlugin != null)
			{
				// The plugin's usage is gathered in a child seeded from the caller's usage, merged
				// in, then cleared.
				Usage key = new Usage(usage);

				m_valuePlugin.GetUsage(key);
				usage.Add(key);
				key.Clear();
			}

			// The input counts itself as one result on top of whatever the plugin reported.
			usage.SelfResults = 1;
			usage.AddTotalResults(1);
		}

		/// <summary>
		/// Gets the type of the series produced by this input.  A boolean input
		/// produces a <see cref="BoolSeries"/>; any other input reports the series
		/// type of its value plugin.
		/// </summary>
		/// <value>
		/// <para>
		/// The series <see cref="Type"/>, or <b>null</b> if there is no value
		/// plugin.</para>
		/// </value>
		public Type SeriesType
		{
			get
			{
				if (m_otherInput != null)
					return m_otherInput.SeriesType;

				// A non-boolean input with no plugin reports null rather than a series type.
				if (m_inputType != InputType.Boolean)
					return m_valuePlugin != null ? m_valuePlugin.SeriesType : null;

				return typeof(BoolSeries);
			}
		}

		/// <summary>
		/// Gets or sets a value whether the input should default to a "true" value.
		/// </summary>
		/// <value>
		/// <para>
		/// A <see cref="Boolean"/> value.</para>
		/// </value>
		[DefaultValue(false)]
		public bool Checked
		{
			get
			{
				return m_bChecked;
			}
			set
			{
				m_bChecked = value;

				// Checking the box drops the value plugin. Unchecking leaves the plugin as it is.
				if (value)
					Value = null;
			}
		}

		/// <summary>
		/// Gets or sets the value that determines if this input has a value.  If
		/// this value is false, the input manager will request a check box for the
		/// input that otherwise requires a Value plugin.
		/// </summary>
		/// <value>
		/// <para>
		/// The current value.</para>
		/// </value>
		[DefaultValue(true)]
		public virtual bool HasValue
		{
			get
			{
				// The base input always has a value. Only InputInstance makes this property
				// settable.
				return true;
			}
			set
			{
				throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}

		/// <summary>
		/// Gets the <see cref="IInputManager"/> attached to this function as an
		/// ancestor in the object model.
		/// </summary>
		/// <value>
		/// <para>
		/// The <see cref="IInputManager"/>.</para>
		/// </value>
		public virtual IInputManager InputManager
		{
			get
			{
				return this.Parent as IInputManager;
			}
		}

		/// <summary>
		/// Gets or sets the name of the function.
		/// </summary>
		/// <value>
		/// <para>
		/// A <see cref="String"/> that contains the name of the function.</para>
		/// </value>
		[DefaultValue("")]
		public string InputName
		{
			get
			{
				return m_sName;
			}
			set
			{
				// Case-sensitive compare. Setting the same name again skips the uniqueness check.
				if (String.Compare(m_sName, value, false) != 0)
				{
					// The uniqueness check runs before the assignment, so a throw from
					// ValidateUniqueName keeps the old name. The check is skipped when no
					// InputManager is found.
					InputManager inputManager = this.InputManager as InputManager;
					if (inputManager != null)
						inputManager.ValidateUniqueName(this, value);

					m_sName = value;
				}
			}
		}

		/// <summary>
		/// Array of plugin styles for this input.
		/// </summary>
		[XmlIgnore]
		public TypeStyles InputStyles
		{
			get
			{
				// Non-boolean types go through ValueStyles, which throws for any type it does not
				// list.
				return this.InputType == InputType.Boolean ?
					ValuePlugin.BoolTypes : ValueStyles;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="InputType"/>.
		/// </summary>
		/// <value>
		/// An <see cref="InputType"/> value that specifies the input type for this
		/// instance.
		/// </value>
		public InputType InputType
		{
			get
			{
				return m_inputType;
			}
			set
			{
				// Assigning the current type again is a no-op. Any other change may replace the
				// plugin if its style no longer fits the new type.
				if (m_inputType != value)
				{
					m_inputType = value;
					SetDefaultValuePlugin();
				}
			}
		}

		/// <summary>
		/// Gets or sets the value plugin of this input.
		/// </summary>
		/// <value>
		/// <para>
		/// A <see cref="ValuePlugin"/> instance.</para>
		/// </value>
		[DefaultValue(null)]
		public ValuePlugin Value
		{
			get
			{
				return m_valuePlugin;
			}
			set
			{
				// Null clears the slot without touching the old plugin.
				m_valuePlugin = value;

				if (m_valuePlugin != null)
				{
					// The plugin is bound to this input at slot 0, the only index GetPlugin and
					// SetPlugin accept.
					m_valuePlugin.Parent = this;
					m_valuePlugin.Index = 0;
				}
			}
		}

		#endregion

		#region Base Class Overrides

		/// <summary>
		/// if <c>True</c>, allows this lock to trace the stack when tracing is
		/// enabled.
		/// </summary>
		public override bool AllowLockTrace
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the name of this instance.
		/// </summary>
		/// <value>
		/// <para>
		/// A <see cref="String"/> that contains the name of the instance.</para>
		/// </value>
		public override string LockName
		{
			get
			{
				// Built from the type name and the current input name, so renaming changes the
				// lock name.
				return PSString.JoinSpaceMinus(ObjectTypeName, this.InputName);
			}
		}

		/// <summary>
		/// OnMessage Notification.
		/// </summary>
		/// <param name="code">The message code.</param>
		/// <param name="m">The message of the event.</param>
		/// <returns><b>null</b> if no value could be completed, otherwise the
		/// result of the message.  The message should not be overwritten.</returns>
		public MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			// Messages go only to the value plugin. Without one the result is null.
			if (m_valuePlugin != null)
				return m_valuePlugin.OnMessage(code, m);

			return null;
		}

		/// <summary>
		/// Call the base class, then do some exception checking.
		/// </summary>
		/// <param name="context">The streaming context.</param>
		protected override void _OnDeserialized(StreamingContext context)
		{
			base._OnDeserialized(context);

			// Rules after deserialization: a boolean input must carry no plugin. Any other type
			// must be no higher than MaxInputType, must have a plugin parented to this input, and
			// that plugin's style must be allowed for the type.
			if (m_inputType == InputType.Boolean)
			{
				if (m_valuePlugin != null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);
			}
			else
			{
				// We must have a valid plugin now.
				if (m_inputType > MaxInputType ||
					m_valuePlugin == null || m_valuePlugin.Parent != this)
					throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);

				TypeStyles ts = this.InputStyles;
				if (!ts.IsStyleAllowed(m_valuePlugin.InstanceStyle))
					throw new PSSDKException(PSSDKExceptionCode.InvalidPluginItem);
			}
		}

		/// <summary>
		/// Gets the plugin based on the plugin type and plugin style.
		/// </summary>
		/// <param name="pluginType">The plugin type.</param>
		/// <param name="lInstanceStyle">The plugin style.</param>
		/// <returns>Plugin instance, otherwise <b>null</b>.</returns>
		public Plugin GetChildPlugin(PluginType pluginType, long lInstanceStyle)
		{
			if (m_valuePlugin != null)
				return m_valuePlugin.GetChildPlugin(pluginType, lInstanceStyle);

			return null;
		}

		/// <summary>
		/// Gets the plugin styles for the specified index.
		/// </summary>
		/// <param name="nIndex">The index.</param>
		/// <returns>The allowed PluginStyle's for the specified index.</returns>
		public TypeStyles GetChildStyles(int nIndex)
		{
			// Only slot 0 exists. Any other index throws.
			if (nIndex == 0)
				return this.InputStyles;

			throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
		}

		/// <summary>
		/// Gets the plugin <see cref="PluginType"/> of a plugin for the given index.
		/// </summary>
		/// <param name="nIndex">A <see cref="Int32"/> that contains the index of the
		/// plugin.</param>
		/// <returns>A <see cref="PluginType"/> value that identifies the plugin type.
		/// </returns>
		public PluginType GetChildType(int nIndex)
		{
			if (nIndex == 0)
				return PluginType.Value;

			throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
		}

		/// <summary>
		/// Gets the inherited objects styles, for the specified IPluginParent.
		/// </summary>
		/// <param name="pluginType">The plugin type, which may be
		/// PluginType.Invalid to use any type.</param>
		/// <param name="nIndex">The index, which may be -1 to use any index.</param>
		/// <returns>CellStyles</returns>
		public TypeStyles GetInheritedStyles(PluginType pluginType, int nIndex)
		{
			IPluginParent pluginParent = this.Parent as IPluginParent;

			TypeStyles ts;

			// The parent is asked for styles at any index (-1), whatever index was passed in.
			if (pluginParent != null)
				ts = pluginParent.GetInheritedStyles(pluginType, -1);
			else
				ts = TypeStyles.Empty;

			// This bit is the same one ValueStyles always marks as not allowed.
			if (pluginType == PluginType.Value)
			{
				// Can't have recursive Input's.
				ts.SetAllowedStyle(
					0x1000000000000000L, false);
				ts.SetNotAllowedStyle(
					0x1000000000000000L, true);
			}


			return ts;
		}

		/// <summary>
		/// Gets the plugin at the referenced index.
		/// </summary>
		/// <param name="nIndex">The index, zero-based.</param>
		/// <returns>PluginType</returns>
		public Plugin GetPlugin(int nIndex)
		{
			if (nIndex == 0)
				return m_valuePlugin;

			throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
		}

		/// <summary>
		/// The name of the input.
		/// </summary>
		/// <value>The name of the input.</value>
		public string Name
		{
			get
			{
				return m_sName;
			}
		}

		/// <summary>
		/// Gets the named object above the parent.
		/// </summary>
		/// <value>The named object above the parent.</value>
		public INamedObject NamedParent
		{
			get
			{
				// The search starts at the grandparent. A grandparent that is not named but is a
				// plugin parent passes the question further up. Any other case gives null.
				ChildObject p = this.Parent as ChildObject;
				if (p != null)
				{
					object o = p.Parent;

					if (o != null)
					{
						INamedObject n = o as INamedObject;
						if (n != null)
							return n;

						IPluginParent parent = o as IPluginParent;
						if (parent != null)
							return parent.NamedParent;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Sets the plugin, for the referenced index.
		/// </summary>
		/// <param name="nIndex">The index, zero-based.</param>
		/// <param name="plugin">The Plugin to set.</param>
		/// <exception cref="CydaRo.SDK.PSSDKException">
		/// The plugin type is not valid with the object.</exception>
		public void SetPlugin(int nIndex, Plugin plugin)
		{
			if (nIndex == 0)
			{
				// A plugin that is not a ValuePlugin is rejected just as a bad index would be.
				ValuePlugin value = plugin as ValuePlugin;

				if (value != null)
					this.Value = value;
				else
					throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
			}
			else
				throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
		}

		/// <summary>
		/// <para>
		/// Returns the input to its default state.</para>
		/// </summary>
		public override void Clear()
		{
			base.Clear();

			// Clear resets to a Numeric input with no plugin. SetDefaultValuePlugin then has to
			// install a fresh default plugin.
			m_sName = PSSDK.Unnamed;
			m_inputType = InputType.Numeric;
			m_bChecked = false;
			this.Value = null;

			SetDefaultValuePlugin();
		}

		/// <summary>
		/// <para>
		/// Copies the input from another.</para>
		/// </summary>
		/// <param name="o">
		/// <para>
		/// Another <see cref="ChildObject"/> to copy.</para>
		/// </param>
		/// <param name="bSet">
		/// <para>
		/// A value indicating whether the hard settings should also be 
		/// copied.</para>
		/// </param>
		/// <param name="bTotal">
		/// <para>
		/// A value indicating whether embedded objects should also be 
		/// copied.</para>
		/// </param>
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			Input io = o as Input;
			// Copy expects o to be an Input.
			base.Copy(o, bSet, bTotal);

			m_sName = io.m_sName;
			m_inputType = io.m_inputType;
			m_bChecked = io.m_bChecked;

			// The plugin is copied only with bTotal. Otherwise the current plugin is kept, even if
			// the copied type differs.
			if (bTotal)
			{
				// The clone goes through the Value setter, so it is reparented to this input at
				// slot 0.
				if (io.m_valuePlugin != null)
					this.Value = io.m_valuePlugin.Clone(bSet, true) as ValuePlugin;
				else
					m_valuePlugin = null;
			}
		}

		/// <summary>
		/// Determines whether this instance is using a specified plugin.
		/// </summary>
		/// <param name="o">A <see cref="Object"/> instance to query.</param>
		/// <param name="bRemove">A <see cref="Boolean"/> value that, if <b>true</b>
		/// indicates that the object should be removed from the instance.</param>
		/// <returns><b>true</b> if this instance uses the plugin, otherwise
		/// <b>false</b>.</returns>
		public bool IsObjectUsed(object o, bool bRemove)
		{
			// Without a plugin, nothing is used and nothing is removed.
			return m_valuePlugin != null && m_valuePlugin.IsObjectUsed(o, bRemove);
		}

		#endregion

		#region Private Members

		/// <summary>
		/// My allowed plugin styles based on my type.
		/// </summary>
		/// <value>
		/// <para>
		/// The type styles to use for my input type.</para>
		/// </value>
		private TypeStyles ValueStyles
		{
			get
			{
				// This bit is not allowed for any input type, so an input cannot hold another
				// input.
				long lNotAllowedStyles = 0x1000000000000000L;

				long lDeRefStyles = 0;

				long lAllowedStyles;

				switch (m_inputType)
				{
					case InputType.Boolean:
						lAllowedStyles = 0x8000000L;
						break;
					case InputType.Color:
						lAllowedStyles = 0x40000000L;
						break;
					case InputType.Condition:
						lAllowedStyles = 0x8000000L;
						break;
					case InputType.Date:
						lAllowedStyles = 0x10000000L;
						break;
					case InputType.DateTime:
						lAllowedStyles = 0x30000000L;
						break;
					case InputType.DayOfWeek:
						lAllowedStyles = 0x800000L;
						break;
					case InputType.Integer:
						lAllowedStyles = 0x1L;
						break;
					case InputType.Length:
						// Length uses one mask for both allowed and dereferenced styles. All other
						// types dereference nothing.
						lAllowedStyles = lDeRefStyles = 0x0100000000000001L;
						break;
					case InputType.MarketSession:
						lAllowedStyles = 0x2000000L;
						break;
					case InputType.Month:
						lAllowedStyles = 0x1000000L;
						break;
					case InputType.Numeric:
						lAllowedStyles = 0xFL;
						break;
					case InputType.Price:
						lAllowedStyles = 0x7L;
						break;
					case InputType.Real:
						lAllowedStyles = 0x2L;
						break;
					case InputType.String:
						lAllowedStyles = 0x4000000L;
						break;
					case InputType.Time:
						lAllowedStyles = 0x20000000L;
						break;
					case InputType.TimeSpan:
						lAllowedStyles = 0x80000000L;
						break;
					case InputType.Volume:
						lAllowedStyles = 0xBL;
						break;
					// An input type not listed here cannot produce styles. InputStyles and
					// deserialization then fail.
					default:
						throw new PSSDKException(PSSDKExceptionCode.InvalidPluginItem);

				}

				return new TypeStyles(
					lAllowedStyles, lNotAllowedStyles, lDeRefStyles);
			}
		}
		#endregion

		#region Internal Members

		/// <summary>
		/// Gets a string representation of the object type.
		/// </summary>
		public static string ObjectTypeName
		{
			get
			{
				return global::A.IH.sInput;
			}
		}

		/// <summary>
		/// <para>
		/// Gets or sets another input that this instance delegates its
		/// evaluation, usage and series type to.</para>
		/// </summary>
		/// <value>
		/// <para>
		/// An <see cref="IInput"/>, or null if there is none.</para>
		/// </value>
		[Browsable(false)]
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal virtual IInput OtherInput
		{
			get
			{
				return m_otherInput;
			}
			set
			{
				m_otherInput = value;
			}
		}

		/// <summary>
		/// Return a string displaying the current values.
		/// </summary>
		/// <param name="nVariable"></param>
		/// <param name="nIndex"></param>
		/// <param name="bLong"></param>
		/// <returns></returns>
		public string GetText(int nVariable, int nIndex, bool bLong)
		{
			string sText = string.Empty;

			// A boolean input shows the true or false text. A non-boolean input without a plugin
			// shows NoSource.
			if (m_inputType != InputType.Boolean)
			{
				if (m_valuePlugin != null)
					sText = m_valuePlugin.GetText(nVariable, nIndex, bLong);
				else
					sText = PSSDK.NoSource;
			}
			else
				sText = this.Checked ? global::A.IH.sTrue : global::A.IH.sFalse;

			return sText;
		}

		/// <summary>
		/// Internal function to set up an appropriate plugin.
		/// </summary>
		public void SetDefaultValuePlugin()
		{
			if (m_inputType != InputType.Boolean)
			{
				// A plugin whose style still fits the type is kept, so a type change keeps the
				// user's setting when it can.
				TypeStyles ts = this.InputStyles;

				// first see if the current instance is agreeable.
				if (m_valuePlugin == null ||
					!ts.IsStyleAllowed(m_valuePlugin.InstanceStyle))
				{
					// The plugin manager installs the default plugin for slot 0 of this input.
					PSSDK.PluginManager.SetDefaultPlugin(this, 0, 0);
				}
			}
			else
			{
				// A boolean input must end with no plugin. The check box is reset only when a
				// plugin was present.
				if (m_valuePlugin != null)
				{
					this.Value = null;
					this.Checked = false;
				}
			}
		}

		#endregion
	}
	#endregion
}
