using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel;
using CydaRo.SDK;
using CydaRo.SDK.Objects;
using CydaRo.Client.Charting;

namespace CydaRo.Client.Plugins
{
[Serializable]
public class SymbolSection : ChildObject, IObjectRefListParent
{
	public SymbolSection()
	{
	}
	
	public SymbolSection(ISymbolSectionOwner owner) : base(owner)
	{
	}
	
	/// <summary>
	/// Slot order is fixed: GetSymbolList reads index 0 and GetMarket reads index 1. The
	/// ObjectRefList setter requires exactly this many entries.
	/// </summary>
	private static readonly ObjectRefListItem[] s_aObjectRefs = new ObjectRefListItem[]
	{
		new ObjectRefListItem(ObjectType.SymbolList, TypeStyles.Full, LinkResolution.None),
		new ObjectRefListItem(ObjectType.Market, TypeStyles.Full)
	};
	
	/// <summary>
	/// A deserialized section must have both its reference list and its parent.
	/// </summary>
	protected override void _OnDeserialized(StreamingContext context)
	{
		base._OnDeserialized(context);
		
		if (m_objectRefList == null || Parent == null)
			throw new PSSDKException(PSSDKExceptionCode.BadStreaming);
	}
	
	public ObjectRefListItem[] ListItems
	{
		get {
			return s_aObjectRefs;
		}
	}
	
	public ObjectRefList ObjectRefList
	{
		get {
			return m_objectRefList;
		}
		
		// Rejects lists of the wrong length and takes ownership by setting the list's parent.
		set {
			if (value == null || value.Count != s_aObjectRefs.Length)
				throw new PSSDKException(PSSDKExceptionCode.BadStreaming);
				
			m_objectRefList = value;
			m_objectRefList.Parent = this;
		}
	}
	
	public override void Clear()
	{
		base.Clear();
		
		if (m_objectRefList == null)
			ObjectRefList = new ObjectRefList(this);
			
		m_embeddedList = null;
		m_nActive = 0;
		m_sLabel = string.Empty;
		m_sSymbols = string.Empty;
		m_style = DefaultStyle;
		m_objectRefList.Clear();
		m_type = SymbolSectionType.Linked;
	}
	
	/// <summary>
	/// o must be a SymbolSection. Scalar fields are always copied, but the reference list and
	/// embedded list only when bTotal. Afterwards the symbol text is normalized: with an embedded
	/// list, m_sSymbols is emptied; otherwise the Symbols setter tries to build a list from the
	/// text.
	/// </summary>
	public override void Copy(object o, bool bSet, bool bTotal)
	{
		SymbolSection section = o as SymbolSection;
		
		base.Copy(o, bSet, bTotal);
		m_nActive = section.m_nActive;
		m_sLabel = section.m_sLabel;
		m_sSymbols = section.m_sSymbols;
		m_style = section.m_style;
		m_type = section.m_type;

		if (bTotal)
		{
			ObjectRefList = section.m_objectRefList.Clone(bSet, true) as ObjectRefList;
			
			if (section.m_embeddedList != null)
				m_embeddedList = (section.m_embeddedList.Clone(bSet, true)) as ISymbolListObject;
			else
				m_embeddedList = null;
		}

		if (m_embeddedList != null)
			m_sSymbols = string.Empty;
		else
			Symbols = m_sSymbols;
	}
	
	public bool IsObjectUsed(object o, bool bMarket)
	{
		if (m_objectRefList != null)
			if (m_objectRefList.IsObjectUsed(o, bMarket))
				return true;
			
		return false;
	}
	
	public IMarketObject GetMarket(bool bBindData)
	{
		return m_objectRefList.GetObject(1, bBindData) as IMarketObject;
	}
	
	public ISymbolListObject GetSymbolList(bool bBindData)
	{
		return m_objectRefList.GetObject(0, bBindData) as ISymbolListObject;
	}
	
	
	public bool UpdateObjectName(INamedObject o, string sName)
	{
		if (m_objectRefList != null && m_objectRefList.UpdateObjectName(o, sName))
			return true;
			
		return false;
	}
	
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	[XmlIgnore]
	public int Active
	{
		get {
			return m_nActive;
		}
		
		set {
			m_nActive = value;
		}
	}
	
	/// <summary>
	/// Embedded sections, and linked ones not using the list name, show their own label. All others
	/// show the linked list's name.
	/// </summary>
	public string ActiveLabel
	{
		get {
			if (Embedded || Linked && !UseSymbolListName)
				return m_sLabel;
				
			return SymbolListLabel;
		}
	}
	
	public IMarketObject ActiveMarket
	{
		// A disabled section has no market. Embedded sections use the market slot, and linked ones
		// use their symbol list's default market.
		get {
			if (Enabled)
			{
				if (Embedded)
					return GetMarket(false);
					
				ISymbolListObject list = GetSymbolList(false);
				
				if (list != null)
					return list.DefaultMarket;
			}
			
			return null;
		}
	}
	
