/*
 * Holds file paths in a first-in, first-out queue that Enqueue fills and DispatchEvents drains,
 * passing each path to the registered callback. Enqueue, HasMore and Dequeue all go through a
 * synchronized wrapper. Abort sets a flag that makes Dequeue return null, which ends any drain and
 * every later one.
 */
using System;
using System.Collections;
using System.Threading;

namespace ZendaLin
{
  public class EventQueue {
    public delegate void EventDispatch(string filePath);
    public event EventDispatch EventDispatchHandler;

    Queue  updateQueue;
    bool   doingUpdate;
    bool   abort;

    public EventQueue() {
      updateQueue = new Queue();
    }

    /// <summary>
    /// Assigning clears all earlier subscribers, so the new value is the only handler called per
    /// path.
    /// </summary>
    public EventDispatch Callback {
      set{
        EventDispatchHandler = null;
        EventDispatchHandler += value;
      }
    }

    /// <summary>
    /// A call made while a drain is running returns at once. An exception from the callback is
    /// logged and ends this drain, leaving the remaining paths queued for the next call.
    /// </summary>
    public void  DispatchEvents() {
      if (doingUpdate)
        return;
      doingUpdate = true;
      try {
        string oneDir;
        while ((oneDir = Dequeue()) != null){
          if (abort)
            break;
          EventDispatchHandler(oneDir);
        }
      } catch(Exception ){ Log.Append("DispatchEvents","Error during backround Thread");}
      doingUpdate = false;
    }

    public void Abort()
    {
      abort=true;
    }

    public void Enqueue(string file)
    {
      Log.Append("EventQueue", "Enqueue (Thread Name = " + Thread.CurrentThread.Name + ")");
      Log.Append("EventQueue", "Enqueue " + file);
      Queue.Synchronized(updateQueue).Enqueue(file);
    }

    public bool HasMore()
    {
      return (Queue.Synchronized(updateQueue).Count > 0);
    }

    public string Dequeue()
    {
      // After Abort, this returns null even when paths are still queued.
      if (abort)
        return null;
      Queue eq = Queue.Synchronized(updateQueue);
      string result=null;
      if (eq.Count > 0){
				result = (string) eq.Dequeue();
      }
      Log.Append("EventQueue", "Dequeue (Thread Name = " + Thread.CurrentThread.Name + ")");
      Log.Append("EventQueue", "Dequeue " + result);
      return result;
    }
  }
}
