/*
 * Base for the flat list adapters: it owns the rows, the attached BiomeListView and a queue of
 * BiomeListMedia requests that derived GetView calls fill. Unless DisableImageThreading is set,
 * Attach starts a background worker. The worker polls the queue, takes the newest request per
 * view, loads the bitmap through BlobManager or a skin placeholder, and posts SetViewMedia to the
 * UI thread. The view's FileBlobGuid is checked against the request's guid before loading and
 * again before applying, so images for rows a recycled view no longer shows are skipped. Dispose
 * stops the worker and releases rows, queued media and observers.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using System;
using System.Threading;
using Android.Database;
using Android.Graphics;
using NorreRex.Helpers;
using Android.Runtime;
using NorreRex.Application;
using NorreRex.Controllers;
using System.ComponentModel;
using Android.Content;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.ControlLayer.Interfaces;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.Managers;
using Android.Graphics.Drawables;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.Dialogs;

namespace
	NorreRex.UI.ControlLayer.BiomeListViews.Adapters
{
	public abstract class BiomeListAdapterBase : BaseAdapter
	{
        public abstract View GetStandardView(int _position);
        public abstract View GetExpandedView(int _position);

		public BiomeActionDialogEnum.Mode DialogMode { get; set; }

        /// <summary>
        /// When true, Attach starts no worker, so queued media is not loaded by this class.
        /// </summary>
        public bool DisableImageThreading { get; set; }

        public BiomeListAdapterBase(IntPtr _ptr, JniHandleOwnership _handle)
            : base(_ptr, _handle)
		{
		}

		public BiomeListAdapterBase()
		{
		}

        /// <summary>
        /// Clears the rows without disposing them and tells the list to redraw; does nothing when
        /// no list is set.
        /// </summary>
        public void ClearData()
        {
            if (m_rows == null)
            {
                return;
            }

            m_rows.Clear();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Use this when you have TBD row data. Attach is called when you have the data and can call NotifyDataSetChanged()
		/// </summary>
		/// <param name="_listView"></param>
		/// <returns></returns>
		public void Attach(BiomeListView _listView)
        {
            // Stopped first so that re-attaching never leaves two workers draining the same queue.
            StopThreading();
            if (_listView == null)
            {
                return;
            }

			if (_listView.Adapter != null)
			{
                // The list's previous adapter is disposed, which stops its worker and, if it owns
                // its rows, disposes them.
                _listView.Adapter.Dispose();
			}

			m_attachment = _listView;
			_listView.BiomeAdapter = this;
			_listView.Adapter = this;

            if (!DisableImageThreading)
            {
                // The worker runs MediaWorker_proc until StopThreading cancels it or clears the
                // field.
                m_mediaWorkerThread = new BiomeBackgroundWorker();
                m_mediaWorkerThread.WorkerSupportsCancellation = true;
                m_mediaWorkerThread.DoWork += new DoWorkEventHandler(MediaWorker_proc);
                m_mediaWorkerThread.RunWorkerAsync();
            }
		}

		/// <summary>
		/// Media WorkerThread Function
		/// </summary>
		/// ///////////////////////////////////////////////////////
		protected void MediaWorker_proc(object sender, DoWorkEventArgs e)
		{        
            // Handles at most one queued request per pass and sleeps 40 ms between passes, so it
            // keeps polling even while the queue is empty.
            while (m_mediaWorkerThread != null && !m_mediaWorkerThread.CancellationPending)
			{
                ProcessQueue();
                Thread.Sleep(40);
			}
		}

		/// <summary>
		/// Returns true after handling one request, and false when the queue is empty or an
		/// exception escapes. Loading failures in the inner try are logged, and the request still
		/// goes on to SetViewMedia.
		/// </summary>
		protected bool ProcessQueue()
		{
			try
            {
				if (m_qAddMedia.Count > 0)
				{
                    //Only bother with latest dequeued item
					BiomeListMedia m = DequeueAndCheck();

                    // Loads only when nothing is loaded yet and the view still carries this
                    // request's guid; a recycled view now bound to another row skips the load.
                    if (m.InMemoryMedia == null && ((ISimpleImageView)m.View).FileBlobGuid == m.FileBlobGuid)
					{
                        //In Memory Media is the media we are going to place into the view
						try
						{
                            m.DataRow.Cells.ContainsKey("COL_STANDARD_TEXT_1");

                            BlobManager bm = MobileCoreController.GetInstance().BlobManager;
                            
							BlobPointer pointer = new BlobPointer(MIMETypes.JPG);
                            pointer.FileBlobGuid = m.FileBlobGuid;

							// The empty-image identifier gets a 1x1 transparent bitmap instead of
							// a blob lookup, so the view shows nothing visible.
							if (pointer.FileBlobGuid == GuidConstants.EMPTY_IMAGE_IDENTIFIER)
							{
								Bitmap.Config conf = Bitmap.Config.Argb4444;
								Bitmap btmp = Bitmap.CreateBitmap(1, 1, conf);
								btmp.SetPixel(0, 0, Android.Graphics.Color.Transparent);
								m.InMemoryMedia = new BitmapDrawable(btmp);
								btmp.Dispose();
							}
							else if (bm.LoadBlob(pointer, m.Type, MediaReferenceType.InMemory))
							{
                                MediaReference mr = pointer.GetMediaReference(m.Type);
								if (mr.InMemoryObject != null)
								{
                                    m.InMemoryMedia = new BitmapDrawable((Android.Graphics.Bitmap)mr.InMemoryObject);
                                    ((Bitmap)mr.InMemoryObject).Dispose();
                                }
							}
							// Else placeholder images for dynamic objects
							else if (!GuidHelper.IsNullOrEmpty(pointer.FileBlobGuid))
							{
								// When the blob cannot be loaded, a placeholder is chosen from the
								// row's question input method. Photo and photo-math inputs get the
								// photo placeholder, and signature inputs get the signature
								// placeholder. Any other input method leaves InMemoryMedia null.
								QuestionType qt = m.DataRow.Cells.ContainsKey("COL_QUESTION_TYPE") ? m.DataRow.Cells["COL_QUESTION_TYPE"] as QuestionType : null;

								if (qt != null)
								{
									if (qt.BiomeDataType.InputMethod is AbstractPhotoInputMethod)
									{
                                        using (Bitmap bmp = (Bitmap)SkinManager.Instance.LoadComponentValue(@"Misc\MediaFile\img_PhotoPlaceholder"))
                                        {
                                            m.InMemoryMedia = new BitmapDrawable(bmp);
                                            ((Bitmap)bmp).Dispose();
                                        }
                                    }
									else if (qt.BiomeDataType.InputMethod is PhotoMathInputMethod)
									{
                                        using (Bitmap bmp = (Bitmap)SkinManager.Instance.LoadComponentValue(@"Misc\MediaFile\img_PhotoPlaceholder"))
                                        {
                                            m.InMemoryMedia = new BitmapDrawable(bmp);
                                            ((Bitmap)bmp).Dispose();
                                        }
                                    }
                                    else if (qt.BiomeDataType.InputMethod is AbstractSignatureInputMethod)
                                    {
                                        using (Bitmap bmp = (Bitmap)SkinManager.Instance.LoadComponentValue(@"Misc\MediaFile\img_SigPlaceholder"))
                                        {
                                            m.InMemoryMedia = new BitmapDrawable(bmp);
                                            ((Bitmap)bmp).Dispose();
                                        }
                                    }
								}
							    else
								{
									// Rows with no question type get no placeholder, only this
									// warning.
									TraceFileHelper.Warning("Expected Image not available : Need to Sync");
								}
							}                            
						}
						catch (Exception ex)
						{
							NorreRex.Helpers.TraceFileHelper.Exception(ex);
						}
					}

                    // Posted even when no image was produced, so SetViewMedia still clears the
                    // view's old image. Nothing is posted when the list has no current activity.
                    if (m_attachment.CurrentActivity != null)
					{
						m_attachment.CurrentActivity.RunOnUiThread(() => SetViewMedia(m));
					}
					return true;
				}
			}
			catch (Exception ex)
			{
				NorreRex.Helpers.TraceFileHelper.Exception(ex);
			}
			return false;
		}


		//Check: Get latest...from queue to director 'scroll wheel'
        protected BiomeListMedia DequeueAndCheck()
        {
            BiomeListMedia m = null;
            // Dequeues until it reaches a request whose view has no later request in the queue.
            // Example: for the queue [A for view 1, B for view 2, C for view 1], A is discarded
            // because C targets the same view. B is then returned, and C stays queued for the next
            // pass. Returns null only when the queue is empty on entry.
            while (m_qAddMedia.Count > 0)
            {
                m = m_qAddMedia.Dequeue();

                bool ed = false;
                foreach (BiomeListMedia bm in m_qAddMedia)
                {
                    if (bm.View == m.View)
                    {
                        ed = true;
                        break;
                    }
                }

                if (!ed)
                {
                    break;
                }

                TraceFileHelper.Warning("Scrolled too fast??");
            }
            return m;
        }

		//Applies the media to the view using the media object
		protected static void SetViewMedia(BiomeListMedia _media)
		{
			try
			{
				// Runs on the UI thread. If the view still shows this request's guid, its image is
				// cleared and replaced by the loaded drawable, if there is one. Otherwise the
				// drawable is disposed, because the view has moved on to another row. A null
				// request or view, or a view that is not an ISimpleImageView, raises an exception
				// that is caught and logged below.
				if (_media != null && _media.View != null && _media.View is ISimpleImageView)
				{
                    ISimpleImageView siv = _media.View as ISimpleImageView;
                    if (siv.FileBlobGuid == _media.FileBlobGuid)
                    {
                        siv.Image = null;
                        if (_media.InMemoryMedia != null)
                        {
                            siv.Image = (BitmapDrawable)_media.InMemoryMedia;

                            //Damage control for certain views
                            if (siv is BiomeButtonBase)
                            {
                                ((BiomeButtonBase)siv).Visibility = ViewStates.Visible;
                            }
                        }
                    }
                    else
                    {                            
						if (_media.InMemoryMedia != null)
						{
							_media.InMemoryMedia.Dispose();
							_media.InMemoryMedia = null;
						}							
                        //This is normal because it happens when scrolling quickly in a list
                    }
				}
                else
                {
                    throw new Exception("Unsupported media view in biome list.");
                }

				// DUMP UNAPPLIED INMEMORYMEDIAZ
				//Caller is responsible for disposing of the in memory media
				if (_media != null && _media.InMemoryMedia != null)
				{
					// Dropping the reference hands the applied drawable to the view, so a later
					// Dispose of this request cannot dispose an image the view is still showing.
					_media.InMemoryMedia = null;
				}
			}
			catch (Exception ex)
			{
				NorreRex.Helpers.TraceFileHelper.Exception(ex);
			}
		}

        public void StopThreading()
        {
            // The worker loop also checks this field for null, so clearing it ends the loop even
            // before the cancellation is seen.
            if (m_mediaWorkerThread != null)
            {
				NorreRex.Helpers.TraceFileHelper.Exception("=== Canceling threading in BLAB");
                m_mediaWorkerThread.DoWork -= new DoWorkEventHandler(MediaWorker_proc);
                m_mediaWorkerThread.CancelAsync();
            }
            m_mediaWorkerThread = null;
        }

		//Call in overriden create view to add images to list tov iew
		protected void EnqueueMedia(Queue<BiomeListMedia> _queue, BiomeRowView _view, BiomeDataRow _row)
		{
			// The row view decides which of its child views need media for this row.
			foreach (BiomeListMedia m in _view.GetListMedia(_row))
			{
				_queue.Enqueue(m);
			}
		}

		/// <summary>
		/// Cleanup runs only once. Exceptions are logged and not rethrown, and base.Dispose is
		/// skipped if an earlier step throws.
		/// </summary>
		protected override void Dispose(bool _disposing)
		{
            try
            {
                if (!m_isDisposed)
                {
                    m_isDisposed = true;

                    if (m_mediaWorkerThread != null)
                    {
                        StopThreading();
                    }

                    // Rows are disposed only when the adapter owns them, as set by the constructor
                    // flag.
                    if (m_disposeDataRows && m_rows != null)
                    {
                        foreach (BiomeDataRow bdr in m_rows)
                        {
                            bdr.Dispose();
                        }
                        m_rows.Clear();
                        m_rows = null;
                    }

                    if (m_qAddMedia != null)
                    {
                        // Each queued request's Dispose also disposes its view and data row.
                        foreach (BiomeListMedia m in m_qAddMedia)
                        {
                            m.Dispose();
                        }
                        m_qAddMedia.Clear();
                        m_qAddMedia = null;
                    }

                    if (m_lDataSetObserver != null)
                    {
                        foreach (DataSetObserver obs in m_lDataSetObserver)
                        {
                            if (obs != null)
                            {
                                obs.Dispose();
                            }
                        }
                        m_lDataSetObserver.Clear();
                        m_lDataSetObserver = null;
                    }

                    base.Dispose(_disposing);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception("Failed to dispose list adapter.");
                TraceFileHelper.Exception(ex);
            }
		}

		// Fields, Members and Properties	
		protected BiomeBackgroundWorker m_mediaWorkerThread = null;
		protected List<BiomeDataRow> m_rows;
		protected BiomeListView m_attachment;

        /// <summary>
        /// Filled by GetView on the UI thread through EnqueueMedia and drained by the worker
        /// thread.
        /// </summary>
        protected Queue<BiomeListMedia> m_qAddMedia = new Queue<BiomeListMedia>();

        protected bool m_disposeDataRows = true;


        public BiomeDataRow GetDataRow(int _position)
        {
            if (m_rows != null)
            {
                return m_rows[_position];
            }
            return null;
        }
        /// <summary>
        /// Reports zero instead of throwing when no list is set, so the attached list shows no
        /// rows.
        /// </summary>
        public override int Count
        {
            get 
            {
				if (m_rows == null)
				{
					return 0;
				}

                return m_rows.Count;
            }
        }

        public List<BiomeDataRow> DataRows
        {
            get
            {
                return m_rows;
            }
            set
            {
                m_rows = value;
            }
        }

        /// <summary>
        /// Removes the row without disposing it and without notifying the list. The caller owns the
        /// returned row and must call NotifyDataSetChanged.
        /// </summary>
        public BiomeDataRow RemoveRow(int _index)
        {
            BiomeDataRow bdr = m_rows[_index];
            m_rows.RemoveAt(_index);
            return bdr;
        }
        
        private bool m_isDisposed = false;


        protected List<View> m_rowViewsForDisposal = new List<View>();

        private List<DataSetObserver> m_lDataSetObserver = new List<DataSetObserver>();

        /// <summary>
        /// Observers are also kept here, so NotifyDataSetChanged can call them directly and Dispose
        /// can dispose them.
        /// </summary>
        public override void RegisterDataSetObserver(DataSetObserver observer)
        {
            base.RegisterDataSetObserver(observer);
            m_lDataSetObserver.Add(observer);
        }
        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
            foreach (DataSetObserver obs in m_lDataSetObserver)
            {
                // Each observer kept here gets OnChanged from this loop, after the base
                // notification has run.
                obs.OnChanged();
            }
        }
    }
}
