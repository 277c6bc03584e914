using System.Collections;
using System.ComponentModel;
using System.Reflection;

namespace DalvaNex
{
	/// <summary>
	/// Edit rollback by reflection: public settable property values are recorded at BeginEdit and
	/// written back on CancelEdit.
	/// </summary>
	public abstract class ObjectBase : IEditableObject
	{
		protected ObjectBase()
		{
		}
		
		private Hashtable props;
		
		#region IEditableObject implementation
		
		/// <summary>
		/// Store the original value of each property in the Hashtable for later use.
		/// Does nothing if <see cref="M:BeginEdit"/> has already been called.
		/// </summary>
		public void BeginEdit()
		{
			// Guard against multiple calls so we don't stomp our pristine copy
			if (null != this.props)
				return;
			
			// Indexer properties are also returned here; calling GetValue on one with no index
			// arguments throws, so they are skipped here and in CancelEdit.
			PropertyInfo[] properties = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
			
			// With no public properties this capacity is -1 and the Hashtable constructor throws.
			this.props = new Hashtable(properties.Length - 1);
			// minus one because we will not handle the indexer
			for (int i = 0; i < properties.Length; i++)
			{
				if (null == properties[i].GetSetMethod() || properties[i].GetIndexParameters().Length > 0)
					continue;
				// Skip properties that do not have a setter since we cannot re-mutate them
				object value = properties[i].GetValue(this, null);
				this.props.Add(properties[i].Name, value);
			}
		}
		
		/// <summary>
		/// Revert all changes made since the last call to <see cref="M:BeginEdit"/>.
		/// </summary>
		public virtual void CancelEdit()
		{
			if (null == this.props)
				return;
			
			PropertyInfo[] properties = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
			for (int i = 0; i < properties.Length; i++)
			{
				if (null == properties[i].GetSetMethod() || properties[i].GetIndexParameters().Length > 0)
					continue;
				// Skip properties that do not have a setter since we cannot re-mutate them
				object value = this.props[properties[i].Name];
				// Restores references, not copies: a reference-type property mutated in place
				// keeps its changes.
				properties[i].SetValue(this, value, null);
			}
			
			this.props = null;
		}
		
		/// <summary>
		/// Drop the undo buffer.
		/// </summary>
		public void EndEdit()
		{
			this.props = null;
		}
		
		#endregion
	}
}
