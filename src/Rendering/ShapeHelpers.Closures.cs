using Microsoft.FSharp.Core;
using HyenaStomp;

namespace Rendering
{
    internal static partial class ShapeHelpers
    {
        internal sealed partial class StartupRenderer
        {
            internal StartupRenderer(App @this, FSharpRef<App> this0)
            {
                this.@this = @this;
                this.this0 = this0;
            }
        }
        internal partial class ColorCycleUpdater
        {
            internal ColorCycleUpdater(App @this, FSharpRef<int> ColorIndex)
            {
                this.@this = @this;
                this.ColorIndex = ColorIndex;
            }
        }
        internal partial class ColorCycleStep
        {
            internal ColorCycleStep(App @this, FSharpRef<int> ColorIndex)
            {
                this.@this = @this;
                this.ColorIndex = ColorIndex;
            }
        }
        internal partial class SleepThenStep
        {
            internal SleepThenStep(App @this, FSharpRef<int> ColorIndex)
            {
                this.@this = @this;
                this.ColorIndex = ColorIndex;
            }
        }
        internal partial class ColorAnimationLoop
        {
            internal ColorAnimationLoop(App @this)
            {
                this.@this = @this;
            }
        }
        internal partial class AnimationStart
        {
            internal AnimationStart(App @this)
            {
                this.@this = @this;
            }
        }
        internal partial class AnimationWorkflow
        {
            internal AnimationWorkflow(App @this)
            {
                this.@this = @this;
            }
        }
    }
}
