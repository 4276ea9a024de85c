/*
 * Keeps an ordered list of Input objects under one parent and finds them by name, ignoring case.
 * It inserts, moves, replaces and removes inputs, and each item's Parent is set to this manager
 * when it is added and cleared when it is removed. Assigning Data pairs each input by position
 * with the input at the same index in an InputManagerInstance, through OtherInput. Usage is
 * gathered from each input into the caller's Usage, and disposal releases the list.
 */
using System;
using System.Collections.Generic;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Analytics;
using CydaRo.SDK;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using CydaRo.SDK.Plugins;

namespace CydaRo.Client.Objects
{
	#region Class InputManager
	/// <summary>
	/// InputManager maintains the list of Inputs associated to this
	/// study.  Each Input can be hosted on different plugins in a variety
	/// of ways, but this enables them to work together.
	/// </summary>
	[Serializable()]
	public class InputManager: ChildObject, IInputManager, IEvaluator, IObjectInstanceProvider, IObjectParent<IInput>
	{
		#region Data

		private InputManagerInstance m_instance = null;
		private PSList<IInput> m_inputs = new PSList<IInput>();
		#endregion
		/************************************************************

		Construction

		************************************************************/
		#region Public Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="InputManager"/> class.
		/// </summary>
		public InputManager()
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="InputManager"/> class.
		/// </summary>
		/// <param name="parent">The parent.</param>
		public InputManager(IInputManagerParent parent)
			: base(parent)
		{
		}
		#endregion
		#region Public Methods

		#region Analytics

