// Stands in for Android.Database (ICursor, DataSetObserver, ContentObserver, CharArrayBuffer) of Mono.Android.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Database
{
    /// <summary>
    /// Declares cursor and observer types only as shapes with no behaviour; the ContentObserver
    /// constructor ignores its handler, unlike Android, which keeps it to post change callbacks on
    /// that handler's thread.
    /// </summary>
    public enum FieldType { Null = 0, Integer = 1, Float = 2, String = 3, Blob = 4 }

    public class CharArrayBuffer : Java.Lang.Object
    {
        public CharArrayBuffer(int size) { Data = new char[size]; }
        public char[] Data { get; set; }
    }

    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
        public virtual void OnInvalidated() { }
    }

    public abstract class ContentObserver : Java.Lang.Object
    {
        protected ContentObserver(Handler handler) { }
    }

    public interface ICursor : IJavaObject
    {
        int ColumnCount { get; }
        int Count { get; }
        Bundle Extras { get; set; }
        bool IsAfterLast { get; }
        bool IsBeforeFirst { get; }
        bool IsClosed { get; }
        bool IsFirst { get; }
        bool IsLast { get; }
        int Position { get; }
        bool WantsAllOnMoveCalls { get; }
        Android.Net.Uri NotificationUri { get; }
        void Close();
        void CopyStringToBuffer(int columnIndex, CharArrayBuffer buffer);
        void Deactivate();
        byte[] GetBlob(int columnIndex);
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        string GetColumnName(int columnIndex);
        string[] GetColumnNames();
        double GetDouble(int columnIndex);
        float GetFloat(int columnIndex);
        int GetInt(int columnIndex);
        long GetLong(int columnIndex);
        short GetShort(int columnIndex);
        string GetString(int columnIndex);
        FieldType GetType(int columnIndex);
        bool IsNull(int columnIndex);
        bool Move(int offset);
        bool MoveToFirst();
        bool MoveToLast();
        bool MoveToNext();
        bool MoveToPosition(int position);
        bool MoveToPrevious();
        void RegisterContentObserver(ContentObserver observer);
        void RegisterDataSetObserver(DataSetObserver observer);
        bool Requery();
        Bundle Respond(Bundle extras);
        void SetNotificationUri(ContentResolver cr, Android.Net.Uri uri);
        void UnregisterContentObserver(ContentObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }
}
