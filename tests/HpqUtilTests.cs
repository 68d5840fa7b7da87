using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using HPQUTILLib;
using VeltaTro;

namespace Tests
{
	/// <summary>
	/// The HPQUTILLib event providers, made on the stand-in connection-point object. Under Mono,
	/// Marshal.ReleaseComObject refuses the managed connection point with an ArgumentException;
	/// the last removal and Dispose reach that call after they have unadvised, so these tests
	/// check the sinks first and then the exception that follows.
	/// </summary>
	[TestFixture]
	public class HpqUtilTests
	{
		EventSourceClass source;
		ArrayList heard;

		[SetUp]
		public void SetUp()
		{
			source = new EventSourceClass();
			heard = new ArrayList();
		}

		object Provider(string name)
		{
			Type t = typeof(_IStatusEvents_Event).Assembly.GetType("HPQUTILLib." + name, true);
			return Activator.CreateInstance(t, new object[] { source });
		}

		void OnTaskName(string strName) { heard.Add("name " + strName); }
		void OnUnloadTask(int nStatus) { heard.Add("unload " + nStatus); }
		void OnMessage(int nMessage, string strText) { heard.Add("message " + nMessage + " " + strText); }

		void RaiseStatus()
		{
			source.RaiseOnTaskName("a");
			source.RaiseOnUnloadTask(2);
			source.RaiseOnPrintTask(3);
		}

		[Test]
		public void StatusHandlersAddRemoveAndDispose()
		{
			_IStatusEvents_Event p = (_IStatusEvents_Event)Provider("_IStatusEvents_EventProvider");
			_IStatusEvents_OnTaskNameEventHandler name = new _IStatusEvents_OnTaskNameEventHandler(OnTaskName);
			_IStatusEvents_OnUnloadTaskEventHandler unload = new _IStatusEvents_OnUnloadTaskEventHandler(OnUnloadTask);
			// Removing a handler before any was added changes nothing.
			p.remove_OnTaskName(name);
			p.add_OnTaskName(name);
			p.add_OnUnloadTask(unload);
			RaiseStatus();
			Assert.AreEqual(new string[] { "name a", "unload 2" }, heard.ToArray());

			// Another status event still has a subscriber, so the connection point is kept.
			p.remove_OnTaskName(name);
			heard.Clear();
			RaiseStatus();
			Assert.AreEqual(new string[] { "unload 2" }, heard.ToArray());

			// The last removal unadvises, then releases the connection point.
			ArgumentException e = Assert.Throws<ArgumentException>(delegate { p.remove_OnUnloadTask(unload); });
			Console.WriteLine("last remove_OnUnloadTask: " + e.Message);
			heard.Clear();
			RaiseStatus();
			Assert.AreEqual(0, heard.Count);

			p.add_OnTaskName(name);
			RaiseStatus();
			Assert.AreEqual(1, heard.Count);
			heard.Clear();
			e = Assert.Throws<ArgumentException>(delegate { ((IDisposable)p).Dispose(); });
			Console.WriteLine("status Dispose: " + e.Message);
			RaiseStatus();
			Assert.AreEqual(0, heard.Count);
		}

		[Test]
		public void MessageHandlerAddedTwiceNeedsTwoRemoves()
		{
			_IUiConnectionEvents_Event p = (_IUiConnectionEvents_Event)Provider("_IUiConnectionEvents_EventProvider");
			_IUiConnectionEvents_MessageEventEventHandler h = new _IUiConnectionEvents_MessageEventEventHandler(OnMessage);
			p.remove_MessageEvent(h);
			p.add_MessageEvent(h);
			p.add_MessageEvent(h);
			source.RaiseMessageEvent(1, "x");
			Assert.AreEqual(2, heard.Count);

			// A handler that matches nothing changes nothing.
			p.remove_MessageEvent(new _IUiConnectionEvents_MessageEventEventHandler(OnUnmatched));
			p.remove_MessageEvent(h);
			heard.Clear();
			source.RaiseMessageEvent(2, "y");
			Assert.AreEqual(new string[] { "message 2 y" }, heard.ToArray());

			ArgumentException e = Assert.Throws<ArgumentException>(delegate { ((IDisposable)p).Dispose(); });
			Console.WriteLine("message Dispose: " + e.Message);
			heard.Clear();
			source.RaiseMessageEvent(3, "z");
			Assert.AreEqual(0, heard.Count);
		}

		void OnUnmatched(int nMessage, string strText) { heard.Add("unmatched"); }

		/// <summary>
		/// An intent that is no XML fails in Execute, whose message box takes its title and text
		/// from the HPQUTILLib string table. A timer reads the box (Mono's MessageBoxForm) and closes
		/// it.
		/// </summary>
		[Test, Apartment(ApartmentState.STA)]
		public void PanoramaMessages()
		{
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
			t.Interval = 200;
			t.Tick += new EventHandler(CloseBox);
			t.Start();
			new PanoramaRequester().SExecute("<intents>", "", "cue");
			t.Dispose();
			Assert.AreEqual(new SystemClass().GetLocalString(3214), heard[0]);
			Assert.IsTrue(((string)heard[1]).StartsWith(new SystemClass().GetLocalString(5402)), (string)heard[1]);
		}

		void CloseBox(object sender, EventArgs e)
		{
			foreach (Form box in Application.OpenForms)
			{
				// Mono's message box keeps its text in this field.
				FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
				if (text != null && heard.Count == 0)
				{
					heard.Add(box.Text);
					heard.Add(text.GetValue(box));
					box.Close();
					return;
				}
			}
		}
	}
}
