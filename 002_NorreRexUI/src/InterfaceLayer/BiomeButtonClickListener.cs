/*
 * Feeds click and long-click events into a BiomeButtonBase's flags, haptic feedback and animation.
 * With MultiClickDelay set, a click within 850 ms of the last accepted one is dropped; that time
 * is kept in the static BiomeButtonBase.m_nTick, which every button shares.
 */
#region Using Directives

using Android.Views;
using System;

#endregion

namespace NorreRex.UI.InterfaceLayer
{
	internal class BiomeButtonClickListener : Java.Lang.Object, View.IOnLongClickListener, View.IOnClickListener
	{
#region Member Variables
		private BiomeButtonBase m_button;
		private const int MULTI_CLICK_DELAY = 850;
#endregion

		public BiomeButtonClickListener(BiomeButtonBase _button)
		{
			m_button = _button;
		}

		public bool OnLongClick(View v)
		{
			m_button.PerformHapticFeedback(FeedbackConstants.LongPress);
			m_button.m_bLongClicked = true;
			m_button.m_bClicked = false;
			m_button.PerformAnimation();

			// Returning false leaves the long press unconsumed, so Android can still deliver
			// OnClick on release.
			return false;
		}

		public void OnClick(View v)
		{
			if (m_button.MultiClickDelay == false || TickCountDiff() > MULTI_CLICK_DELAY)
			{
				m_button.PerformHapticFeedback(FeedbackConstants.VirtualKey);
				m_button.m_bLongClicked = false;
				m_button.m_bClicked = true;
				m_button.PerformAnimation();
				BiomeButtonBase.m_nTick = Environment.TickCount;
			}
		}

		private int TickCountDiff()
		{
			int sub = Math.Abs(Environment.TickCount - (BiomeButtonBase.m_nTick));

			return sub;
		}
	}
}
