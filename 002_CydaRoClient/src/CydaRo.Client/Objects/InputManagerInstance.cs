using System;
using System.ComponentModel;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Objects;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// The inputs a user chose for one use of an input manager: one <see cref="InputInstance"/> per input.
	/// </summary>
	[Serializable]
	public sealed class InputManagerInstance : ObjectInstanceData
	{
		private InputManager m_inputManager;
		private PSList<IInput> m_inputs = new PSList<IInput>();

		public InputManagerInstance()
		{
		}

		public InputManagerInstance(InputManager inputManager)
		{
			m_inputManager = inputManager;
			Update();
		}

		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IInputManager InputManager
		{
			get { return m_inputManager; }
			set
			{
				m_inputManager = value as InputManager;
				Update();
			}
		}

		[XmlArrayItem("Input")]
		[XmlArray("Inputs")]
		public PSList<IInput> Inputs
		{
			get { return m_inputs; }
			set
			{
				if (value == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
				}
				for (int n = 0, count = value.Count; n < count; n++)
				{
					InputInstance item = value[n] as InputInstance;
					if (item == null)
					{
						throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
					}
					item.Parent = this;
				}
				m_inputs = value;
			}
		}

		public void Update()
		{
			if (m_inputManager == null)
			{
				return;
			}
			PSList<IInput> inputs = m_inputManager.Inputs;
			int nCount = inputs.Count;
			for (int n = 0; n < nCount; n++)
			{
				Input input = inputs[n] as Input;
				InputInstance instance = (n < m_inputs.Count) ? m_inputs[n] as InputInstance : null;
				if (instance == null || string.Compare(instance.InputName, input.InputName, true) != 0)
				{
					instance = new InputInstance(this);
					instance.Copy(input, true, true);
					instance.HasValue = false;
					if (n < m_inputs.Count)
					{
						m_inputs[n] = instance;
					}
					else
					{
						m_inputs.Add(instance);
					}
				}
				else
				{
					instance.UpdateValue(input);
				}
			}
			while (m_inputs.Count > nCount)
			{
				m_inputs.RemoveAt(m_inputs.Count - 1);
			}
		}

		public override void Clear()
		{
			base.Clear();
			if (m_inputs != null)
			{
				m_inputs.Clear();
			}
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			InputManagerInstance instance = o as InputManagerInstance;
			base.Copy(o, bSet, bTotal);
			m_inputManager = instance.m_inputManager;
			if (bTotal)
			{
				Inputs = instance.m_inputs.Clone(bSet, true);
			}
		}
	}
}
