using System;
using System.Collections.Generic;
using System.Linq;

using Android.Graphics;
using Android.Media;
using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.UI.Constants;
using NorreRex.UI.ControlLayer.Pages.Animations;
using NorreRex.UI.PresentationLayer;

namespace NorreRex.UI.ControlLayer.Pages
{
	/// <summary>
	/// Coordinates the page-state history and the stack of nav sequences; the most recent instance
	/// constructed is exposed through Instance, so creating a second controller replaces the first.
	/// </summary>
	public class PageController : IPlatformPageController, IDisposable
	{
		#region Member Data

		private PageStateStack m_stkPageStates;
		private Stack<NavSequenceBase> m_stkNavSequences;
		/// <summary>
		/// Set in Construct; stays null until a controller has been created through the public
		/// constructor.
		/// </summary>
		private static PageController m_gcInstancePointer = null;
		private bool m_bShowAllTransitions;
		private SingleScreenStartupDelegate m_delSingleScreenStartup;
		private bool m_bUIClosing;
		private bool m_bSingleScreenMode;
		private bool m_bDisposed;

		private PageAnimationController m_animationController;
		private IPageFactory m_pageFactory;
		private IPageAnimationFactory m_pageAnimationFactory;
		private object m_pageParent;

		#endregion
		#region Public Properties

		public event EventHandler Cancelled;

		/// <summary>
		/// Gets or sets the nav sequence
		/// </summary>
		/// <value>The nav sequence.</value>
		public Stack<NavSequenceBase> NavSequence
		{
			get { return m_stkNavSequences; }
		}

		public IPageFactory PageFactory
		{
			get { return m_pageFactory; }
		}

		public object PageParent
		{
			get { return m_pageParent; }
		}

		public bool UIClosing
		{
			get
			{
				return m_bUIClosing;
			}
			set
			{
				m_bUIClosing = value;
			}
		}

		public bool SingleScreenMode
		{
			get
			{
				return m_bSingleScreenMode;
			}
			set
			{
				m_bSingleScreenMode = value;
			}
		}


		/// <summary>
		/// Gets or sets whether or not to show all page transitions.
		/// A page controller will show page transitions unless this flag is true.
		/// </summary>
		/// <value>True to show all transitions, False to only show transitions for advancing pages.</value>
		public bool ShowAllTransitions
		{
			get
			{
				return m_bShowAllTransitions;
			}
			set
			{
				m_bShowAllTransitions = value;
			}
		}

		public PageBase NextPage
		{
			get { return m_pNextPage; }
			internal set { m_pNextPage = value; }
		}
		public PageBase CurrentPage
		{
			get { return m_pCurrentPage; }
			internal set { m_pCurrentPage = value; }
		}

		private PageBase m_pNextPage;
		private PageBase m_pCurrentPage;

		#endregion
		#region Public Helper Properties

		/// <summary>
		/// Gets the singleton dude!
		/// </summary>
		/// <value>The instance.</value>
		public static PageController Instance
		{
			get
			{
				// A missing instance is only traced, not thrown, so callers still receive null and
				// must check for it.
				if (m_gcInstancePointer == null)
				{
					TraceFileHelper.Exception("PageController.Instance IS NULL!");
				}
				return m_gcInstancePointer;
			}
		}

		/// <summary>
		/// Returns the most current page state on top of the stack.
		/// </summary>
		/// <value>The current state of the page.</value>
		public PageState CurrentPageState
		{
			get
			{
				PageState psReturn = null;

				// Returns null on an empty history rather than letting Peek throw.
				if (m_stkPageStates.Count > 0)
				{
					psReturn = m_stkPageStates.Peek();
				}

				return psReturn;
			}
		}

		//we are using previouspeek for movement backwards (it is sometimes used for forwards as well).
		public PageState PreviousPageStatePeek
		{
			get
			{
				PageState psReturn = null;

				// ElementAt(1) is the state just under the top of the stack, i.e. the page that a
				// single step back would show.
				if (m_stkPageStates.Count > 1)
				{
					psReturn = m_stkPageStates.ElementAt(1);
				}

				return psReturn;
			}
		}

		public PageStateStack PageStates
		{
			get
			{
				return m_stkPageStates;
			}
		}

		public PageControllerDirection Direction { get; set; }
		#endregion

		#region Public Methods

