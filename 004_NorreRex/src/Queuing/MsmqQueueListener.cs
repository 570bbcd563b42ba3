/*
 * Polls one MSMQ queue on a timer and hands each message to OnMessageReceived subscribers. A
 * message is removed after success or moved to a dead-letter queue on failure. Each tick runs
 * under a monitor on the listener and re-arms the one-shot timer only when it finishes, so ticks
 * do not overlap. After each poll, when ResetDLQ is set and the configured interval has passed,
 * every dead-letter message is moved back to the main queue.
 */
using System;
using System.Timers;
using System.Threading;
using System.Collections.Generic;
using System.Messaging;
using NorreRex.Helpers;

namespace NorreRex.Queuing
{
	public class MsmqQueueListener : IDisposable
	{
		public MsmqQueueListener(string messageQueueName, string deadLetterQueueName, bool resetDLQ)
		{
			mMessageQueueManager = new MsmqQueueManager ( messageQueueName );
			mDeadLetterQueueName = deadLetterQueueName;
			ResetDLQ = resetDLQ;
            // The interval is in seconds and defaults to 600, so the first reset is due ten
            // minutes after construction.
            m_deadLetterQueueInterval = Config.GetIntegerValue("DeadLetterQueueInterval", 600);
			NextResetDLQTime = DateTime.Now.AddSeconds(m_deadLetterQueueInterval);
		}

		public delegate void MessageEventHandler(object sender, MessageEventArgs e);

		public event MessageEventHandler OnMessageReceived;

		public string MessageQueueName
		{
			get 
			{
				if ( mMessageQueueManager != null )
					return mMessageQueueManager.MessageQueueName;
				else
					return null;
			}
		}

		public string DeadLetterQueueName 
		{ 
			get { return mDeadLetterQueueName; } 
			set { mDeadLetterQueueName = value; } 
		}

		public bool ResetDLQ { get; private set; }

		public bool isStopped { get; set; }

		public DateTime NextResetDLQTime { get; private set; }

		public void start()
		{
			// A one-shot 100 ms timer; mTimer_Elapsed restarts it in its finally block, which
			// gives a 100 ms gap after each poll.
			mTimer = new System.Timers.Timer(100);
            mTimer.AutoReset = false;
			mTimer.Elapsed += new ElapsedEventHandler(mTimer_Elapsed);
            mTimer.Enabled = true;
		}

		void mTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			System.Threading.Monitor.Enter(this);
			mTimer.Enabled = false;
            try
            {
                // On a transactional queue this only peeks, so the message stays until
                // removeMessage. On a non-transactional queue the message is already received, and
                // removeMessage does nothing.
                Message message = mMessageQueueManager.getMessage();
                if (message != null)
                {
                    try
                    {
                        mIsHandlingMessage = true;

                        if (OnMessageReceived != null)
                        {
                            MessageEventArgs mea = new MessageEventArgs(message);

                            OnMessageReceived(this, mea);
                        }

                        mMessageQueueManager.removeMessage(message);
                    }
                    catch (Exception ex)
                    {
                        // When a handler throws, the message goes to the dead-letter queue if one
                        // is named; otherwise only a warning is logged.
                        if (mDeadLetterQueueName != null)
                        {
                            mMessageQueueManager.moveMessage(message, mDeadLetterQueueName);

                            TraceFileHelper.Warning(string.Format("Message has been moved to the Dead Letter Queue ({0})", message.Label));
                        }
                        else
                        {
                            TraceFileHelper.Warning(string.Format("No Dead Letter Queue specified.  Message has been lost ({0})", message.Label));
                        }

                        TraceFileHelper.Exception(ex);
                    }
                    finally
                    {
                        mIsHandlingMessage = false;
                    }
                }

                // Runs on every tick, including ticks with no message.
                resetDLQAsRequired();
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
            finally
            {
                // Restarting in finally keeps polling going after any exception, and the monitor
                // is released last.
                mTimer.Start();
                System.Threading.Monitor.Exit(this);
            }
		}

		/// <summary>
		/// When due, moves every dead-letter message back into the main queue so it is handled
		/// again, then sets the next due time one interval later. With 600 s, a reset at minute 0
		/// schedules the next at minute 10.
		/// </summary>
		private void resetDLQAsRequired()
		{
			if (ResetDLQ && mMessageQueueManager != null  && DateTime.Now > NextResetDLQTime)
			{
				MsmqQueueManager deadLetterQueueManager = new MsmqQueueManager(mDeadLetterQueueName);

				foreach (Message m in deadLetterQueueManager.getMessages())
				{
					deadLetterQueueManager.moveMessage(m, mMessageQueueManager.MessageQueueName);
				}
				NextResetDLQTime = DateTime.Now.AddSeconds(m_deadLetterQueueInterval);
			}
		}

		/// <summary>
		/// True while a message's handlers and its removal or move are running.
		/// </summary>
		public bool isHandlingMessage { get { return mIsHandlingMessage; } }

		/// <summary>
		/// Disables the timer and logs; a tick already running is not waited for.
		/// </summary>
		public void stop()
		{
			mTimer.Enabled = false;
			TraceFileHelper.Info(string.Format("Queue Listener ({0}) stopping", MessageQueueName)); 
		}

		public void Dispose()
		{
			if ( mMessageQueueManager != null )
				mMessageQueueManager.Dispose();
		}

		private System.Timers.Timer mTimer;
		private readonly MsmqQueueManager mMessageQueueManager;
		private bool mIsHandlingMessage = false; // flag to indicate that we should not start any new message processing
        private string mDeadLetterQueueName = null;
        private int m_deadLetterQueueInterval;
	}
}
