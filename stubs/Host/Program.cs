// Stand-in for the Silverlight browser plug-in: it creates the entry class, raises Startup,
// prints the scene as text, lets the workflow run for the seconds given, then prints the fills again.
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var app = new HyenaStomp.App();
app.RaiseStartup();
Print(app.RootVisual, "", true);
Thread.Sleep(TimeSpan.FromSeconds(double.Parse(args[0], CultureInfo.InvariantCulture)));
Console.WriteLine($"after {args[0]} s:");
Print(app.RootVisual, "", false);

static void Print(UIElement element, string indent, bool whole)
{
    if (element is Rectangle r)
    {
        Console.WriteLine(whole
            ? $"{indent}rectangle left {Canvas.GetLeft(r)} top {Canvas.GetTop(r)} width {r.Width} height {r.Height} fill {r.Fill.Color}"
            : $"{indent}fill {r.Fill.Color}");
        return;
    }
    var c = (Canvas) element;
    if (whole)
    {
        var clip = "";
        if (c.Clip != null)
            foreach (var figure in c.Clip.Figures)
            {
                clip += " clip";
                clip += $" ({figure.StartPoint.X}, {figure.StartPoint.Y})";
                foreach (var segment in figure.Segments)
                    clip += $" ({segment.Point.X}, {segment.Point.Y})";
            }
        Console.WriteLine($"{indent}canvas left {Canvas.GetLeft(c)} top {Canvas.GetTop(c)} width {c.Width} height {c.Height}{clip}");
    }
    foreach (var child in c.Children)
        Print(child, indent + "  ", whole);
}