		/// <summary>
		/// Starts the specified [page state].
		/// </summary>
		/// <param name="_psStartingPage">The page state.</param>
		public void Startup(PageState _psStartingPage)
		{
			// In single-screen mode nothing is shown unless a startup delegate exists; the passed
			// starting state is ignored and the delegate fills a blank one instead.
			if (SingleScreenMode == false)
			{
				Next(_psStartingPage);
			}
			else
			{
				// Call starup delegate is caller doesn't
				// overloaded to use it
				if (m_delSingleScreenStartup != null)
				{
					PageState psStartingPage = new PageState();
					m_delSingleScreenStartup(this, psStartingPage);
					Next(psStartingPage);
				}
			}
		}

		/// <summary>
		/// Replaces the specified page states, retaining animation setting from current.
		/// </summary>
		/// <param name="_state">The next.</param>
		public void ReplaceSkip(PageState _state, params Type[] _arySkipPageTypes)
		{

			// Needs at least two states, because the loop keeps one state on the stack to push the
			// replacement over.
			if (m_stkPageStates.Count < 2 || _arySkipPageTypes == null)
				return;

			// Carries the animation of the states being removed, so the replacement page animates
			// the way the skipped pages did.
			PageState psAnimationHolder = new PageState();
			PageState psPopping = m_stkPageStates.Peek();

			// Count > 1 keeps the bottom state, so the Peek after each pop never runs on an empty
			// stack.
			while (m_stkPageStates.Count > 1 && ReflectionHelper.ContainsRelatedType(_arySkipPageTypes, psPopping.PageType))
			{
				this.PopPageStatesAndUpdateSequence();
				psPopping = m_stkPageStates.Peek();

				//transfer animation settings
				PageState.CloneAnimationSettings(psPopping, psAnimationHolder);
			}

			// This check uses exact type equality while the loop matches related types, so a
			// subclass of a skipped type can remain on top without throwing here.
			if (_arySkipPageTypes.Contains(psPopping.PageType) == true)
				throw new Exception("No pages outside the skipped set.");

			// The popped states are disposed here, before Next pushes, so Next never animates from
			// them.
			m_stkPageStates.ClearPoppedStates();
			Next(_state);
			// Swapping puts the saved animation on the new top state; the holder takes the state's
			// own animation and is then discarded.
			PageState.SwapAnimationSettings(m_stkPageStates.Peek(), psAnimationHolder);
		}

		/// <summary>
		/// Replaces the specified page states, retaining animation setting from current.
		/// </summary>
		/// <param name="_psNext">The next.</param>
		public void Replace(PageState _psNext)
		{

			if (m_stkPageStates.Count < 1)
				return;

			PageState psAnimationHolder = new PageState();
			// Cloned before popping because the pop disposes states that are not bank members once
			// ClearPoppedStates runs.
			PageState.CloneAnimationSettings(m_stkPageStates.Peek(), psAnimationHolder);

			PopPageStatesAndUpdateSequence();
			m_stkPageStates.ClearPoppedStates();
			Next(_psNext);

			PageState.SwapAnimationSettings(m_stkPageStates.Peek(), psAnimationHolder);

		}

		/// <summary>
		/// Replaces the specified page states, retaining animation setting from current.
		/// </summary>
		/// <param name="_psNext">The next.</param>
		public void Replace(PageState _psNext, int _nPageCountToReplace)
		{
			this.Replace(_psNext, null, _nPageCountToReplace);
		}

		public void Replace(PageState _psNext, NavSequenceBase _nsNewSequence, int _nPageCountToReplace)
		{

			// A count larger than the stack is a silent no-op; zero just pushes the new state
			// without removing anything.
			if (m_stkPageStates.Count < _nPageCountToReplace)
				return;

			PageState psAnimationHolder = new PageState();
			PageState.CloneAnimationSettings(m_stkPageStates.Peek(), psAnimationHolder);

			for (int i = 0; i < _nPageCountToReplace; i++)
			{
				PopPageStatesAndUpdateSequence();
			}

			m_stkPageStates.ClearPoppedStates();

			if (_nsNewSequence != null)
			{
				Next(_psNext, _nsNewSequence);
			}
			else
			{
				Next(_psNext);
			}

			PageState.SwapAnimationSettings(m_stkPageStates.Peek(), psAnimationHolder);

		}


