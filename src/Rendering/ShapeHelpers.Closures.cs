/*
 * Constructors for the classes that hold the values captured from App by the colour-animation
 * workflow. Each constructor stores the App it is given. The colour-cycling classes also keep an
 * FSharpRef<int> cell for the colour index. The cell is stored by reference, so classes built with
 * the same cell share one index, and a change made through one is seen by the others.
 */
using Microsoft.FSharp.Core;
using HyenaStomp;

namespace Rendering
{
    internal static partial class ShapeHelpers
    {
        internal sealed partial class StartupRenderer
        {
            internal StartupRenderer(App app, FSharpRef<App> self)
            {
                this.app = app;
                // self is kept as the cell itself, so a value placed in it after construction is
                // still visible through this field.
                this.self = self;
            }
        }
        internal partial class ColorCycleUpdater
        {
            internal ColorCycleUpdater(App app, FSharpRef<int> colorIndex)
            {
                this.app = app;
                this.ColorIndex = colorIndex;
            }
        }
        internal partial class ColorCycleStep
        {
            internal ColorCycleStep(App app, FSharpRef<int> colorIndex)
            {
                this.app = app;
                this.ColorIndex = colorIndex;
            }
        }
        internal partial class SleepThenStep
        {
            internal SleepThenStep(App app, FSharpRef<int> colorIndex)
            {
                this.app = app;
                this.ColorIndex = colorIndex;
            }
        }
        internal partial class ColorAnimationLoop
        {
            internal ColorAnimationLoop(App app)
            {
                this.app = app;
            }
        }
        internal partial class AnimationStart
        {
            internal AnimationStart(App app)
            {
                this.app = app;
            }
        }
        internal partial class AnimationWorkflow
        {
            internal AnimationWorkflow(App app)
            {
                this.app = app;
            }
        }
    }
}
