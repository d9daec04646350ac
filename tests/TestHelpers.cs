using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Xceed.Chart.Core.Tests
{
	/// <summary>
	/// What the stand-in renderers print is their screen: these helpers read it, and drive modal dialogs
	/// </summary>
	static class TestHelpers
	{
		/// <summary>
		/// Console.Out is swapped for the whole process, which is why tests don't run in parallel.
		/// The finally block restores it even if draw throws.
		/// </summary>
		public static string[] Drawn(Action draw)
		{
			TextWriter saved = Console.Out;
			StringWriter writer = new StringWriter();
			Console.SetOut(writer);
			try
			{
				draw();
			}
			finally
			{
				Console.SetOut(saved);
			}
			// Blank lines are dropped.
			return writer.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
		}

		public static string[] Starting(this string[] lines, string prefix)
		{
			return lines.Where(l => l.StartsWith(prefix)).ToArray();
		}

		// runs act on the first open form of type T once the modal loop is idle, then closes it with result
		public static void WhenShown<T>(Action<T> act, DialogResult result) where T : Form
		{
			// The handler is set to null first so the delegate can unsubscribe itself.
			EventHandler handler = null;
			handler = delegate
			{
				T form = Application.OpenForms.OfType<T>().LastOrDefault();
				// Idle can fire before the dialog has opened, so keep waiting.
				if (form == null)
					return;
				// Unsubscribing before act makes it run only once.
				Application.Idle -= handler;
				act(form);
				// Setting DialogResult on a modal form closes it with that result.
				form.DialogResult = result;
			};
			Application.Idle += handler;
		}

		public sealed class Context : ITypeDescriptorContext
		{
			public IContainer Container { get { return null; } }
			public object Instance { get; set; }
			public PropertyDescriptor PropertyDescriptor { get { return null; } }
			public object GetService(Type serviceType) { return null; }
			public void OnComponentChanged() { }
			public bool OnComponentChanging() { return true; }
		}
	}
}