		public void Replace(bool _bRemoveCurrentSequence, PageState _psNext, NavSequenceBase _nsNewSequence)
		{

			if (m_stkPageStates.Count < 1)
				return;

			PageState psAnimationHolder = new PageState();
			PageState.CloneAnimationSettings(m_stkPageStates.Peek(), psAnimationHolder);


			if (_bRemoveCurrentSequence)
			{
				RemoveCurrentSequence();
			}
			else
			{
				PopPageStatesAndUpdateSequence();
			}

			m_stkPageStates.ClearPoppedStates();

			if (_nsNewSequence != null)
			{
				Next(_psNext, _nsNewSequence);
			}
			else
			{
				Next(_psNext);
			}

			PageState.SwapAnimationSettings(m_stkPageStates.Peek(), psAnimationHolder);

		}

		/// <summary>
		/// Nexts the core.
		/// </summary>
		/// <param name="_bRemoveCurrentSequence">if set to <c>true</c> [B remove current sequence].</param>
		/// <param name="_psNextPage">The PS next state.</param>
		public void Next(bool _bRemoveCurrentSequence, PageState _psNext)
		{
			if (_bRemoveCurrentSequence)
			{
				// Output parameters of the removed sequence go into the incoming state, so the
				// next page receives them.
				RemoveCurrentSequence(_psNext);
				m_stkPageStates.ClearPoppedStates();
			}

			Next(_psNext);
		}

		public void Next(int _nRemoveSequenceCount, PageState _psNext)
		{
			for (int i = 0; i < _nRemoveSequenceCount; i++)
			{
				// Stops early when fewer sequences exist than requested, instead of throwing.
				if (m_stkNavSequences.Count > 0)
					RemoveCurrentSequence(_psNext);
			}
			m_stkPageStates.ClearPoppedStates();

			Next(_psNext);
		}


		/// <summary>
		/// Nexts the core.
		/// </summary>
		/// <param name="_bRemoveCurrentSequence">if set to <c>true</c> [B remove current sequence].</param>
		/// <param name="_psNextPage">The PS next state.</param>
		public void Next(bool _bRemoveCurrentSequence, PageState _psNext, NavSequenceBase _nsNewSequence)
		{
			if (_bRemoveCurrentSequence)
			{
				RemoveCurrentSequence(_psNext);
				m_stkPageStates.ClearPoppedStates();
			}

			// Binds the sequence to this state's guid so RemoveCurrentSequence and
			// PreviousBeginningOfSequence can later find where it began.
			_nsNewSequence.StartingPageGuid = _psNext.PageGuid;
			AddSequence(_nsNewSequence);

			// Passing true makes NextSequence overwrite the state's PageType with the sequence's
			// first page.
			Next(_psNext, true);
		}

		public void Next(PageState _psNext, NavSequenceBase _nsNewSequence)
		{
			_nsNewSequence.StartingPageGuid = _psNext.PageGuid;
			AddSequence(_nsNewSequence);

			Next(_psNext, true);
		}


		/// <summary>
		/// Nexts the specified page state.
		/// </summary>
		/// <param name="_psNext">The page state.</param>
		public void Next(PageState _psNext)
		{
			Next(_psNext, false);
		}

		/// <summary>
		/// Nexts the core.
		/// </summary>
		/// <param name="_psNext">The ps next state.</param>
		public void Next(PageState _psNext, bool _bUseCurrentSequence)
		{
			TraceFileHelper.Info("Next");
			Direction = PageControllerDirection.Forward;

			// Takes a thumbnail of the page being left, but only when the live page really matches
			// the top state, so a mismatched page never provides another state's icon.
			if (m_stkPageStates.Count > 0 && m_stkPageStates.Peek().GenPageIcon == true)
			{
				if (CurrentPage == null ||
						CurrentPage.GetType() == m_stkPageStates.Peek().PageType)
				{
					SetPageIcon(m_stkPageStates.Peek());
				}
			}
			if (m_pCurrentPage != null)
			{
				m_pCurrentPage.StopAllThreading();
			}
			if (_bUseCurrentSequence == true)
				NextSequence(_psNext);

			// Pushed after NextSequence so the state already carries its final PageType and
			// SequenceGuid when the page is created.
			m_stkPageStates.Push(_psNext);

			// Forward moves animate with the settings of the incoming state itself.
			SwapInNewPage(_psNext, _psNext);
		}

		/// <summary>
		/// Prevouses this instance.
		/// </summary>
		public void Previous()
		{

			//Can't go anywhere, so, exit.
			if (m_stkPageStates.Count < 2)
				return;

			// Pops exactly one state; the popped state stays queued in PoppedStates so the private
			// Previous can take the back animation from it.
			PopPageStatesAndUpdateSequence();
			PageState psNext = m_stkPageStates.Peek();

			Previous(psNext);
		}

		public void Cancel()
		{
			if (Cancelled != null)
			{
				Cancelled(this, new EventArgs());
			}
		}

