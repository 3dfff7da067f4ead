/*
 * Exercises PixelSnapBehavior against the Silverlight stub. Most tests place canvases under a
 * fresh root, set a snap type, run UpdateLayout and check the TranslateTransform left in
 * RenderTransform. The constructor first clears the shared static state, so each test starts with
 * nothing tracked. Other tests cover release by None, ClearValue or RemoveAll, and check that a
 * snapped element nobody else holds can still be collected.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SilverlightImageBlur;
using Xunit;

// PixelSnapBehavior's state is static: one class, so no test runs in parallel.
public class PixelSnapBehaviorTests
{
    private readonly Canvas _root = new Canvas();

    public PixelSnapBehaviorTests()
    {
        // xUnit builds a new instance for each test, so this reset runs before every test and
        // drops elements an earlier test left tracked.
        PixelSnapBehavior.RemoveAll();
        new Application().RootVisual = _root;
    }

    /// <summary>
    /// Left, Top and the parent are set before SetPixelSnap, so the element already has a path to
    /// the root when snapping is turned on.
    /// </summary>
    private Canvas Place(double left, double top, PixelSnapType snap)
    {
        Canvas element = new Canvas();
        Canvas.SetLeft(element, left);
        Canvas.SetTop(element, top);
        _root.Children.Add(element);
        PixelSnapBehavior.SetPixelSnap(element, snap);
        return element;
    }

    private static void AssertOffset(UIElement element, double x, double y)
    {
        TranslateTransform translate = Assert.IsType<TranslateTransform>(element.RenderTransform);
        // Nine decimal places, because 11 - 10.6 is not exactly 0.4 in double arithmetic.
        Assert.Equal(x, translate.X, 9);
        Assert.Equal(y, translate.Y, 9);
    }

    [Fact]
    public void ClosestRoundsOnceAndLeavesWholePixelsAlone()
    {
        // This element is never added to the root, so it has no path to it; the test expects it to
        // be left without a transform.
        Canvas loose = new Canvas();
        PixelSnapBehavior.SetPixelSnap(loose, PixelSnapType.Closest);
        Canvas element = Place(10.6, 20.2, PixelSnapType.Closest);
        Canvas whole = Place(3, 4, PixelSnapType.Closest);
        _root.UpdateLayout();
        // The second pass checks that an element already on whole pixels is not moved again: the
        // expected offset is still the first pass's.
        _root.UpdateLayout();
        // Closest: 10.6 rounds to 11, giving +0.4; 20.2 rounds to 20, giving -0.2.
        AssertOffset(element, 0.4, -0.2);
        Assert.Null(whole.RenderTransform);
        Assert.Null(loose.RenderTransform);
    }

    [Fact]
    public void TruncateCutsTowardZero()
    {
        Canvas element = Place(10.6, -7.25, PixelSnapType.Truncate);
        _root.UpdateLayout();
        // The cast to int gives 10 and -7, so the offsets are -0.6 and +0.25; flooring would have
        // given -8 instead.
        AssertOffset(element, -0.6, 0.25);
    }

    [Fact]
    public void NoneReleasesOneElementTrackedOnce()
    {
        Canvas released = Place(10.6, 20.2, PixelSnapType.Closest);
        Canvas kept = Place(1.5, 2.5, PixelSnapType.Truncate);
        // The type is changed before any pass, and the test expects a single None below to release
        // the element anyway.
        PixelSnapBehavior.SetPixelSnap(released, PixelSnapType.Truncate);
        _root.UpdateLayout();
        PixelSnapBehavior.SetPixelSnap(released, PixelSnapType.None);
        Assert.Null(released.RenderTransform);
        _root.UpdateLayout();
        Assert.Null(released.RenderTransform);
        // 1.5, 2.5 truncate to 1, 2, so -0.5 each; releasing the other element must not touch this
        // one.
        AssertOffset(kept, -0.5, -0.5);
        // Clearing the property is expected to release the element just as None does.
        kept.ClearValue(PixelSnapBehavior.PixelSnapProperty);
        Assert.Null(kept.RenderTransform);
    }

    [Fact]
    public void RemoveAllReleasesEveryElement()
    {
        Canvas[] elements = { Place(10.6, 20.2, PixelSnapType.Closest), Place(1.5, 2.5, PixelSnapType.Truncate) };
        _root.UpdateLayout();
        PixelSnapBehavior.RemoveAll();
        _root.UpdateLayout();
        Assert.All(elements, element => Assert.Null(element.RenderTransform));
    }

    [Fact]
    public void DroppedElementIsCollectedAndForgotten()
    {
        WeakReference dropped = SnapUnrooted();
        GC.Collect();
        Assert.False(dropped.IsAlive);
        // The dropped element held the only LayoutUpdated hook.
        Canvas kept = Place(10.6, 20.2, PixelSnapType.Closest);
        _root.UpdateLayout();
        AssertOffset(kept, 0.4, -0.2);
    }

    /// <summary>
    /// NoInlining keeps the Canvas local in a frame that has already returned, so no live reference
    /// to it is left in the test before GC.Collect.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static WeakReference SnapUnrooted()
    {
        Canvas element = new Canvas();
        PixelSnapBehavior.SetPixelSnap(element, PixelSnapType.Closest);
        return new WeakReference(element);
    }
}
