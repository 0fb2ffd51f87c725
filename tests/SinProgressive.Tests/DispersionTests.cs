/*
 * Checks that Dispersion and GraphicsDrawable.Dispersion_Drawable give a wavenumber k that solves
 * the dispersion relation, with the matching L, and pins the drawable's particle-motion results
 * for one wave.
 */
using Xunit;

namespace SinProgressive.Tests;

public class DispersionTests
{
	[Theory]
	[InlineData(1000, 2)] // u > 100
	[InlineData(10, 8)] // u < 1
	[InlineData(10, 3)] // between
	public void NewtonSolvesDispersionRelation(double d, double T)
	{
		var page = new Dispersion();
		page.SetParameter(d, T, 1, 0);
		var drawable = new GraphicsDrawable.Dispersion_Drawable();
		drawable.SetParameter(d, T, 1, 0);
		foreach (var (k, L) in new[] { (page.k, page.L), (drawable.k, drawable.L) })
		{
			// Uses ω² = 9.8·k·tanh(kd) with ω = 2π/T, for example ω ≈ 0.785 when T = 8.
			Assert.Equal(Math.Pow(2 * Math.PI / T, 2), 9.8 * k * Math.Tanh(k * d), 1e-6);
			Assert.Equal(2 * Math.PI / k, L, 1e-9);
		}
	}

	[Fact]
	public void DrawableMotionKeepsFractionsAndPhase()
	{
		var wave = new GraphicsDrawable.Dispersion_Drawable();
		wave.SetParameter(10, 8, 2, Math.PI / 2);
		var kd = wave.k * 10;
		wave.GetOvalTrace(-5);
		Assert.Equal(Math.Sinh(kd / 2) / Math.Sinh(kd), wave.Cpt.Y, 1e-9);
		wave.GetPos(0, 0, 0);
		Assert.Equal(-1 / Math.Tanh(kd), wave.retPos.X, 1e-9);
		Assert.Equal(0, wave.retPos.Y, 1e-9);
		wave.GetVector(0, 0, 0);
		Assert.Equal(0, wave.Vector.X, 1e-9);
		// π/4 is (H/2)·ω = 1·2π/8, with H = 2 and T = 8.
		Assert.Equal(Math.PI / 4, wave.Vector.Y, 1e-9);
	}
}
