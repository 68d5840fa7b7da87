using System;
using System.Threading;

namespace ZendaLin
{
	/// <summary>
	/// Makes thumbnails off the UI thread. Paths handed to AddThumbnail wait in an EventQueue; a
	/// background thread makes each one's cached thumbnail and then raises EventReadyHandler with
	/// the original path, on that background thread.
	/// </summary>
	public class GalleryAdder : IDisposable
	{
		public delegate void EventReady(string filePath);
		public event EventReady EventReadyHandler;

		private EventQueue queue = new EventQueue();
		private AutoResetEvent wakeUp = new AutoResetEvent(false);
		private Thread thread;
		private int width;
		private int height;
		private bool useOnlyLast = false;
		private bool disposed = false;

		public GalleryAdder(int width, int height)
		{
			this.width = width;
			this.height = height;
			queue.Callback = new EventQueue.EventDispatch(MakeThumbnail);
		}

		/// <summary>
		/// When true, paths that a newer one has overtaken in the queue are skipped.
		/// </summary>
		public bool UseOnlyLast
		{
			set { useOnlyLast = value; }
		}

		/// <summary>
		/// The thread starts with the first path.
		/// </summary>
		public void AddThumbnail(string path)
		{
			Log.Append("GalleryAdder", "AddThumbnail (" + path + ")");
			if (disposed)
				return;
			queue.Enqueue(path);
			if (thread == null)
			{
				thread = new Thread(new ThreadStart(AdderThread));
				thread.Name = "GalleryAdder";
				thread.IsBackground = true;
				thread.Start();
			}
			wakeUp.Set();
		}

		private void AdderThread()
		{
			while (!disposed)
			{
				wakeUp.WaitOne();
				queue.DispatchEvents();
			}
		}

		private void MakeThumbnail(string path)
		{
			if (useOnlyLast && queue.HasMore())
				return;
			ThumbnailCache.Thumbnail(path, width, height);
			if (EventReadyHandler != null && !disposed)
				EventReadyHandler(path);
		}

		/// <summary>
		/// Stops the thread after the thumbnail it is making; queued paths are dropped.
		/// </summary>
		public void Dispose()
		{
			disposed = true;
			queue.Abort();
			wakeUp.Set();
		}
	}
}