	public ISymbolListObject ActiveSymbolList
	{
		get {
			if (Enabled)
			{
				if (Embedded)
					return m_embeddedList;
					
				return GetSymbolList(false);
			}
			
			return null;
		}
	}
	
	/// <summary>
	/// Unlike ActiveSymbolList, this ignores Enabled.
	/// </summary>
	public string ActiveSymbols
	{
		get {
			if (Embedded)
			{
				if (m_embeddedList != null)
					return m_embeddedList.Tickers;
			}
			else
			{
				ISymbolListObject list = GetSymbolList(false);
				
				if (list != null)
					return list.Tickers;
			}
			
			return string.Empty;
		}
	}
	
	public string DisplayText
	{
		get {
			string sText = ActiveLabel;
			
			if (string.IsNullOrEmpty(sText))
			{
				if (Embedded)
				{
					sText = Symbols;
					
					if (string.IsNullOrEmpty(sText))
						sText = global::A.IH.sEmbeddedSymbolsSection;
				}
				else
				{
					sText = SymbolListLabel;
					
					if (string.IsNullOrEmpty(sText))
						sText = global::A.IH.sLinkedSymbolsSection;
				}
			}
			
			return sText;
		}
	}
	
	public bool Embedded
	{
		get {
			return m_type == SymbolSectionType.Embedded;
		}
	}
	
	[DefaultValue("")]
	public string Label
	{
		get {
			return m_sLabel;
		}
		
		set {
			m_sLabel = value;
		}
	}
	
	public bool Linked
	{
		get {
			return m_type == SymbolSectionType.Linked;
		}
	}
	
	public virtual string MarketName
	{
		get {
			return global::A.IH.sSymbolSectionMarket;
		}
	}
	
	[XmlIgnore]
	public int SymbolCount
	{
		get {
			ISymbolListObject list = ActiveSymbolList;
			
			if (list != null)
				return list.ObjectCount;
				
			return 0;
		}
	}
	
	public string SymbolListLabel
	{
		get {
			ObjectRef objectRef = m_objectRefList[0];
			
			if (objectRef != null)
			{
				objectRef.GetObject(false);
				return objectRef.Name;
			}
			
			return string.Empty;
		}
	}
	
	public virtual string SymbolListName
	{
		get {
			return global::A.IH.sSymbolSectionSymbolList;
		}
	}
	
	public string Symbols
	{
		get {
			if (m_embeddedList != null)
				return m_embeddedList.Tickers;
				
			return m_sSymbols;
		}
		
		// Text is moved into the embedded list, creating the list if needed, and m_sSymbols is
		// then emptied. Empty text with no list stays in m_sSymbols. If creation or assignment
		// throws, the list is dropped and the text stays in m_sSymbols.
		set {
			m_sSymbols = value;
			
			try
			{
				if (!string.IsNullOrEmpty(m_sSymbols) && m_embeddedList == null)
					m_embeddedList = PSSDK.ObjectLibrary.CreateObject(null, ObjectType.SymbolList, null) as ISymbolListObject;
					
				if (m_embeddedList != null)
				{
					m_embeddedList.Tickers = m_sSymbols;
					m_sSymbols = string.Empty;
				}
			}
			catch
			{
				m_embeddedList = null;
			}
		}
	}
	
	public SymbolSectionType Type
	{
		get {
			return m_type;
		}
		
		set {
			m_type = value;
		}
	}
	
	[XmlIgnore]
	public bool Enabled
	{
		get {
			return (m_style & SymbolSectionStyle.Enabled) != 0;
		}
		
		set {
			SetStyle(SymbolSectionStyle.Enabled, value);
		}
	}
	
	private void SetStyle(SymbolSectionStyle style, bool bSet)
	{
		if (bSet)
		{
			m_style |= style;
			return;
		}
		
		m_style &= ~style;
	}
	
	[DefaultValue(DefaultStyle)]
	public SymbolSectionStyle Style
	{
		get {
			return m_style;
		}
		
		set {
			m_style = value;
		}
	}
	
	[XmlIgnore]
	public bool UseSymbolListName
	{
		get {
			return (m_style & SymbolSectionStyle.UseSymbolListName) != 0;
		}
		
		set {
			SetStyle(SymbolSectionStyle.UseSymbolListName, value);
		}
	}
	
	/// <summary>
	/// Clear resets the style to this value.
	/// </summary>
	public const SymbolSectionStyle DefaultStyle = SymbolSectionStyle.Enabled | SymbolSectionStyle.UseSymbolListName;
	
	private ISymbolListObject m_embeddedList;
	private int m_nActive;
	private ObjectRefList m_objectRefList;
	private string m_sLabel;
	private string m_sSymbols;
	private SymbolSectionStyle m_style;
	private SymbolSectionType m_type;
}

}
