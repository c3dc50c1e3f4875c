using System;
using System.Runtime.InteropServices;

/// <summary>
/// Turns the engine's exported functions into the delegates that the wrapper classes call.
/// </summary>
public static class FuncLoader {

	/// <summary>
	/// The delegate for a function's address, or null for a zero address.
	/// </summary>
	public static T LoadFunction<T> (IntPtr address) where T : class
	{
		if (address == IntPtr.Zero)
			return null;
		return Marshal.GetDelegateForFunctionPointer<T> (address);
	}

	/// <summary>
	/// The address of an exported symbol, or zero where the library lacks it.
	/// </summary>
	public static IntPtr GetProcAddress (IntPtr library, string name)
	{
		NativeLibrary.TryGetExport (library, name, out IntPtr address);
		return address;
	}
}