		public bool Evaluate(Evaluation evaluation)
		{
			// Returns false when there are no inputs; with one or more inputs it throws
			// NotSupported.
			int nCount = m_inputs.Count;
			if(nCount > 0)
			{
				IInput input;
				for(int n = 0; n < nCount; n++)
					input = m_inputs[n];
				throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
			return false;
		}
		public void GetUsage(Usage usage)
		{
			int nCount = m_inputs.Count;
			if(nCount > 0)
			{
				// One scratch Usage built from the caller's is reused. Each input fills it, its
				// figures are added into usage, and it is cleared before the next input.
				Usage u = new Usage(usage);
				IInput i;
				for(int n = 0; n < nCount; n++)
				{
					i = m_inputs[n];
					i.GetUsage(u);
					usage.Add(u);
					u.Clear();
				}
				// The self and total result counts of 1 are added only when at least one input
				// exists.
				usage.SelfResults = 1;
				usage.AddTotalResults(1);
			}
		}

		#endregion

		public System.Type SeriesType
		{
			get
			{
				return null;
			}
		}


		/// <summary>
		/// This searches for the input with the name given.
		/// </summary>
		/// <returns>null if it does not exist in this collection.</returns>
		public IInput FindInput(string sName)
		{
			// Null or empty names never match. The comparison ignores case and the first match in
			// list order wins, so "price" finds an input named "Price".
			if(string.IsNullOrEmpty(sName))
				return null;
			int nCount = m_inputs.Count;
			if(nCount > 0)
			{
				IInput item;
				for(int n = 0; n < nCount; n++)
				{
					item = m_inputs[n];
					if(string.Compare(item.Name, sName, true) == 0)
						return item;
				}
			}
			return null;
		}


		#endregion
		#region Protected Methods

		/// <summary>
		/// Override this method to perform any any action
		/// immediately after an object is deserialized.
		/// </summary>
		/// <param name="context">
		/// The StreamingContext that indicates the caller and provides
		/// serialization context information.
		/// </param>
		protected override void _OnDeserialized(StreamingContext context)
		{
			base._OnDeserialized(context);
			// After deserialization the list must exist; a missing one makes the object invalid.
			if(m_inputs == null)
				throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
		}
		protected override bool PerformDisposeOperation()
		{
			bool bOK = base.PerformDisposeOperation();
			// The list is released only when the base disposal reports success.
			if(bOK)
				Cleanup();
			return bOK;
		}

		void Cleanup()
		{
			if(m_inputs != null)
			{
				m_inputs.SetCapacity(0);
				m_inputs = null;
			}
		}
		#endregion
		#region Public Properties

		public ObjectInstanceData CreateData()
		{
			return new InputManagerInstance(this);
		}
		[XmlIgnore()]
		public ObjectInstanceData Data
		{
			get
			{
				return m_instance;
			}
			set
			{
				// A value that is not an InputManagerInstance is stored as null, which then clears
				// every input's OtherInput link.
				m_instance = value as InputManagerInstance;
				UpdateOtherInputs();
			}
		}

		public IInput CreateObject(IInput nextObject)
		{
			// Creates an Input owned by this manager and places it relative to nextObject. It then
			// tells the parent about it when the parent is a NamedObject.
			Input input = new Input(this);
			InsertObject(input, nextObject);
			NamedObject named = Parent as NamedObject;
			if(named != null)
			{
				named.OnAddObject(input);
			}
			return input;
		}
		public void ForEachObject(Action<IInput> action)
		{
			if(m_inputs.Count > 0)
				m_inputs.ForEach(action);
		}

		public IInput GetObject(int nObject)
		{
			return m_inputs[nObject];
		}

		public int GetObjectIndex(IInput o)
		{
			return m_inputs.IndexOf(o);
		}
		public void InsertObject(IInput o, IInput nextObject)
		{
			Input input = o as Input;
			m_inputs.Insert(o, nextObject);
			input.Parent = this;
		}
		public void MoveObject(IInput o, IInput oNext)
		{
			// Remove clears Parent and Insert sets it again, so the input ends up parented here at
			// its new place.
			RemoveObject(o);
			InsertObject(o, oNext);
		}

		public int ObjectCount
		{
			get
			{
				return m_inputs.Count;
			}
		}
		public void RemoveObject(IInput o)
		{
			Input input = o as Input;
			m_inputs.Remove(o);
			input.Parent = null;
		}

		public void ReplaceObject(IInput oNew, IInput oOld)
		{
			// The old input is passed as the neighbour for placing the new one, so it must still
			// be in the list; it is removed only afterwards.
			InsertObject(oNew, oOld);
			RemoveObject(oOld);
		}

		public void SetObjectEnabled(IInput o, bool bEnabled)
		{
		}
		public override void Clear()
		{
			base.Clear();
			m_inputs.SetCapacity(0);
		}
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			InputManager c = o as InputManager;
			base.Copy(o, bSet, bTotal);
			// Inputs are copied only for a total copy. The clone goes through the Inputs setter,
			// which parents every cloned item to this manager.
			if(bTotal)
				this.Inputs = (PSList<IInput>)c.m_inputs.Clone(bSet, true);

		}
		internal void ValidateUniqueName(Input input, string sName)
		{
			// Throws for a null or empty name, or when a different input already has the name
			// ignoring case. Renaming an input to another casing of its own name passes, because
			// the match is the same instance.
			if(string.IsNullOrEmpty(sName))
				throw new PSSDKException(PSSDKExceptionCode.InvalidString);
			Input i = FindInput(sName) as Input;
			if(i != null && i != input)
				throw new PSSDKException(PSSDKExceptionCode.NameNotUnique, sName);
		}
		public bool IsInputUsed(object key, bool bValidate)
		{
			Input input;
			int nCount = m_inputs.Count;
			// Returns true as soon as any input reports the key as used, and false for an empty
			// list.
			for(int n = 0; n < nCount; n++)
			{
				input = m_inputs[n] as Input;
				if(input.IsObjectUsed(key, bValidate))
					return true;
			}
			return false;
		}
		private void UpdateOtherInputs()
		{
			Input input;
			int nCount = m_inputs.Count;
			// Inputs are paired by index: the input at position n gets the instance's input at
			// position n as OtherInput, or null when that one has no value. Without an instance,
			// all links are cleared.
			if(m_instance != null)
			{
				PSList<IInput> inputs = m_instance.Inputs;
				int nCountInputs = inputs.Count;
				for(int n = 0; n < nCount; n++)
				{
					input = m_inputs[n] as Input;
					Input ii = inputs[n] as Input;
					if(!ii.HasValue)
						ii = null;
					input.OtherInput = ii;
				}
			}
			else
			{
				for(int n = 0; n < nCount; n++)
				{
					input = m_inputs[n] as Input;
					input.OtherInput = null;
				}
			}
		}
		#region CydaRo (XML Schema) Serialization

		[XmlArrayItem("Input")]
		[XmlArray("Inputs")]
		public PSList<IInput> Inputs
		{
			get
			{
				return m_inputs;
			}
			set
			{
				// A null list, or any entry that is not an Input, is rejected. Each item is
				// parented to this manager before the list is adopted.
				if(value == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
				int nCount = value.Count;
				Input item;
				for(int n = 0; n < nCount; n++)
				{
					item = value[n] as Input;
					if(item == null)
						throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
					item.Parent = this;
				}
				m_inputs = value;
			}
		}

		#endregion
		#endregion
	}

	#endregion
}
