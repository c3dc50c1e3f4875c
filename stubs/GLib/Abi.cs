// Replacement for the GLib layer (stubs/GLib), not the real binding: the field layouts that the
// wrappers' class_abi and abi_info describe.
namespace GLib {

	using System.Collections.Generic;

	public class AbiStruct {
		public List<AbiField> Fields { get; }

		/// <summary>
		/// A field whose offset is -1 follows the one before it, at its alignment.
		/// </summary>
		public AbiStruct (List<AbiField> fields)
		{
			Fields = fields;
			long end = 0;
			foreach (AbiField field in fields) {
				if (field.Offset < 0)
					field.Offset = AbiField.Align (end, field.Alignment);
				end = field.Offset + field.Size;
			}
		}
	}

	public class AbiField {
		internal long Offset;
		internal readonly uint Size;
		internal readonly uint Alignment;

		/// <summary>
		/// The first field of a subclass, placed after the parent's fields.
		/// </summary>
		public AbiField (string name, List<AbiField> previousFields, uint size, string previous, string next, uint alignment, uint bits)
			: this (name, -1, size, previous, next, alignment, bits)
		{
			AbiField last = previousFields.Count == 0 ? null : previousFields[previousFields.Count - 1];
			Offset = last == null ? 0 : Align (last.Offset + last.Size, alignment);
		}

		public AbiField (string name, long offset, uint size, string previous, string next, uint alignment, uint bits)
		{
			Offset = offset;
			Size = size;
			Alignment = alignment;
		}

		internal static long Align (long offset, uint alignment)
		{
			return alignment == 0 ? offset : (offset + alignment - 1) / alignment * alignment;
		}

		/// <summary>
		/// Pointer-sized fields laid one after another from offset 0.
		/// </summary>
		internal static List<AbiField> Chain (int size, params string[] names)
		{
			List<AbiField> fields = new List<AbiField> ();
			for (int i = 0; i < names.Length; i++)
				fields.Add (new AbiField (names[i], i == 0 ? 0 : -1, (uint) size, i == 0 ? null : names[i - 1], i + 1 < names.Length ? names[i + 1] : null, (uint) size, 0));
			return fields;
		}
	}

	public static class AbiStructExtension {
	}
}
