/*
 * Deep copies an object by a binary serialization round trip through memory, then lets a
 * rebindable copy recreate its non-serialized state. Each rebinding method collects the object's
 * rebindable child fields by reflection and forwards one call to each child.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// Deep copies objects and walks their child fields to rebind backpointers
	/// </summary>
	public class ReflectorReplicator
	{
		public object Replicate(object obj)
		{
			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream stream = new MemoryStream();

			formatter.Serialize(stream, obj);
			stream.Position = 0;
			object copy = formatter.Deserialize(stream);

			// Fields marked NonSerialized come back as defaults after deserializing, so this gives
			// the copy its chance to recreate them.
			if (copy is IRebindable)
				((IRebindable)copy).CreateNonSerializedObjects();

			return copy;
		}

		public void CreateNonSerializedObjects(object obj)
		{
			foreach (IRebindable child in GetChildren(obj))
				child.CreateNonSerializedObjects();
		}

		public void UpdateBackpointers(object obj, IRebindableParent parent)
		{
			foreach (IRebindable child in GetChildren(obj))
				child.UpdateBackpointers(parent);
		}

		public void ClearBackpointers(object obj)
		{
			foreach (IRebindable child in GetChildren(obj))
				child.ClearBackpointers();
		}

		private System.Collections.ArrayList GetChildren(object obj)
		{
			System.Collections.ArrayList arrChildren = new System.Collections.ArrayList();

			// The loop walks up the base types because DeclaredOnly returns only the fields a type
			// declares itself. Walking up is what picks up private base fields.
			for (Type type = obj.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo[] arrFields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

				foreach (FieldInfo field in arrFields)
				{
					// Non-serialized fields are skipped unless marked ChildField, so backpointers
					// such as a parent reference are not treated as children.
					if (field.IsNotSerialized && !field.IsDefined(typeof(ChildFieldAttribute), false))
						continue;

					object value = field.GetValue(obj);

					// The object itself is excluded, so a call is never forwarded back to it.
					if (value is IRebindable && value != obj)
						arrChildren.Add(value);
				}
			}

			return arrChildren;
		}
	}
}
