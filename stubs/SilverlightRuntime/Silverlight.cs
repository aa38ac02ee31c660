// Stand-in for the Silverlight runtime's types that the program uses. It only holds values:
// no rendering, no layout, no dispatcher. RaiseStartup does the browser plug-in's part.
using System.Collections.Generic;
using System.Windows.Media;

namespace System.Windows
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class StartupEventArgs : EventArgs
    {
    }

    public record struct Point(double X, double Y);

    public class UIElement
    {
        internal double Left, Top;
    }

    public class Application
    {
        public UIElement RootVisual { get; set; }

        public event StartupEventHandler Startup;

        public void RaiseStartup() => Startup?.Invoke(this, new StartupEventArgs());
    }
}

namespace System.Windows.Controls
{
    public class Canvas : UIElement
    {
        /// <summary>
        /// Width and Height start at 0 in this stub, unlike Silverlight, where an unset Width or
        /// Height is NaN.
        /// </summary>
        public double Width { get; set; }
        public double Height { get; set; }
        public List<UIElement> Children { get; } = new List<UIElement>();
        public PathGeometry Clip { get; set; }

        public static void SetLeft(UIElement element, double length) => element.Left = length;
        public static void SetTop(UIElement element, double length) => element.Top = length;
        public static double GetLeft(UIElement element) => element.Left;
        public static double GetTop(UIElement element) => element.Top;
    }
}

namespace System.Windows.Media
{
    public record struct Color(byte A, byte R, byte G, byte B)
    {
        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color(a, r, g, b);

        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    public class SolidColorBrush
    {
        /// <summary>
        /// The colour is fixed at construction here, while Silverlight's SolidColorBrush also lets
        /// Color be set later.
        /// </summary>
        public SolidColorBrush(Color color) => Color = color;

        public Color Color { get; }
    }

    public class LineSegment
    {
        public Point Point { get; set; }
    }

    public class PathFigure
    {
        public bool IsClosed { get; set; }
        public Point StartPoint { get; set; }
        public List<LineSegment> Segments { get; } = new List<LineSegment>();
    }

    public class PathGeometry
    {
        public List<PathFigure> Figures { get; } = new List<PathFigure>();
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle : UIElement
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public SolidColorBrush Fill { get; set; }
    }
}
