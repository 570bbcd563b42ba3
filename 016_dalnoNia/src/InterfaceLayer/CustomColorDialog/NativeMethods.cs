using System;
using System.Runtime.InteropServices;

namespace dalnoNia.InterfaceLayer.CustomColorDialog
{
	/// <summary>
	/// Win32 calls used by the colour dialog controls.</summary>
	internal static class NativeMethods
	{
		/// <summary>
		/// Sends a message to a window; AlphaSlider reports its value to its parent this way.</summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		internal static extern IntPtr SendMessage(IntPtr hWnd, uint msg, uint wParam, string lParam);
	}
}
