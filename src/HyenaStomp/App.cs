/*
 * Builds a square scene from four stripe-filled canvases, each clipped to a triangular wedge that
 * meets the others at the centre, and then animates the stripe colours. The constructor sets the
 * size, the sixteen-colour palette and the stripe count, and subscribes a handler to Startup. When
 * Startup fires, that handler calls drawing, shows the returned scene and starts the returned
 * animation. drawing records each stripe with its starting palette slot in TaggedRects, and the
 * animation reads that list on every tick to recolour the stripes.
 */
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
        /// <summary>
        /// Slot numbers are always taken modulo Length, so the stripe tags and the animation offset
        /// both wrap around the sixteen colours.
        /// </summary>
        internal FSharpList<Color> Palette;
        /// <summary>
        /// Stripes per width: at width 300 and count 10 each band is 30 pixels, drawn 29 wide to
        /// leave a 1-pixel gap; zero would make the band width infinite.
        /// </summary>
        internal int count;
        /// <summary>
        /// Each stripe paired with the palette slot it was first filled from; the colour animation
        /// adds its running offset to that slot.
        /// </summary>
        internal FSharpList<Tuple<int, Rectangle>> TaggedRects;
        internal FSharpList<Rectangle> Rects;
        internal int SpareCounter;
        public App()
        {
            // The reference is filled before the Startup subscription below, so the startup
            // handler reaches this instance through it.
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
            // Subscribes StartupRenderer to Startup through the add, remove and
            // delegate-conversion functions; nothing is drawn until Startup fires, by which time
            // every field above is set.
            RuntimeHelpers.CreateEvent<StartupEventHandler, StartupEventArgs>(new ShapeHelpers.StartupAddHandler(this), new ShapeHelpers.StartupRemoveHandler(this), new ShapeHelpers.StartupHandlerFactory()).AddHandler(new StartupEventHandler(new ShapeHelpers.StartupRenderer(this, self).Invoke));
        }
        /// <summary>
        /// Besides returning the scene and the animation factory, each call prepends 60 stripes to
        /// TaggedRects and Rects, newest first.
        /// </summary>
        internal Tuple<Canvas, FSharpFunc<Unit, FSharpAsync<Unit>>> drawing()
        {
            var leftPanel = new Canvas();
            var topPanel = new Canvas();
            var rightPanel = new Canvas();
            var scene = new Canvas();
            var bottomPanel = new Canvas();

            leftPanel.Width = width / 2.0;
            leftPanel.Height = height;

            rightPanel.Width = width / 2.0;
            rightPanel.Height = height;

            topPanel.Width = width;
            topPanel.Height = height / 2.0;

            scene.Width = width;
            scene.Height = height;

            bottomPanel.Width = width;
            bottomPanel.Height = height / 2.0;

            double itemwidth = this.width / (double) this.count;

            double itemheight = this.width / (double) this.count;

            // Fifteen passes, each adding one stripe to every panel; the stripes run past the
            // 150-pixel panels and the clips trim the overflow.
            for (int idx = 0; idx <= 14; idx++)
            {
                Rectangle rightStripe = new Rectangle();
                rightStripe.Width = itemwidth - 1.0;
                rightStripe.Height = height;
                // Right stripes start half a band left of the panel edge: idx 0 at -14.5, idx 1 at
                // 15.5, and onward to the right.
                Canvas.SetLeft(rightStripe, 0.5 + (double) idx * itemwidth - itemwidth / 2.0);

                // Slots step by four per stripe, so with sixteen colours the right panel cycles
                // slots 1, 5, 9, 13, the top 2, 6, 10, 14, the left 3, 7, 11, 15 and the bottom 4,
                // 8, 12, 0.
                int i = (1 + idx * 4) % this.Palette.Length;
                rightStripe.Fill = new SolidColorBrush(Palette[i]);

                this.TaggedRects = FSharpList<Tuple<int, Rectangle>>.Cons(new Tuple<int, Rectangle>(i, rightStripe), this.TaggedRects);
                this.Rects = FSharpList<Rectangle>.Cons(rightStripe, this.Rects);

                rightPanel.Children.Add(rightStripe);

                Rectangle topStripe = new Rectangle();
                topStripe.Width = width;
                topStripe.Height = itemheight - 1.0;
                // Top stripes stack upward from just above the panel's middle: idx 0 at 15 + 150 -
                // 30 = 135, idx 1 at 105, later ones negative.
                Canvas.SetTop(topStripe, itemheight / 2.0 + height / 2.0 - (double) (1 + idx) * itemheight);

                int j = (2 + idx * 4) % this.Palette.Length;
                topStripe.Fill = new SolidColorBrush(Palette[j]);

                this.TaggedRects = FSharpList<Tuple<int, Rectangle>>.Cons(new Tuple<int, Rectangle>(j, topStripe), this.TaggedRects);
                this.Rects = FSharpList<Rectangle>.Cons(topStripe, this.Rects);

                topPanel.Children.Add(topStripe);

                Rectangle leftStripe = new Rectangle();
                leftStripe.Width = itemwidth - 1.0;
                leftStripe.Height = height;
                // This fills leftward from the horizontal middle, mirroring the stripes of
                // rightPanel.
                Canvas.SetLeft(leftStripe, width / 2.0 - (double) (1 + idx) * itemwidth);

                int k = (3 + idx * 4) % this.Palette.Length;
                leftStripe.Fill = new SolidColorBrush(Palette[k]);

                this.TaggedRects = FSharpList<Tuple<int, Rectangle>>.Cons(new Tuple<int, Rectangle>(k, leftStripe), this.TaggedRects);
                this.Rects = FSharpList<Rectangle>.Cons(leftStripe, this.Rects);

                leftPanel.Children.Add(leftStripe);

                Rectangle bottomStripe = new Rectangle();
                bottomStripe.Width = width;
                bottomStripe.Height = itemheight - 1.0;
                Canvas.SetTop(bottomStripe, 0.5 + (double) idx * itemheight);

                int l = (4 + idx * 4) % this.Palette.Length;
                bottomStripe.Fill = new SolidColorBrush(Palette[l]);

                this.TaggedRects = FSharpList<Tuple<int, Rectangle>>.Cons(new Tuple<int, Rectangle>(l, bottomStripe), this.TaggedRects);
                this.Rects = FSharpList<Rectangle>.Cons(bottomStripe, this.Rects);

                bottomPanel.Children.Add(bottomStripe);
            }

            // The triangle runs from the top-left corner to the centre to the bottom-left corner,
            // so only the left wedge of leftPanel shows.
            leftPanel.Clip = ShapeHelpers.CreateClipPath(-0.5, 0.0, width / 2.0 - 0.5, height / 2.0, -0.5, height - 1.0);
            Canvas.SetLeft(leftPanel, 0.0);

            scene.Children.Add(leftPanel);

            // clipped canvas
            rightPanel.Clip = ShapeHelpers.CreateClipPath(width / 2.0 + 0.5, 0.0, 0.5, height / 2.0, width / 2.0 + 0.5, height - 1.0);
            // The half-stripe shift lines rightPanel up with leftPanel at the centre seam.
            Canvas.SetLeft(rightPanel, width / 2.0 - itemwidth / 2.0);
            // rightPanel is also raised by half a band, the same shift given to topPanel and to
            // the whole scene.
            Canvas.SetTop(rightPanel, -itemheight / 2.0);

            scene.Children.Add(rightPanel);

            // For a 300-pixel scene the triangle is (0, -0.5), (299, -0.5), (150, 149.5), so only
            // the upper wedge of topPanel shows.
            topPanel.Clip = ShapeHelpers.CreateClipPath(0.0, -0.5, width - 1, -0.5, width / 2.0, height / 2.0 - 0.5);
            Canvas.SetTop(topPanel, -itemheight / 2.0);
            Canvas.SetLeft(topPanel, -itemwidth / 2.0);

            scene.Children.Add(topPanel);

            // bottomPanel is moved down by half the height, so its clip uses coordinates local to
            // bottomPanel. This triangle gives the bottom wedge.
            bottomPanel.Clip = ShapeHelpers.CreateClipPath(0.0, height / 2.0 + 0.5, width / 2.0, 0.5, width, height / 2.0 + 0.5);
            Canvas.SetTop(bottomPanel, height / 2.0);

            scene.Children.Add(bottomPanel);

            // Shifting the scene up and left by half a band, 15 pixels at the defaults, moves all
            // four panels together.
            Canvas.SetTop(scene, -itemheight / 2.0);
            Canvas.SetLeft(scene, -itemwidth / 2.0);

            // The animation factory is returned uninvoked; StartupRenderer invokes it after the
            // scene is shown.
            return new Tuple<Canvas, FSharpFunc<Unit, FSharpAsync<Unit>>>(scene, new ShapeHelpers.AnimationWorkflow(this));
        }
    }
}