		public void Previous(bool _bEndSequence)
		{

			//Can't go anywhere, so, exit.
			if (m_stkPageStates.Count < 2)
				return;


			// Ends the sequence only when the top page belongs to the innermost sequence;
			// otherwise this is a plain single step back.
			if (_bEndSequence && m_stkNavSequences.Count > 0 && m_stkPageStates.Peek().SequenceGuid == m_stkNavSequences.Peek().Guid)
			{
				RemoveCurrentSequence();

				PageState psNext = m_stkPageStates.Peek();
				Previous(psNext);
			}
			else
			{
				Previous();
			}


		}


		/// <summary>
		/// Backup to start of current sequence.
		/// </summary>
		public void PreviousBeginningOfSequence()
		{

			//Can't go anywhere, so, exit.
			if (m_stkPageStates.Count < 2)
				return;

			if (m_stkNavSequences.Count > 0 && m_stkPageStates.Peek().SequenceGuid == m_stkNavSequences.Peek().Guid)
			{
				PageState psNext = null;
				NavSequenceBase nsCurrentSequence = m_stkNavSequences.Peek();
				Guid nSequenceStartingGuid = nsCurrentSequence.StartingPageGuid;

				if (m_stkPageStates.Peek().PageGuid == nSequenceStartingGuid)
				{
					return;
				}

				// Uses Pop directly rather than PopPageStatesAndUpdateSequence, so the sequence
				// cursor is rewound by Reset below instead of step by step.
				while (m_stkPageStates.Count > 0 && m_stkPageStates.Peek().PageGuid != nSequenceStartingGuid)
				{
					m_stkPageStates.Pop();
				}

				// If the loop emptied the stack, this Peek throws InvalidOperationException before
				// the explicit check below is reached.
				psNext = m_stkPageStates.Peek();

				if (m_stkPageStates.Count < 1 || psNext.PageGuid != nSequenceStartingGuid)
				{
					throw new Exception("Failed to find beginning of sequence.");
				}

				// Reset followed by one Next leaves the cursor on the starting page, matching the
				// state that will be shown.
				nsCurrentSequence.Reset();
				nsCurrentSequence.Next();//skip starting state
				Previous(psNext);

			}

		}

		/// <summary>
		/// Backs up multiple steps appending params to the top of the stack.
		/// </summary>
		/// <param name="_ppd">The params to send with the back up..</param>
		public void Previous(PageParameterDictionary _ppd)
		{
			//Can't go anywhere, so, exit.
			if (m_stkPageStates.Count < 2)
				return;

			PopPageStatesAndUpdateSequence();
			PageState psNext = m_stkPageStates.Peek();

			// Remove any settings that are the same, plus add any in the incoming paramz
			psNext.PageParameters.Append(_ppd);

			Previous(psNext);
		}

		public void Previous(bool _bEndSequence, PageParameterDictionary _ppd)
		{

			//Can't go anywhere, so, exit.
			if (m_stkPageStates.Count < 2)
				return;


			if (_bEndSequence && m_stkNavSequences.Count > 0 && m_stkPageStates.Peek().SequenceGuid == m_stkNavSequences.Peek().Guid)
			{
				RemoveCurrentSequence();
			}
			else
				PopPageStatesAndUpdateSequence();

			PageState psNext = m_stkPageStates.Peek();

			// Remove any settings that are the same, plus add any in the incoming paramz
			psNext.PageParameters.Append(_ppd);

			Previous(psNext);


		}

		public void PreviousSkip(params Type[] _arySkipPageTypes)
		{
			this.PreviousSkip(null, _arySkipPageTypes);
		}

		public void PreviousSkip(PageParameterDictionary _ppd, params Type[] _arySkipPageTypes)
		{

			//Can't go anywhere, so, exit.
			if (m_stkPageStates.Count < 2 || _arySkipPageTypes == null)
				return;


			PopPageStatesAndUpdateSequence();
			PageState psNextState = m_stkPageStates.Peek();

			while (m_stkPageStates.Count > 1 && ReflectionHelper.ContainsRelatedType(_arySkipPageTypes, psNextState.PageType))
			{
				PopPageStatesAndUpdateSequence();
				psNextState = m_stkPageStates.Peek();
			}

			// Exact type equality, unlike the related-type match in the loop; see ReplaceSkip.
			if (_arySkipPageTypes.Contains(psNextState.PageType) == true)
				throw new Exception("No pages outside the skipped set.");

			// Remove any settings that are the same, plus add any in the incoming paramz
			if (_ppd != null)
				psNextState.PageParameters.Append(_ppd);

			Previous(psNextState);

		}

