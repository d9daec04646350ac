/*
 * Keeps a non-serialized link to a parent and passes itself as parent to every IRebindable item it
 * holds. Type lookups climb this parent chain, and the link stays null after deserialization until
 * UpdateBackpointers or SetParent runs.
 */
using System;
using System.Collections;

namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// The base of the model collections: passes backpointers to its items
	/// </summary>
	[Serializable]
	public class TypedArrayList : ArrayList, IRebindable, IRebindableParent
	{
		[NonSerialized]
		protected IRebindableParent m_Parent;

		public int AddEx(object value)
		{
			// Plain Add does not bind the item; only AddEx sets this list as the item's parent.
			int nIndex = Add(value);

			if (value is IRebindable)
				((IRebindable)value).UpdateBackpointers(this);

			return nIndex;
		}

		protected void CloneContent(TypedArrayList target)
		{
			// Items that are not ICloneable end up shared by reference, and the copies get no
			// backpointers here.
			foreach (object item in this)
				target.Add(item is ICloneable ? ((ICloneable)item).Clone() : item);
		}

		public virtual bool CanConvertTo(Type parentType)
		{
			return parentType.IsInstanceOfType(this) || (m_Parent != null && m_Parent.CanConvertTo(parentType));
		}

		public virtual object ConvertTo(Type parentType)
		{
			if (parentType.IsInstanceOfType(this)) return this;
			// Climbs the chain one level; null when no ancestor matches.
			if (m_Parent != null && m_Parent.CanConvertTo(parentType)) return m_Parent.ConvertTo(parentType);
			return null;
		}

		public virtual void ClearBackpointers()
		{
			m_Parent = null;

			foreach (object item in this)
				if (item is IRebindable)
					((IRebindable)item).ClearBackpointers();
		}

		public virtual void CreateNonSerializedObjects()
		{
			foreach (object item in this)
				if (item is IRebindable)
					((IRebindable)item).CreateNonSerializedObjects();
		}

		public virtual IRebindableParent GetParent()
		{
			return m_Parent;
		}

		public virtual void SetParent(IRebindableParent parent)
		{
			m_Parent = parent;
		}

		public virtual void UpdateBackpointers(IRebindableParent parent)
		{
			m_Parent = parent;

			// Items get this list rather than parent, so each level points to its direct
			// container.
			foreach (object item in this)
				if (item is IRebindable)
					((IRebindable)item).UpdateBackpointers(this);
		}
	}
}
