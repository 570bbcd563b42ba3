/*
 * Converts between System.Messaging messages and payload objects: payloads become recoverable
 * messages labelled with their portable type name, and that name plus a body stream turn back into
 * an object through TypeFactory and XML deserialization.
 */
using System;
using System.IO;
using System.Messaging;
using NorreRex.Factories;
using NorreRex.Interfaces;
using NorreRex.Objects;

namespace NorreRex.Helpers {
    public static class MessagingHelper {
        /// <summary>
        /// Copies only the body bytes and Label, so the source's priority, recoverability and
        /// dead-letter settings are lost.
        /// </summary>
        public static Message cloneMessage(this Message message) {
            var body = message.BodyStream;
            var buffer = new byte[body.Length];
            // Rewinding first copies the whole body even if the stream was already read.
            body.Position = 0;
            body.Read(buffer, 0, Convert.ToInt32(body.Length));
            var clone = new Message();
            clone.BodyStream.Write(buffer, 0, buffer.Length);
            clone.Label = message.Label;
            return clone;
        }
        /// <summary>
        /// The label is the payload's runtime type name, which getMessagePayload can resolve back
        /// into a type.
        /// </summary>
        public static Message getMessage(this MessagePayload messagePayload) {
            Message message =
                new Message {
                    Label = XmlSerializationHelper.GetPortableTypeName(messagePayload.GetType()),
                    Body = messagePayload,
                    Priority = MessagePriority.Normal,
                    Recoverable = true,
                    UseDeadLetterQueue = true
                };
            return message;
        }
        public static Message GetMessage(IMessagePayload _messagePayload) {
            Message message =
                new Message {
                    Label =
                        XmlSerializationHelper.GetPortableTypeName(_messagePayload.GetType()),
                    Body = _messagePayload,
                    Priority = MessagePriority.Normal,
                    Recoverable = true,
                    UseDeadLetterQueue = true
                };

            return message;
        }

        public static object getMessagePayload(string payloadType, Stream body) {
            Type pt = TypeFactory.GetType(payloadType);
            // The body is read from its current position, so the caller must have it at the start;
            // an empty body yields null.
            if (body.Length > 0) {
                byte[] buffer = new byte[body.Length];
                body.Read(buffer, 0, (int)body.Length);

                string StrObject = XmlSerializationHelper.UTF8ByteArrayToString(buffer);
                return XmlSerializationHelper.DeserializeObject(pt, StrObject);
            }
            return null;
        }
    }
}