		/// <summary>
		/// Backs up back to first occurance of the previous page type specified.
		/// </summary>
		/// <param name="_tPreviousPage">The type of page to back up to.</param>
		public void Previous(Type _tPreviousPage)
		{
			this.Previous(null, _tPreviousPage);
		}

		/// <summary>
		/// Backs up back to first occurance of the previous page type specified.
		/// </summary>
		/// <param name="_tPreviousPage">The type of page to back up to.</param>
		public void Previous(PageParameterDictionary _ppd, Type _tPreviousPage)
		{

			//Can't go anywhere, isn't possible or it's set to null, so, exit.
			if (m_stkPageStates.Count < 2 || _tPreviousPage == null)
				return;


			PopPageStatesAndUpdateSequence();
			PageState psNextState = m_stkPageStates.Peek();

			// Stops at the bottom state, so a type that is not found throws below after the whole
			// history but one entry has been unwound.
			while (_tPreviousPage != psNextState.PageType && m_stkPageStates.Count > 1)
			{
				PopPageStatesAndUpdateSequence();
				psNextState = m_stkPageStates.Peek();
			}

			if (_tPreviousPage != psNextState.PageType)
				throw new Exception("Could find requested previous page by type: " + _tPreviousPage.Name);

			// Remove any settings that are the same, plus add any in the incoming paramz
			if (_ppd != null)
				psNextState.PageParameters.Append(_ppd);


			Previous(psNextState);
		}

		/// <summary>
		/// Backs up back to first occurance of the previous page type specified.
		/// </summary>
		/// <param name="_tPreviousPage">The type of page to back up to.</param>
		public void Previous(Guid _nPageGuid)
		{
			//Can't go anywhere, isn't possible or it's set to null, so, exit.
			if (m_stkPageStates.Count < 2 || _nPageGuid == Guid.Empty)
				return;

			PopPageStatesAndUpdateSequence();
			PageState psNextState = m_stkPageStates.Peek();

			while (_nPageGuid != psNextState.PageGuid && m_stkPageStates.Count > 1)
			{
				PopPageStatesAndUpdateSequence();
				psNextState = m_stkPageStates.Peek();
			}

			if (_nPageGuid != psNextState.PageGuid)
				throw new Exception("Failed to find previous page.");

			Previous(psNextState);
		}

		/// <summary>
		/// Backs up back to first occurance of the previous page type specified.
		/// </summary>
		/// <param name="_tPreviousPage">The type of page to back up to.</param>
		public void Previous(PageParameterDictionary _ppd, Guid _nPageGuid)
		{

			//Can't go anywhere, isn't possible or it's set to null, so, exit.
			if (m_stkPageStates.Count < 2 || _nPageGuid == Guid.Empty)
				return;

			PopPageStatesAndUpdateSequence();
			PageState psNextState = m_stkPageStates.Peek();

			while (_nPageGuid != psNextState.PageGuid && m_stkPageStates.Count > 1)
			{
				PopPageStatesAndUpdateSequence();
				psNextState = m_stkPageStates.Peek();
			}

			if (_nPageGuid != psNextState.PageGuid)
				throw new Exception("Failed to find previous page.");

			// Remove any settings that are the same, plus add any in the incoming paramz
			if (_ppd != null)
				psNextState.PageParameters.Append(_ppd);

			Previous(psNextState);

		}

		#endregion
		#region Protected Utility Methods

		/// <summary>
		/// Previouses the core.
		/// </summary>
		private void Previous(PageState _psPreviousState)
		{
			Direction = PageControllerDirection.Backward;
			// Relies on the callers having popped at least one state; First throws on an empty
			// queue.
			PageState psAnimation = m_stkPageStates.PoppedStates.First();

			if (m_pCurrentPage != null)
			{
				m_pCurrentPage.StopAllThreading();
			}
			// The animation comes from the state being left, so a back move replays the animation
			// that state arrived with.
			if (psAnimation.AnimationType == null)
			{
				SwapInNewPage(_psPreviousState, null);
			}
			else
			{
				SwapInNewPage(_psPreviousState, psAnimation);//this back animation breaks coasting.
			}


			// Disposes the popped states once the swap has used their animation.
			m_stkPageStates.ClearPoppedStates();
		}

