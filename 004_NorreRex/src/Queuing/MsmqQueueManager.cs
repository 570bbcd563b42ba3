/*
 * Wraps one MSMQ queue by name, opens it lazily for send and receive, and reads, removes, moves
 * and sends messages. Reading depends on the queue type: a transactional queue is peeked so the
 * caller can remove the message after processing, while a non-transactional one is received at
 * once. Sends use an XML formatter. On a transactional queue each send gets its own transaction
 * unless the caller passes one.
 */
using System;
using System.Messaging;
using NorreRex.Helpers;
using NorreRex.Objects;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace NorreRex.Queuing
{
    public class MsmqQueueManager : IDisposable
    {
        private string mMessageQueueName = null;
        private MessageQueue mMessageQueue = null;

        /// <summary>
        /// Opens the queue with SendAndReceive access on first read.
        /// </summary>
        public MessageQueue MessageQueue
        {
            get 
            {
                if (mMessageQueue == null)
                    mMessageQueue = new MessageQueue(mMessageQueueName, QueueAccessMode.SendAndReceive);

                return mMessageQueue; 
            }
            set { mMessageQueue = value; }
        }

        public MsmqQueueManager(string queueName)
        {
            mMessageQueueName = queueName;
        }

        public string MessageQueueName
        {
            get { return mMessageQueueName; }
            set { mMessageQueueName = value; }
        }

        public bool isTransactional
        {
            get { return MessageQueue.Transactional; }
        }

        /// <summary>
        /// Reads the field directly, so the queue must already be open, as getMessage ensures. On a
        /// non-transactional queue, Receive already took the message and nothing is done.
        /// </summary>
        public void removeMessage(Message message)
        {
            if ( mMessageQueue.Transactional )
                mMessageQueue.ReceiveById(message.Id);
        }

        public Message getMessage()
        {
            // retrieve the message without removing the message from the queue
            MessageQueue mq = MessageQueue;
            try
            {
                // new TimeSpan(1000) is 1000 ticks, or 0.1 ms, so an empty queue times out almost
                // at once and the IOTimeout case returns null.
                if ( mq.Transactional )
                    return mq.Peek(new System.TimeSpan(1000));
                else
                    return mq.Receive(new System.TimeSpan(1000));
            }
            catch ( MessageQueueException e )
            {
                if 
                (
                    e.MessageQueueErrorCode == MessageQueueErrorCode.IOTimeout // timeout while waiting for a message to arrive
                )
                    return null;
                else
                {
                    TraceFileHelper.Exception(e);
                    throw;
                }
            }
            catch ( System.Exception ex )
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// GetAllMessages returns a snapshot: later arrivals are not in the list, and nothing is
        /// removed.
        /// </summary>
        public List<Message> getMessages()
        {
            // list of all messages in the current queue:
           return new List<Message>(MessageQueue.GetAllMessages());
        }

        /// <summary>
        /// Copies the message with cloneMessage, sends the copy to the target queue, then receives
        /// the original by ID to delete it here. Errors are logged and swallowed, so the caller is
        /// not told, and a failure after the send leaves the message in both queues.
        /// </summary>
        public void moveMessage(Message m, string targetQueueName)
        {
            try
            {
                MsmqQueueManager deadLetterQueueManager = new MsmqQueueManager(targetQueueName);

                Message newMessage = m.cloneMessage();
	            deadLetterQueueManager.sendMessage(newMessage);

                MessageQueue.ReceiveById(m.Id);
            }
            catch (System.Exception ex)
            {

                TraceFileHelper.Exception("Aborting message transaction");
                TraceFileHelper.Exception(ex);
            }
        }

        /// <summary>
        /// Sends under a caller-owned transaction, which the caller begins and commits.
        /// </summary>
        public void sendMessage(MessageQueueTransaction trans, Message message)
        {
            MessageQueue mq = MessageQueue;
            mq.Formatter = new XmlMessageFormatter();
            try
            {
                mq.Send(message, trans);
            }
            catch (System.Exception e)
            {
                TraceFileHelper.Exception(e);
    
                throw;
            }
        }

        /// <summary>
        /// Builds a Message through the payload's getMessage and sends it with the one-argument
        /// overload.
        /// </summary>
        public void publish(MessagePayload payload)
        {
            Message message = payload.getMessage();

            sendMessage(message);
        }
        public void sendMessage(Message message)
        {
            MessageQueue mq = MessageQueue;
            mq.Formatter = new XmlMessageFormatter();
            try
            {
                // Each send on a transactional queue gets its own transaction, committed at once.
                // Only MessageQueueException is logged before the rethrow; other exceptions pass
                // through unlogged.
                if ( mq.Transactional )
                {
	                MessageQueueTransaction transaction = new MessageQueueTransaction();
	                transaction.Begin();

	                mq.Send(message, transaction);

	                transaction.Commit();
                }
                else
                {
	                mq.Send(message);
                }
            }
            catch (MessageQueueException e)
            {
                TraceFileHelper.Exception(e);
                
                throw;
            }
        }

        /// <summary>
        /// GetMessageEnumerator2 gives a dynamic cursor that can see messages added after it was
        /// created.
        /// </summary>
        public MessageEnumerator getMessageQueueEnumerator()
        {
            return MessageQueue.GetMessageEnumerator2();
        }


        /// <summary>
        /// Goes through the property, so a queue never opened is opened here and then disposed.
        /// </summary>
        public void Dispose()
        {
            if ( MessageQueue != null )
                MessageQueue.Dispose();
        }
    }
}
