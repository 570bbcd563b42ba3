/*
 * Handles one MSMQ message, named by ID, inside one queue transaction. handleMessage receives the
 * message, checks its body type against T, deserializes the body, calls the subclass's
 * processMessage and commits. On any exception it aborts instead, so the receive is rolled back.
 * Subclasses read the body through MessageObject.
 */
using System;
using System.Messaging;
using NorreRex.Queuing;
using NorreRex.Helpers;

namespace NorreRex.Queuing
{
	public abstract class AbstractNormelorMessageHandler<T> : IDisposable
	{
		/// <summary>
		/// Abstract base class which encapsulates message queue processing
		/// 
		/// We can implement concrete classes that extend this one ot handle incoming messages
		/// </summary>
		protected AbstractNormelorMessageHandler(MessageQueue messageQueue, String messageID)
		{
			mMessageQueue = messageQueue;
			mMessageID = messageID;
			mMQTrans = new MessageQueueTransaction();
		}

		/// <summary>
		/// Releases the transaction if it is still held.
		/// </summary>
		~AbstractNormelorMessageHandler()
		{
			if (mMQTrans != null)
			{
				mMQTrans.Dispose();
				mMQTrans = null;
			}
		}

		public void Dispose()
		{
			if (mMQTrans != null)
			{
				mMQTrans.Dispose();
			}
		}

		/// <summary>
		/// A failure inside beginHandling has already aborted the transaction and set it to null,
		/// so the abortHandling call here then does nothing. The exception is logged and rethrown
		/// to the caller.
		/// </summary>
		public void handleMessage()
		{
			try
			{
				beginHandling();
				TraceFileHelper.Info ( String.Format("Handling Message ({0}, ID-{1})", mMessage.Label, mMessage.Id) );
				processMessage();
				commitHandling();
			}
			catch (Exception e)
			{
				abortHandling();

				TraceFileHelper.Exception(e);

				throw;
			}
		}

		public abstract void processMessage();

		protected T MessageObject
		{
			get { return mMessageObject; }
			set { mMessageObject = value; }
		}

		/// <summary>
		/// After an abort the transaction is null, so this does nothing.
		/// </summary>
		protected void beginHandling()
		{
			if (mMQTrans != null)
			{
				mMQTrans.Begin(); // opens continuous transaction
				try
				{
					mMessage = mMessageQueue.ReceiveById(mMessageID, mMQTrans);
				
					if (mMessage != null)
					{
						// The label holds the body's type name. It must resolve to a type
						// assignable to T before an XML formatter is built for that type.
						Type messageType = ReflectionHelper.GetType ( mMessage.Label );
						if (messageType == null || !typeof(T).IsAssignableFrom(messageType))
						{
							throw new InvalidOperationException(String.Format("Message type '{0}' is not valid for this handler", mMessage.Label));
						}

						Type[] types = { messageType };
						mMessage.Formatter = new XmlMessageFormatter(types);

						mMessageObject = (T)mMessage.Body;
					}
				}
				catch (Exception e)
				{
					abortHandling ();

					TraceFileHelper.Exception(e);

					throw;
				}	
			}
		}

		protected void commitHandling()
		{
			if (mMQTrans != null)
			{
				mMQTrans.Commit();
			}
		}

		/// <summary>
		/// Disposes and clears the transaction after aborting, so later beginHandling and
		/// commitHandling calls do nothing.
		/// </summary>
		protected void abortHandling()
		{
			if (mMQTrans != null)
			{
				mMQTrans.Abort();
				mMQTrans.Dispose();
				mMQTrans = null;
			}
		}

		protected MessageQueue MessageQueue
		{
			get { return mMessageQueue; }
			set { mMessageQueue = value; }
		}

		protected String MessageID
		{
			get { return mMessageID; }
			set { mMessageID = value; }
		}

		private MessageQueue mMessageQueue = null;
		private String mMessageID = null;

		private MessageQueueTransaction mMQTrans = null;
		private T mMessageObject = default(T);
		private Message mMessage = null;
	}
}