		/// <summary>
		/// Pops the page states and update sequence.
		/// </summary>
		private void PopPageStatesAndUpdateSequence()
		{

			if (m_stkPageStates.Count <= 0)
			{
				throw new Exception("Unable to go back any further. No pages remain.");
			}

			PageState psPopped = m_stkPageStates.Pop();

			// Only states tagged with the innermost sequence step that sequence back; once it is
			// back before its start it is dropped from the sequence stack.
			if (psPopped.SequenceGuid != Guid.Empty &&
					m_stkNavSequences.Count > 0 &&
					psPopped.SequenceGuid == m_stkNavSequences.Peek().Guid)
			{
				PreviousSequence();

				if (m_stkNavSequences.Peek().IsStarted() == false)
					m_stkNavSequences.Pop();
			}
		}

		protected void SwapInNewPage(PageState _state, PageState _animationState)
		{
			TraceFileHelper.Info("SwapInNewPage");
			if (_state.AnimationType == null)
				TraceFileHelper.Warning("no animation type in swapinnewpage");

			PageBase pageCurrent = CurrentPage;

			object animationIn = null, animationOut = null;

			if (pageCurrent != null)
			{
				pageCurrent.SwappingOut();
			}

			if (m_pageFactory != null)
			{
				m_pNextPage = m_pageFactory.CreateInstance(_state.PageType, m_pageParent);
				if (m_pNextPage == null)
				{
					throw new Exception("Failed to create " + _state.PageType?.ToString());
				}
			}

			if (_animationState != null)
			{
				PageControllerDirection direction = Direction;
				// A true value under the bool key in the animation parameters reverses the
				// direction passed to the animation factory.
				if (_animationState.AnimationConfigurationParams.ContainsKey(typeof(bool))
						&& (bool)_animationState.AnimationConfigurationParams[typeof(bool)])
				{
					direction = OppositeDirection(direction);
				}
				
				// Both ids are created from the same state; the last argument chooses the incoming
				// (true) or outgoing (false) animation.
				animationIn = m_pageAnimationFactory.CreateInstance(_animationState, direction, _animationState.OnlyAnimate, true);
				animationOut = m_pageAnimationFactory.CreateInstance(_animationState, direction, _animationState.OnlyAnimate, false);
			}


			AddPageToParent(_state, animationIn, animationOut);

			// Disposed once AddPageToParent has handed them to the platform, which only needs
			// their values.
			if (animationIn is IDisposable)
				((IDisposable)animationIn).Dispose();
			if (animationOut is IDisposable)
				((IDisposable)animationOut).Dispose();

			if (pageCurrent != null)
			{
				// The old page is finished after the new one starts, so there is no moment with no
				// activity on screen.
				RemovePageFromParent(pageCurrent);
			}
			TraceFileHelper.Info("SwapInNewPage Finished");

			// With no factory m_pNextPage is not set here, so CurrentPage can become null or
			// stale.
			CurrentPage = m_pNextPage;
			m_pNextPage = null;
		}

		public void ReloadCurrentPage(object _pageParent)
		{
			m_pageParent = _pageParent;

			if (m_pCurrentPage != null)
			{
				((Java.Lang.Object)m_pCurrentPage).Dispose();
				m_pCurrentPage = null;
			}

			if (m_pNextPage != null)
			{
				((Java.Lang.Object)m_pNextPage).Dispose();
				m_pNextPage = null;
			}

			// Throws if the history is empty, because CurrentPageState is null.
			SwapInNewPage(CurrentPageState, null);

			// Repeats the assignment SwapInNewPage has already made, so the current page ends up
			// as null, because SwapInNewPage cleared m_pNextPage.
			m_pCurrentPage = m_pNextPage;
			m_pNextPage = null;

		}

		#endregion
		#region Nav Sequence Wrappers

		public NavSequenceBase Sequence(Guid _nSequenceGuid)
		{
			// Only the innermost sequence is searched; a guid belonging to an outer sequence
			// returns null.
			if (m_stkNavSequences.Count > 0 && m_stkNavSequences.First().Guid == _nSequenceGuid)
			{
				return m_stkNavSequences.First();
			}
			else
			{
				return null;
			}
		}


		public Type SequenceType(Guid _nSequenceGuid)
		{
			NavSequenceBase nsBase = this.Sequence(_nSequenceGuid);

			if (nsBase == null)
				return null;

			return nsBase.GetType();
		}

