using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Rendering;
namespace HyenaStomp
{
    public class App : Application
    {
        internal double width;
        internal double height;
        internal FSharpList<Color> Palette;
        internal int count;
        internal FSharpList<Tuple<int, Rectangle>> TaggedRects;
        internal FSharpList<Rectangle> Rects;
        internal int SpareCounter;
        public App()
        {
            FSharpRef<App> self = new FSharpRef<App>(null);
            self.contents = this;
            this.width = 300.0;
            this.height = 300.0;
            this.Palette = ListModule.Map(new ShapeHelpers.ColorFromRgb(), ListModule.OfArray(new Tuple<int, int, int>[]
            {
                new Tuple<int, int, int>(255, 0, 0), new Tuple<int, int, int>(255, 96, 0),
                new Tuple<int, int, int>(255, 160, 0), new Tuple<int, int, int>(255, 224, 0),
                new Tuple<int, int, int>(192, 255, 0), new Tuple<int, int, int>(96, 255, 0),
                new Tuple<int, int, int>(0, 255, 64), new Tuple<int, int, int>(0, 255, 160),
                new Tuple<int, int, int>(0, 255, 255), new Tuple<int, int, int>(0, 160, 255),
                new Tuple<int, int, int>(0, 64, 255), new Tuple<int, int, int>(64, 0, 255),
                new Tuple<int, int, int>(160, 0, 255), new Tuple<int, int, int>(255, 0, 255),
                new Tuple<int, int, int>(255, 0, 160), new Tuple<int, int, int>(255, 0, 64)
            }));
            this.count = 10;
            this.TaggedRects = FSharpList<Tuple<int, Rectangle>>.Empty;
            this.Rects = FSharpList<Rectangle>.Empty;
            this.SpareCounter = 0;
            RuntimeHelpers.CreateEvent<StartupEventHandler, StartupEventArgs>(new ShapeHelpers.StartupAddHandler(this), new ShapeHelpers.StartupRemoveHandler(this), new ShapeHelpers.StartupHandlerFactory()).AddHandler(new StartupEventHandler(new ShapeHelpers.StartupRenderer(this, self).Invoke));
        }
        internal Tuple<Canvas, FSharpFunc<Unit, FSharpAsync<Unit>>> drawing()
        {
            var z = new Canvas();
            var y = new Canvas();
            var x = new Canvas();
            var w = new Canvas();
            var v = new Canvas();

            z.Width = width / 2.0;
            z.Height = height;

            x.Width = width / 2.0;
            x.Height = height;

            y.Width = width;
            y.Height = height / 2.0;

            w.Width = width;
            w.Height = height;

            v.Width = width;
            v.Height = height / 2.0;

            // This is zero or infinite when count is 0. The loop below always builds 15 stripes
            // per panel, whatever count is.
            double itemwidth = this.width / (double) this.count;

            // This divides width, not height, so vertical and horizontal stripes share one
            // thickness. For example, width 300 and count 10 give 30 for both.
            double itemheight = this.width / (double) this.count;

            for (int idx = 0; idx <= 14; idx++)
            {
                Rectangle rectangle = new Rectangle();
                // Making the stripe one unit narrower than its slot leaves a one-unit gap between
                // neighbours.
                rectangle.Width = itemwidth - 1.0;
                rectangle.Height = height;
                // Stripes are centred on idx * itemwidth, so the first stripe straddles x = 0.
                Canvas.SetLeft(rectangle, 0.5 + (double) idx * itemwidth - itemwidth / 2.0);

                // Stripes in the same panel take palette slots four apart, and the four panels use
                // offsets 1 to 4. With 16 colours, idx 3 gives slots 13, 14, 15 and 16 % 16 = 0.
                // If Palette is empty, the modulo throws.
                int i = (1 + idx * 4) % this.Palette.Length;
                rectangle.Fill = new SolidColorBrush(Palette[i]);

                // The stored index is the starting slot. The colour cycle adds its running counter
                // to this index, so every stripe keeps its own phase.
                this.TaggedRects = FSharpList<Tuple<int, Rectangle>>.Cons(new Tuple<int, Rectangle>(i, rectangle), this.TaggedRects);
                this.Rects = FSharpList<Rectangle>.Cons(rectangle, this.Rects);

                x.Children.Add(rectangle);

                Rectangle rectangle2 = new Rectangle();
                rectangle2.Width = width;
                rectangle2.Height = itemheight - 1.0;
                // This stacks stripes upward from the vertical middle. With height 300 and
                // itemheight 30, idx 0 has its top at 15 + 150 - 30 = 135.
                Canvas.SetTop(rectangle2, itemheight / 2.0 + height / 2.0 - (double) (1 + idx) * itemheight);

                int j = (2 + idx * 4) % this.Palette.Length;
                rectangle2.Fill = new SolidColorBrush(Palette[j]);

                this.TaggedRects = FSharpList<Tuple<int, Rectangle>>.Cons(new Tuple<int, Rectangle>(j, rectangle2), this.TaggedRects);
                this.Rects = FSharpList<Rectangle>.Cons(rectangle2, this.Rects);

                y.Children.Add(rectangle2);

                Rectangle rectangle2_c = new Rectangle();
                rectangle2_c.Width = itemwidth - 1.0;
                rectangle2_c.Height = height;
                // This fills leftward from the horizontal middle, mirroring the stripes of x.
                Canvas.SetLeft(rectangle2_c, width / 2.0 - (double) (1 + idx) * itemwidth);

                int k = (3 + idx * 4) % this.Palette.Length;
                rectangle2_c.Fill = new SolidColorBrush(Palette[k]);

                this.TaggedRects = FSharpList<Tuple<int, Rectangle>>.Cons(new Tuple<int, Rectangle>(k, rectangle2_c), this.TaggedRects);
                this.Rects = FSharpList<Rectangle>.Cons(rectangle2_c, this.Rects);

                z.Children.Add(rectangle2_c);

                Rectangle rectangle2_c2 = new Rectangle();
                rectangle2_c2.Width = width;
                rectangle2_c2.Height = itemheight - 1.0;
                Canvas.SetTop(rectangle2_c2, 0.5 + (double) idx * itemheight);

                int l = (4 + idx * 4) % this.Palette.Length;
                rectangle2_c2.Fill = new SolidColorBrush(Palette[l]);

                this.TaggedRects = FSharpList<Tuple<int, Rectangle>>.Cons(new Tuple<int, Rectangle>(l, rectangle2_c2), this.TaggedRects);
                this.Rects = FSharpList<Rectangle>.Cons(rectangle2_c2, this.Rects);

                v.Children.Add(rectangle2_c2);
            }

            // The triangle runs from the top-left corner to the centre to the bottom-left corner,
            // so only the left wedge of z shows.
            z.Clip = ShapeHelpers.CreateClipPath(-0.5, 0.0, width / 2.0 - 0.5, height / 2.0, -0.5, height - 1.0);
            Canvas.SetLeft(z, 0.0);

            w.Children.Add(z);

            // clipped canvas
            x.Clip = ShapeHelpers.CreateClipPath(width / 2.0 + 0.5, 0.0, 0.5, height / 2.0, width / 2.0 + 0.5, height - 1.0);
            // The half-stripe shift lines x up with z at the centre seam.
            Canvas.SetLeft(x, width / 2.0 - itemwidth / 2.0);
            Canvas.SetTop(x, -itemheight / 2.0);

            w.Children.Add(x);

            // The triangle runs from the top-left to the top-right to the centre, giving the top
            // wedge.
            y.Clip = ShapeHelpers.CreateClipPath(0.0, -0.5, width - 1, -0.5, width / 2.0, height / 2.0 - 0.5);
            Canvas.SetTop(y, -itemheight / 2.0);
            Canvas.SetLeft(y, -itemwidth / 2.0);

            w.Children.Add(y);

            // v is moved down by half the height, so its clip uses coordinates local to v. This
            // triangle gives the bottom wedge.
            v.Clip = ShapeHelpers.CreateClipPath(0.0, height / 2.0 + 0.5, width / 2.0, 0.5, width, height / 2.0 + 0.5);
            Canvas.SetTop(v, height / 2.0);

            w.Children.Add(v);

            // This shifts the whole composite by half a stripe, matching the offsets of the inner
            // canvases.
            Canvas.SetTop(w, -itemheight / 2.0);
            Canvas.SetLeft(w, -itemwidth / 2.0);

            // Only the workflow is built here. Nothing runs until the caller invokes it and starts
            // the async.
            return new Tuple<Canvas, FSharpFunc<Unit, FSharpAsync<Unit>>>(w, new ShapeHelpers.AnimationWorkflow(this));
        }
    }
}
