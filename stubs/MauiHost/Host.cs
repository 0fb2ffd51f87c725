// Stand-in for the MAUI platform host, which can't run here: a console that starts the app's window, shows
// its page as text, types into its entries and clicks its buttons from standard input, and draws the
// GraphicsView into numbered PNG files.
using System.Collections.Concurrent;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;
using SinProgressive;
using SkiaSharp;

namespace MauiHost;

public static class Host
{
	public static Window Start()
	{
		DependencyService.Register<IFontNamedSizeService, FontNamedSizes>();
		var services = MauiProgram.CreateMauiApp().Services;
		var app = services.GetRequiredService<IApplication>();
		return (Window)app.CreateWindow(new ActivationState(new MauiContext(services)));
	}

	public static SKBitmap Draw(GraphicsView view)
	{
		var bitmap = new SKBitmap((int)view.WidthRequest, (int)view.HeightRequest);
		using var canvas = new SKCanvas(bitmap);
		view.Drawable.Draw(SkiaCanvas.Over(canvas), new RectF(0, 0, bitmap.Width, bitmap.Height));
		return bitmap;
	}

	static void Main()
	{
		var loop = new UiLoop();
		SynchronizationContext.SetSynchronizationContext(loop);
		var page = (MainPage)Start().Page;
		var view = page.FindByName<GraphicsView>("graphicsView");
		var frames = 0;
		view.PropertyChanged += (sender, e) =>
		{
			if (e.PropertyName != nameof(GraphicsView.Drawable))
				return;
			var name = $"frame{++frames}.png";
			using (var bitmap = Draw(view))
			using (var file = File.Create(name))
				bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
			Console.WriteLine(name);
		};
		var views = page.GetVisualTreeDescendants().OfType<View>().ToList();
		var entries = views.OfType<Entry>().ToList();
		foreach (var shown in views)
		{
			if (shown is Label label)
				Console.WriteLine(label.Text);
			else if (shown is Button button)
				Console.WriteLine($"[{button.StyleId}: {button.Text}]");
			else if (shown is Entry entry)
				Console.WriteLine($"{entry.StyleId}={entry.Text}");
		}
		new Thread(() =>
		{
			for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
			{
				var typed = line;
				loop.Post(_ =>
				{
					var parts = typed.Split('=', 2);
					if (parts.Length == 2)
						page.FindByName<Entry>(parts[0]).Text = parts[1];
					else
						((IButtonController)page.FindByName<Button>(typed)).SendClicked();
					foreach (var entry in entries)
						Console.WriteLine($"{entry.StyleId}={entry.Text}");
				}, null);
			}
			loop.Post(null, null);
		}).Start();
		loop.Run();
	}

	sealed class UiLoop : SynchronizationContext
	{
		readonly BlockingCollection<(SendOrPostCallback work, object state)> queue = new();

		/// <summary>
		/// Queues the work for Run on the looping thread, where the base
		/// SynchronizationContext.Post would run it on the thread pool.
		/// </summary>
		public override void Post(SendOrPostCallback work, object state) => queue.Add((work, state));

		public void Run()
		{
			for (var next = queue.Take(); next.work != null; next = queue.Take())
				next.work(next.state);
		}
	}

	sealed class FontNamedSizes : IFontNamedSizeService
	{
		// The page names only Default; every name gets the default size.
		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
	}
}
