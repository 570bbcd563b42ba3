/*
 * FIFO queue that rejects a key that is already waiting, storing each value with its string key.
 */
using System.Collections.Generic;

namespace NorreRex.Objects
{
  public class UniqueQueue<T>
  {
    Queue<KeyValuePair<string, object>> m_queue;
    public UniqueQueue()
    {
      m_queue = new Queue<KeyValuePair<string, object>>();
    }

    public Queue<KeyValuePair<string, object>> Queue
    {
      get { return m_queue; }
    }
    public int Count
    {
      get { return m_queue.Count; }
    }

    /// <summary>
    /// Scans every waiting entry, O(n) per call. A duplicate key returns false and leaves the queue
    /// unchanged. A key that has already been dequeued can be added again.
    /// </summary>
    public bool Enqueue(string _key, T _value)
    {
      foreach (KeyValuePair<string, object> pair in m_queue)
      {
        if (pair.Key == _key) return false;
      }
      m_queue.Enqueue(new KeyValuePair<string, object>(_key, _value));
      return true;
    }

    public T Dequeue()
    {
      // Queue.Dequeue throws InvalidOperationException when the queue is empty.
      return (T)m_queue.Dequeue().Value;
    }
  }
}
