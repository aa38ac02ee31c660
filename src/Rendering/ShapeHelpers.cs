/*
 * Supplies the triangle clip geometry, the palette colour conversion, the Startup event wiring and
 * the colour animation for App, each closure written as an F# function object that holds the App
 * it works on. When the Startup handler runs, it builds the scene, shows it and starts the
 * animation on the calling thread. The animation waits one second and then loops forever: every
 * 100 milliseconds it recolours each tagged stripe using an offset held in one shared FSharpRef,
 * then adds one to that offset.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using HyenaStomp;

namespace Rendering
{
    internal static partial class ShapeHelpers
    {
        /// <summary>
        /// IsClosed adds the edge from the third point back to the first, so two line segments make
        /// the whole triangle.
        /// </summary>
        internal static PathGeometry CreateClipPath(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            var geometry = new PathGeometry();
            var figure = new PathFigure();

            figure.IsClosed = true;
            figure.StartPoint = new Point(x1, y1);

            var firstSegment = new LineSegment();
            firstSegment.Point = new Point(x2, y2);
            figure.Segments.Add(firstSegment);

            var secondSegment = new LineSegment();
            secondSegment.Point = new Point(x3, y3);
            figure.Segments.Add(secondSegment);

            geometry.Figures.Add(figure);

            return geometry;
        }
        internal class ColorFromRgb : FSharpFunc<Tuple<int, int, int>, Color>
        {
            internal ColorFromRgb()
            {
            }

            public override Color Invoke(Tuple<int, int, int> tupledArg)
            {
                var red = tupledArg.Item1;
                var green = tupledArg.Item2;
                var blue = tupledArg.Item3;

                // Alpha is fixed at 255; the byte casts keep only the low eight bits, and every
                // palette component lies within 0 to 255.
                return Color.FromArgb((byte) 255, (byte) red, (byte) green, (byte) blue);
            }
        }
        /// <summary>
        /// Subscribe half of the event wiring used by App's constructor; it returns null as the F#
        /// unit value.
        /// </summary>
        internal class StartupAddHandler : FSharpFunc<StartupEventHandler, Unit>
        {
            public App eventTarget;

            internal StartupAddHandler(App eventTarget)
            {
                this.eventTarget = eventTarget;
            }

            public override Unit Invoke(StartupEventHandler eventDelegate)
            {
                eventTarget.Startup += eventDelegate;
                return null;
            }
        }
        internal class StartupRemoveHandler : FSharpFunc<StartupEventHandler, Unit>
        {
            public App eventTarget;

            internal StartupRemoveHandler(App eventTarget)
            {
                this.eventTarget = eventTarget;
            }

            public override Unit Invoke(StartupEventHandler eventDelegate)
            {
                eventTarget.Startup -= eventDelegate;
                return null;
            }
        }
        /// <summary>
        /// Adapts a curried F# handler, taking sender and then arguments, to the two-parameter
        /// Startup delegate.
        /// </summary>
        internal sealed class StartupEventBridge
        {
            public FSharpFunc<object, FSharpFunc<StartupEventArgs, Unit>> callback;

            public StartupEventBridge(FSharpFunc<object, FSharpFunc<StartupEventArgs, Unit>> callback)
            {
                this.callback = callback;
            }

            internal void Invoke(object sender, StartupEventArgs e)
            {
                FSharpFunc<object, StartupEventArgs>.InvokeFast<Unit>(callback, sender, e);
            }
        }
        /// <summary>
        /// Conversion function for the event builder: wraps a curried F# handler in a
        /// StartupEventHandler via StartupEventBridge.
        /// </summary>
        internal class StartupHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<StartupEventArgs, Unit>>, StartupEventHandler>
        {
            internal StartupHandlerFactory()
            {
            }

            public override StartupEventHandler Invoke(FSharpFunc<object, FSharpFunc<StartupEventArgs, Unit>> callback)
            {
                return new StartupEventHandler(new StartupEventBridge(callback).Invoke);
            }
        }
        internal sealed partial class StartupRenderer
        {
            public App app;
            public FSharpRef<App> self;

            internal void Invoke(object sender, StartupEventArgs e)
            {
                // drawing fills TaggedRects before the animation is created, so the first tick has
                // stripes to recolour.
                var drawing = this.app.drawing();
                var animation = drawing.Item2;
                var scene = drawing.Item1;

                LanguagePrimitives.IntrinsicFunctions.CheckThis<App>(self.contents).RootVisual = scene;
                var computation = animation.Invoke(null);
                // StartImmediate runs the workflow on the Startup thread up to its first
                // one-second sleep, after which the handler returns.
                FSharpAsync.StartImmediate(computation, null);
            }
        }
        /// <summary>
        /// Guard for While that always returns true, so the colour loop never ends by itself.
        /// </summary>
        internal class AlwaysContinue : FSharpFunc<Unit, bool>
        {
            internal AlwaysContinue()
            {
            }

            public override bool Invoke(Unit unitVar)
            {
                return true;
            }
        }
        internal partial class ColorCycleUpdater : FSharpFunc<Tuple<int, Rectangle>, FSharpAsync<Unit>>
        {
            public App app;
            public FSharpRef<int> ColorIndex;

            public override FSharpAsync<Unit> Invoke(Tuple<int, Rectangle> taggedRect)
            {
                var startSlot = taggedRect.Item1;
                var rectangle = taggedRect.Item2;

                // Example: a stripe tagged 13 at offset 5 takes slot (13 + 5) % 16 = 2; each tick
                // moves every stripe one slot, repeating after sixteen ticks.
                var slot = (startSlot + ColorIndex.contents) % this.app.Palette.Length;
                rectangle.Fill = new SolidColorBrush(this.app.Palette[slot]);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
        internal class CounterIncrement : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpRef<int> ColorIndex;

            internal CounterIncrement(FSharpRef<int> colorIndex)
            {
                this.ColorIndex = colorIndex;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Runs only after the For over all stripes, so every stripe within one tick sees
                // the same offset.
                ColorIndex.contents = ColorIndex.contents + 1;
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
        internal partial class ColorCycleStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public App app;
            public FSharpRef<int> ColorIndex;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // TaggedRects is read each time this step runs, so a tick recolours whatever the
                // list holds at that moment.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Combine<Unit>(ExtraTopLevelOperators.DefaultAsyncBuilder.For<Tuple<int, Rectangle>>(this.app.TaggedRects, new ColorCycleUpdater(this.app, ColorIndex)), ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CounterIncrement(ColorIndex)));
            }
        }
        internal partial class SleepThenStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public App app;
            public FSharpRef<int> ColorIndex;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(FSharpAsync.Sleep(100), new ColorCycleStep(this.app, ColorIndex));
            }
        }
        internal partial class ColorAnimationLoop : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public App app;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // One counter per started animation, starting at 0 and shared by the step, the
                // updater and the increment.
                var colorIndex = new FSharpRef<int>(0);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.While(new AlwaysContinue(), ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SleepThenStep(this.app, colorIndex)));
            }
        }
        internal partial class AnimationStart : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public App app;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The first recolouring comes one second after start, then one every 100
                // milliseconds.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(FSharpAsync.Sleep(1000), new ColorAnimationLoop(this.app));
            }
        }
        internal partial class AnimationWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public App app;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Delay defers the work until the returned computation is started, so calling this
                // function does nothing by itself.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AnimationStart(this.app));
            }
        }
    }
}
