/*
 * Holds two fixed zoom values as static properties, read through the class name without creating
 * an instance.
 */
using System;

namespace NorreRex.UI.InterfaceLayer.ImageBox
{
	public class Zoom
	{

        public static Single Fit
        {
            get { return -1f; }
        }

        public static Single Resolution
        {
            get { return 1f; }  
        }

        /// <summary>
        /// Private, so code outside this class cannot create an instance.
        /// </summary>
        private Zoom()
		{

		}
	}
}
