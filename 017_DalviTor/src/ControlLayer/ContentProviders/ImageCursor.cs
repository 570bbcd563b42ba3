/*
 * Implements Android's ICursor together with the Java.Interop peer members that come with that
 * interface, all inside one BoilerPlate region. Nearly every member throws
 * NotImplementedException. Dispose is the exception: its body is empty, so disposing an instance,
 * for example at the end of a using block, returns without error. The get-only auto-properties,
 * NotificationUris and the four Jni/peer properties, are never assigned in the class. They
 * therefore return their defaults: null for the list and the JniPeerMembers reference, 0 for the
 * hash code, and the default struct value for the others.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Database;
using Android.Net;
using Android.OS;

namespace DalviTor.ControlLayer.ContentProviders
{
    public class ImageCursor : ICursor
    {
        #region BoilerPlate
        public IntPtr Handle
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public void Close()
        {
            throw new NotImplementedException();
        }

        public void CopyStringToBuffer(int columnIndex, CharArrayBuffer buffer)
        {
            throw new NotImplementedException();
        }

        public void Deactivate()
        {
            throw new NotImplementedException();
        }

        public byte[] GetBlob(int columnIndex)
        {
            throw new NotImplementedException();
        }

        public int GetColumnIndex(string columnName)
        {
            throw new NotImplementedException();
        }

        public int GetColumnIndexOrThrow(string columnName)
        {
            throw new NotImplementedException();
        }

        public string GetColumnName(int columnIndex)
        {
            throw new NotImplementedException();
        }

        public string[] GetColumnNames()
        {
            throw new NotImplementedException();
        }

        public double GetDouble(int columnIndex)
        {
            throw new NotImplementedException();
        }

        public float GetFloat(int columnIndex)
        {
            throw new NotImplementedException();
        }

        public int GetInt(int columnIndex)
        {
            throw new NotImplementedException();
        }

        public long GetLong(int columnIndex)
        {
            throw new NotImplementedException();
        }

        public short GetShort(int columnIndex)
        {
            throw new NotImplementedException();
        }

        public string GetString(int columnIndex)
        {
            throw new NotImplementedException();
        }

        public FieldType GetType(int columnIndex)
        {
            throw new NotImplementedException();
        }

        public bool IsNull(int columnIndex)
        {
            throw new NotImplementedException();
        }

        public bool Move(int offset)
        {
            throw new NotImplementedException();
        }

        public bool MoveToFirst()
        {
            throw new NotImplementedException();
        }

        public bool MoveToLast()
        {
            throw new NotImplementedException();
        }

        public bool MoveToNext()
        {
            throw new NotImplementedException();
        }

        public bool MoveToPosition(int position)
        {
            throw new NotImplementedException();
        }

        public bool MoveToPrevious()
        {
            throw new NotImplementedException();
        }

        public void RegisterContentObserver(ContentObserver observer)
        {
            throw new NotImplementedException();
        }

        public void RegisterDataSetObserver(DataSetObserver observer)
        {
            throw new NotImplementedException();
        }

        public bool Requery()
        {
            throw new NotImplementedException();
        }

        public Bundle Respond(Bundle extras)
        {
            throw new NotImplementedException();
        }

        public void SetNotificationUri(ContentResolver cr, Android.Net.Uri uri)
        {
            throw new NotImplementedException();
        }

        public void UnregisterContentObserver(ContentObserver observer)
        {
            throw new NotImplementedException();
        }

        public void UnregisterDataSetObserver(DataSetObserver observer)
        {
            throw new NotImplementedException();
        }

        public void SetNotificationUris(ContentResolver cr, IList<Android.Net.Uri> uris)
        {
            throw new NotImplementedException();
        }

        public int ColumnCount
        {
            get { throw new NotImplementedException(); }
        }

        public int Count
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Reads made through an ImageCursor-typed reference reach this public getter. Reads and
        /// writes made through an ICursor reference reach the explicit ICursor.Extras
        /// implementation below instead.
        /// </summary>
        public Bundle Extras
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsAfterLast
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsBeforeFirst
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsClosed
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsFirst
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsLast
        {
            get { throw new NotImplementedException(); }
        }

        public int Position
        {
            get { throw new NotImplementedException(); }
        }

        public bool WantsAllOnMoveCalls
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Has no setter and no initializer, so it always yields null.
        /// </summary>
        public IList<Android.Net.Uri> NotificationUris { get; }

        /// <summary>
        /// Explicit interface implementation. It is reachable only through an ICursor reference and
        /// carries the setter the interface declares.
        /// </summary>
        Bundle ICursor.Extras
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        
        public Android.Net.Uri NotificationUri
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The only method here with an empty body; disposal completes silently.
        /// </summary>
        public void Dispose()
        {
        }

        public void SetJniIdentityHashCode(int value)
        {
            throw new NotImplementedException();
        }

        public void SetPeerReference(Java.Interop.JniObjectReference reference)
        {
            throw new NotImplementedException();
        }

        public void SetJniManagedPeerState(Java.Interop.JniManagedPeerStates value)
        {
            throw new NotImplementedException();
        }

        public void UnregisterFromRuntime()
        {
            throw new NotImplementedException();
        }

        public void DisposeUnlessReferenced()
        {
            throw new NotImplementedException();
        }

        public void Disposed()
        {
            throw new NotImplementedException();
        }

        public void Finalized()
        {
            throw new NotImplementedException();
        }

        public int JniIdentityHashCode { get; }

        public Java.Interop.JniObjectReference PeerReference { get; }

        public Java.Interop.JniPeerMembers JniPeerMembers { get; }

        public Java.Interop.JniManagedPeerStates JniManagedPeerState { get; }

        #endregion
    }
}
