using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace NorreRex.UI
{	
    /// <summary>
    /// Connector to native Windows API
    /// </summary>
    public class UINativeAPI
    {

		/// <summary> WinAPI function for getting state of a keyboard key </summary>
		/// <param name="key">Virtual-key code</param>
		/// <returns>High-order bit set if the key is down, low-order bit set if the key is toggled</returns>
		[DllImport("user32.dll", EntryPoint = "GetKeyState")]
		public static extern int GetKeyState(Keys key);
    }
}
