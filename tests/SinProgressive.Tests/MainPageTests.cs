/*
 * Drives MainPage through the console host by filling the Depth, Hheight, Period and Eps entries
 * and clicking Button1 (Property), Button2 (Reset) and Button3 (wave). It then checks the result
 * entries, the drawable's parameters, the frame times the animation posts and pixels of drawn
 * frames.
 */
using MauiHost;
using Microsoft.Maui.Controls;
using Xunit;

namespace SinProgressive.Tests;

public class MainPageTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own window and page.
	/// </summary>
	readonly MainPage page = (MainPage)Host.Start().Page;

	string this[string name]
	{
		get => page.FindByName<Entry>(name).Text;
		set => page.FindByName<Entry>(name).Text = value;
	}

	GraphicsView View => page.FindByName<GraphicsView>("graphicsView");

	GraphicsDrawable Drawable => (GraphicsDrawable)View.Drawable;

	void Type(string depth = "10")
	{
		this["Depth"] = depth;
		this["Hheight"] = "2";
		this["Period"] = "8";
		this["Eps"] = "0";
	}

	void Click(string button) => ((IButtonController)page.FindByName<Button>(button)).SendClicked();

	void AssertResults()
	{
		// Velocity 8.857 is Length/Period = 70.854/8, and DL 0.141 is Depth/Length = 10/70.854.
		Assert.Equal(["70.854", "0.089", "8.857", "7.174", "0.141"],
			new[] { "Length", "Freq", "Velocity", "Group", "DL" }.Select(name => this[name]));
	}

	[Fact]
	public void StartShowsMainPage()
	{
		Assert.IsType<MainPage>(Host.Start().Page);
	}

	[Fact]
	public void PropertyShowsResultsAndStillFrame()
	{
		Type();
		Click("Button1");
		AssertResults();
		Assert.Equal((10.0, 2.0, 8.0, 0.0, 0.0), (Drawable.d, Drawable.H, Drawable.T, Drawable.ep, Drawable.time));
	}

	[Fact]
	public void ResetClearsFields()
	{
		Type();
		Click("Button1");
		Click("Button2");
		Assert.All(new[] { "Depth", "Hheight", "Period", "Length", "Freq", "Velocity", "Group", "DL" },
			name => Assert.True(string.IsNullOrWhiteSpace(this[name])));
		// Reset leaves Eps as "0.0", not blank.
		Assert.Equal("0.0", this["Eps"]);
	}

	[Fact]
	public async Task WaveShowsResultsAndAdvancesFrames()
	{
		var times = new List<double>();
		View.PropertyChanged += (_, e) =>
		{
			if (e.PropertyName == nameof(GraphicsView.Drawable))
				lock (times) times.Add(Drawable.time);
		};
		async Task Frames(int count)
		{
			// Polls every 50 ms for up to 2000 ms and never fails by itself, so a timeout shows up
			// only in the final assertion.
			for (var waited = 0; times.Count < count && waited < 2000; waited += 50)
				await Task.Delay(50);
		}
		Type();
		Click("Button3");
		AssertResults();
		// A second click replaces the first loop, Reset leaves the loop running and Property stops it.
		Click("Button3");
		await Frames(3);
		Click("Button2");
		await Frames(4);
		Type();
		Click("Button1");
		await Task.Delay(600);
		// There is a 0 for each Button3 click, then 0.5 and 1.0 as time steps by Period/16 (the
		// second one after Reset), then 0 from Button1. The 600 ms wait added nothing, so the loop
		// stopped.
		Assert.Equal([0, 0, 8.0 / 16, 8.0 / 8, 0], times);
	}

	[Fact]
	public void BlankDepthThrows()
	{
		Type(depth: "");
		Assert.Throws<FormatException>(() => Click("Button1"));
	}

	[Fact]
	public void VelocityArrowPointsUpWhereParticleRises()
	{
		Type();
		Click("Button1");
		using var frame = Host.Draw(View);
		// Column 1 of the top row: the arrow from (140,116) goes up and to the right, to (149,110).
		Assert.Equal(SkiaSharp.SKColors.Red, frame.GetPixel(146, 111));
	}

	[Fact]
	public void RedrawKeepsPhaseAndSurfaceOnGridColumns()
	{
		Type();
		this["Eps"] = "90";
		Click("Button1");
		using var frame = Host.Draw(View);
		using var again = Host.Draw(View);
		// Drawing twice gives the same bytes, so a draw does not advance the wave.
		Assert.Equal(frame.Bytes, again.Bytes);
		// Column 4 (x=440) is half a wavelength in: with Eps=90 the surface crosses still water there.
		Assert.Equal(SkiaSharp.SKColors.Black, frame.GetPixel(430, 117));
	}
}
