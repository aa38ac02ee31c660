/*
 * Each test builds a fresh App and draws it, either by raising Startup or by calling drawing
 * directly. It then reads back the canvas tree and the fills of TaggedRects. CommonStep reduces
 * the fills to one palette offset, which the later tests use to check that every stripe has moved
 * by the same amount.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using HyenaStomp;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Rendering;
using Xunit;

public class AppTests
{
    static Color Fill(Rectangle r) => r.Fill.Color;

    // The offset n by which every stripe's colour has moved from its slot, or -1 if they disagree.
    static int CommonStep(App app) =>
        app.TaggedRects.Select(t => Enumerable.Range(0, app.Palette.Length)
                .First(n => app.Palette[(t.Item1 + n) % app.Palette.Length].Equals(Fill(t.Item2))))
            .Distinct().ToArray() is [var n] ? n : -1;

    [Fact]
    public void StartupDrawsFourClippedPanelsOfStripesFromThePalette()
    {
        var app = new App();
        app.RaiseStartup();

        var scene = Assert.IsType<Canvas>(app.RootVisual);
        var panels = scene.Children.Cast<Canvas>().ToArray();
        Assert.Equal(4, panels.Length);
        // leftPanel, rightPanel, topPanel and bottomPanel take palette offsets 3, 1, 2 and 4;
        // stripe idx adds idx * 4.
        int[] offsets = { 3, 1, 2, 4 };
        for (int p = 0; p < 4; p++)
        {
            var figure = Assert.Single(panels[p].Clip.Figures);
            Assert.True(figure.IsClosed);
            Assert.Equal(2, figure.Segments.Count);
            var stripes = panels[p].Children.Cast<Rectangle>().ToArray();
            Assert.Equal(15, stripes.Length);
            // For example, stripe 2 of the third panel (offset 2) expects Palette[(2 + 8) %
            // Palette.Length].
            for (int idx = 0; idx < 15; idx++)
                Assert.Equal(app.Palette[(offsets[p] + idx * 4) % app.Palette.Length], Fill(stripes[idx]));
        }
        // 4 panels of 15 stripes make 60, so every stripe drawn is also tagged.
        Assert.Equal(60, app.TaggedRects.Length);
    }

    [Fact]
    public void StartupStartsTheColourCycle()
    {
        var app = new App();
        app.RaiseStartup();

        var deadline = DateTime.UtcNow.AddSeconds(60);
        // 0 means no stripe has moved yet and -1 means the stripes disagree, so the test polls
        // until all stripes show one positive offset or 60 s pass.
        while (CommonStep(app) <= 0 && DateTime.UtcNow < deadline)
            Thread.Sleep(50);
        Assert.True(CommonStep(app) > 0);
    }

    [Fact]
    public void OneStepRedrawsTheCurrentColoursThenAdvancesTheCounterWrappingAroundThePalette()
    {
        var app = new App();
        app.drawing();
        var counter = new FSharpRef<int>(13);

        // Null timeout and token mean none, so RunSynchronously waits for the step to finish
        // before the asserts run.
        FSharpAsync.RunSynchronously(new ShapeHelpers.ColorCycleStep(app, counter).Invoke(null), null, null);

        Assert.Equal(14, counter.contents);
        Assert.Equal(13, CommonStep(app));
    }
}