		private void NextSequence(PageState _psNextPage)
		{
			NavSequenceBase nsNavSequence = null;

			if (m_stkNavSequences.Count > 0)
			{
				nsNavSequence = m_stkNavSequences.Peek();
			}
			else
			{
				throw new Exception("No sequences found.");
			}

			//placeholder hack until we build in branching
			if (nsNavSequence.IsStarted() == false)
			{
				_psNextPage.PageType = nsNavSequence.Next(); //prime next page to the beginning page listed in the sequence
			}
			else
			{
				// Requesting the page that is already current in an iterative step runs that step
				// again instead of moving on.
				if (nsNavSequence.IsCurrentIterative && _psNextPage.PageType == nsNavSequence.Current)
				{
					_psNextPage.PageType = nsNavSequence.NextIteration();
				}
				else
				{
					_psNextPage.PageType = nsNavSequence.Next();
				}
			}

			_psNextPage.SequenceGuid = nsNavSequence.Guid;
		}


		private void PreviousSequence()
		{
			NavSequenceBase nsNavSequence = null;

			if (m_stkNavSequences.Count > 0)
			{
				nsNavSequence = m_stkNavSequences.Peek();
			}
			else
			{
				throw new Exception("No sequences found.");
			}

			nsNavSequence.Previous();

		}

		private void AddSequence(NavSequenceBase _nsNewSequence)
		{
			m_stkNavSequences.Push(_nsNewSequence);
		}

		/// <summary>
		/// Removes the current sequence.
		/// </summary>
		/// <returns></returns>
		private PageState RemoveCurrentSequence()
		{
			return RemoveCurrentSequence(null);
		}


		/// <summary>
		/// Removes the current sequence.
		/// </summary>
		/// <returns></returns>
		private PageState RemoveCurrentSequence(PageState _psAppendParamsTo)

		{
			// Does nothing and returns null unless the top state belongs to the innermost
			// sequence.
			if (m_stkNavSequences.Count > 0 && m_stkPageStates.Peek().SequenceGuid == m_stkNavSequences.Peek().Guid)
			{
				NavSequenceBase nsRemovedSequence = m_stkNavSequences.Pop();
				Guid nSequneceStartingGuid = nsRemovedSequence.StartingPageGuid;
				PageState psReturn = m_stkPageStates.Peek(); //we'll need this to advance....
				bool bSequenceStartFound = false;

				// Pops through the starting page as well, so the state that opened the sequence is
				// removed too.
				while (m_stkPageStates.Count > 0 && bSequenceStartFound == false)
				{
					PageState psPops = m_stkPageStates.Pop();
					if (psPops.PageGuid == nSequneceStartingGuid)
					{
						bSequenceStartFound = true;
					}
				}

				if (bSequenceStartFound == false)
				{
					throw new Exception("Failed to remove current page sequence.");
				}

				if (_psAppendParamsTo != null)
				{
					_psAppendParamsTo.PageParameters.Append(nsRemovedSequence.OutputParams);
				}
				else
				{
					//keep the new params
					m_stkPageStates.Peek().PageParameters.Append(nsRemovedSequence.OutputParams);
				}

				return psReturn;

			}

			return null;
		}

		#endregion


		#region Private Methods

		public PageController(IPageFactory _pageFactory, IPageAnimationFactory _animationFactory, object _pageParent)
		{
			Construct(null, _pageFactory, _animationFactory, _pageParent);
			// UIClosing starts true on every instance made through this constructor.
			UIClosing = true;
		}

		private PageController()
		{
		}

		private void Construct(SingleScreenStartupDelegate _delStartupProc,
				 IPageFactory _pageFactory, IPageAnimationFactory _animationFactory, object _pageParent)
		{
			m_pageFactory = _pageFactory;
			m_pageAnimationFactory = _animationFactory;
			m_pageParent = _pageParent;
			m_delSingleScreenStartup = _delStartupProc;

			PageController.m_gcInstancePointer = this;

			this.Initialize();
		}

		private void Initialize()
		{
			m_stkPageStates = new PageStateStack();
			m_pNextPage = null;
			m_bShowAllTransitions = false;
			m_pCurrentPage = null;
			m_stkNavSequences = new Stack<NavSequenceBase>();
			m_animationController = new PageAnimationController();
		}

		public void Dispose()
		{
			if (!m_bDisposed)
			{
				m_bDisposed = true;

				m_stkPageStates.Clear();
				PageAnimationBase.DisposeStatics();

				// Throws NullReferenceException if no page was ever shown.
				m_pCurrentPage.StopAllThreading();
				((Java.Lang.Object)m_pCurrentPage).Dispose();
				m_pCurrentPage = null;

				m_animationController.Dispose();
				PageBase.DisposeStatics();
			}
		}

