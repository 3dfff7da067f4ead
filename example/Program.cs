/*
 * Builds a root canvas with two child canvases at fractional offsets and sets one to snap to the
 * closest pixel and the other to truncate. It then runs one layout pass, prints each child's type
 * and position relative to the root, calls RemoveAll and prints again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SilverlightImageBlur;

// A page's part: elements snapped on a layout pass, then let go.
public static class Program
{
    private static readonly Canvas Root = new Canvas();
    /// <summary>
    /// Static initializers run in textual order, so Root must be declared above this line: Place
    /// adds each child to Root, which would still be null otherwise.
    /// </summary>
    private static readonly Canvas[] Elements = { Place(10.6, 20.2), Place(30.4, -7.25) };

    public static void Main()
    {
        new Application().RootVisual = Root;
        PixelSnapBehavior.SetPixelSnap(Elements[0], PixelSnapType.Closest);
        PixelSnapBehavior.SetPixelSnap(Elements[1], PixelSnapType.Truncate);
        Root.UpdateLayout();
        Print("After a layout pass:");
        PixelSnapBehavior.RemoveAll();
        Print("After RemoveAll:");
    }

    private static Canvas Place(double left, double top)
    {
        Canvas element = new Canvas();
        Canvas.SetLeft(element, left);
        Canvas.SetTop(element, top);
        Root.Children.Add(element);
        return element;
    }

    private static void Print(string heading)
    {
        Console.WriteLine(heading);
        foreach (Canvas element in Elements)
        {
            // The position is the element's Left/Top plus any translation in its RenderTransform;
            // for 10.6, 20.2 the tests expect Closest to add 0.4, -0.2, giving 11, 20.
            Point position = element.TransformToVisual(Root).Transform(new Point(0.0, 0.0));
            Console.WriteLine("  {0,-8} ({1}, {2})", PixelSnapBehavior.GetPixelSnap(element), position.X, position.Y);
        }
    }
}
