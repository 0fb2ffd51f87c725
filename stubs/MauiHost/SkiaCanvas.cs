// Stand-in for the platform's canvas: the ICanvas members that GraphicsDrawable.Draw calls, drawn with SkiaSharp.
using System.Reflection;
using Microsoft.Maui.Graphics;
using SkiaSharp;

namespace MauiHost;

public class SkiaCanvas : DispatchProxy
{
	SKCanvas canvas;
	readonly SKPaint fill = new() { IsAntialias = true };
	readonly SKPaint stroke = new() { IsAntialias = true, Style = SKPaintStyle.Stroke };

	public static ICanvas Over(SKCanvas canvas)
	{
		var proxy = Create<ICanvas, SkiaCanvas>();
		((SkiaCanvas)(object)proxy).canvas = canvas;
		return proxy;
	}

	protected override object Invoke(MethodInfo method, object[] args)
	{
		float At(int i) => Convert.ToSingle(args[i]);
		SKColor Colour() => SKColor.Parse(((Color)args[0]).ToArgbHex(true));
		switch (method.Name)
		{
			case "set_FillColor": fill.Color = Colour(); break;
			case "set_StrokeColor": stroke.Color = Colour(); break;
			case "set_StrokeSize": stroke.StrokeWidth = At(0); break;
			case "FillRectangle": canvas.DrawRect(At(0), At(1), At(2), At(3), fill); break;
			case "DrawLine": canvas.DrawLine(At(0), At(1), At(2), At(3), stroke); break;
			case "DrawEllipse": canvas.DrawOval(SKRect.Create(At(0), At(1), At(2), At(3)), stroke); break;
			// Any other ICanvas member throws here, while a platform canvas implements all of
			// them.
			default: throw new NotImplementedException(method.Name);
		}
		return null;
	}
}