		public void KeepDeviceAwakeAndActive()
		{
			BiomePowerManager.KeepDeviceAwake();
			plCore.UserActive();
		}
		#endregion

		#region Delegate Definitions

		/// <summary>
		/// Delegate to be overloaded to perform any early code to initialize the controller for single screen use.
		/// In controllers overloaded delegate, your code will be called back with the Controller instance pointer, and a blank PageState instance
		/// that represents the first one in the path.  This path is typically defined in the device main([appname]Device.cs), but may be
		/// defined by the user here as well.  See also, the Startup overload that takes a PageState.
		/// </summary>
		/// <param name="_gcController"></param>
		/// <param name="_psStartingState"></param>
		public delegate void SingleScreenStartupDelegate(PageController _gcController, PageState _psStartingState);
		#endregion

		public static PageControllerDirection OppositeDirection(PageControllerDirection _direction)
		{
			if (_direction == PageControllerDirection.Forward)
			{
				return PageControllerDirection.Backward;
			}
			else
			{
				return PageControllerDirection.Forward;
			}

		}

		public void AddPageToParent(PageState _newState, object _animationIn, object _animationOut)
		{
			TraceFileHelper.Info("AddPageToParent");
			// With both animations, the new activity is started from the current page so that
			// OverridePendingTransition applies to this transition.
			if (m_pCurrentPage != null && _animationIn != null && _animationOut != null)
			{
				((Android.Content.Context)m_pCurrentPage).StartActivity(_newState.PageType);
				// The animation objects are expected to be boxed int resource ids; any other type
				// fails this cast.
				m_pCurrentPage.OverridePendingTransition((int)_animationIn, (int)_animationOut);
			}
			else
			{
				TraceFileHelper.Warning("((Activity) m_pageParent).StartActivity(_state.PageType);");
				((Android.Content.Context)(Android.App.Activity)m_pageParent).StartActivity(_newState.PageType);
			}
		}

		public void RemovePageFromParent(PageBase _page)
		{
			TraceFileHelper.Info("RemovePageFromParent");
			_page.Finish();
		}






		public void SetPageIcon(PageState _psPage)
		{
			try
			{


				// Only the first thumbnail is kept; an existing icon is never regenerated.
				if (_psPage.PageIcon == null && CurrentPage != null && CurrentPage.MainLayout != null)
				{
					Android.Views.View vMain = CurrentPage.MainLayout;
					float fScale = 0.35f;
					// A 0.35 scale of a 1080x1920 view yields a 378x672 bitmap; Rgb565 uses 2
					// bytes per pixel and has no alpha. A view not yet laid out gives zero size,
					// and the exception is only logged.
					Bitmap bmp = Bitmap.CreateBitmap((int)(vMain.Width * fScale), (int)(vMain.Height * fScale), Bitmap.Config.Rgb565); //save memory :)

					using (Canvas canvas = new Canvas(bmp))
					{
						canvas.Scale(fScale, fScale);
						vMain.Draw(canvas);
					}

					_psPage.PageIcon = bmp;
				}
			}
			catch (System.Exception _ex)
			{
				TraceFileHelper.Exception(_ex);
			}
		}
	}

	/// <summary>
	/// Base message class
	/// </summary>
	public class PageParameterDictionary : Dictionary<string, object>
	{

		public void Append(PageParameterDictionary _ppdFrom)
		{
			// Later keys overwrite existing ones; a null argument throws.
			foreach (KeyValuePair<string, object> pKvp in _ppdFrom)
			{
				this[pKvp.Key] = pKvp.Value;
			}
		}

		public bool RemoveParameter(string _strFieldName)
		{
			return base.Remove(_strFieldName);
		}

		public bool ContainsInputParameter(string _strFieldName)
		{
			// Input parameters are stored under a key derived from the field name, so they are
			// separate from plain keys of the same name.
			return base.ContainsKey(MIConstants.PageParam.UserInput.GetFieldValueName(_strFieldName));
		}

		public object GetInputParameter(string _strFieldName)
		{
			return this[MIConstants.PageParam.UserInput.GetFieldValueName(_strFieldName)];
		}

		public void AddInputParameter(string _strFieldName, object _objValue)
		{
			this[MIConstants.PageParam.UserInput.GetFieldValueName(_strFieldName)] = _objValue;
		}

		public bool RemoveInputParameter(string _strFieldName)
		{
			return base.Remove(MIConstants.PageParam.UserInput.GetFieldValueName(_strFieldName));
		}
	}
}
