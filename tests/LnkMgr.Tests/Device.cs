using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LnkMgr.Tests
{
	/// <summary>
	/// Helpers for tests that run inside stubs/device/run, where "\" is a fresh device folder.
	/// </summary>
	static class Device
	{
		/// <summary>The two programs that every test sees on the device.</summary>
		public static readonly string Calc = Program(@"\Program Files\Calc\calc.exe");
		public static readonly string Notes = Program(@"\Program Files\Notes\notes.exe");

		/// <summary>
		/// Creates a program file on the device and returns its path as the scan lists it.
		/// </summary>
		public static string Program(string devicePath)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(devicePath));
			File.WriteAllText(devicePath, "MZ");
			return devicePath.Replace('\\', '/');
		}

		/// <summary>The device's shortcut file as SHCreateShortcut writes it.</summary>
		public static string Shortcut(string target)
		{
			return (target.Length + 2) + "#\"" + target + "\"";
		}

		public static T Find<T>(Control form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		public static void Call(object o, string method, params object[] args)
		{
			o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
		}

		/// <summary>Presses a key in a control of the main form, as its KeyDown handler gets it.</summary>
		public static void Press(Form form, string control, Keys key)
		{
			Call(form, control + "_KeyDown", Find<Control>(form, control), new KeyEventArgs(key));
		}

		/// <summary>Clicks the menu item or button whose text, less '&amp;', is given.</summary>
		public static void Click(Form form, string text)
		{
			if (form.Menu != null && clickMenu(form.Menu.MenuItems, text)) return;
			if (!clickButton(form, text)) throw new ArgumentException("No " + text + " on " + form.GetType().Name);
		}

		static bool clickButton(Control parent, string text)
		{
			foreach (Control c in parent.Controls)
			{
				if (c is Button && c.Text.Replace("&", "") == text) { ((Button)c).PerformClick(); return true; }
				if (clickButton(c, text)) return true;
			}
			return false;
		}

		static bool clickMenu(Menu.MenuItemCollection items, string text)
		{
			foreach (MenuItem item in items)
			{
				if (item.Text.Replace("&", "") == text) { item.PerformClick(); return true; }
				if (clickMenu(item.MenuItems, text)) return true;
			}
			return false;
		}

		/// <summary>
		/// Answers the modal windows that the next steps show, one step each, in order. A window
		/// beyond the steps is closed with Cancel and counted in Unexpected, so no test blocks.
		/// </summary>
		public static void Answer(params Action<Form>[] steps)
		{
			int next = 0;
			Unexpected = 0;
			if (timer != null) timer.Dispose();
			timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form shown = null;
				foreach (Form f in Application.OpenForms)
				{
					if (f.Modal && f.Visible && f.DialogResult == DialogResult.None) shown = f;
				}
				if (shown == null) return;
				if (next < steps.Length)
				{
					steps[next++](shown);
				}
				else
				{
					Unexpected++;
					shown.DialogResult = DialogResult.Cancel;
				}
			};
			timer.Start();
		}

		public static int Unexpected;
		static Timer timer;
	}
}
