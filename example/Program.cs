using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SilverlightImageBlur;

// A page's part: elements snapped on a layout pass, then let go.
public static class Program
{
    private static readonly Canvas Root = new Canvas();

    public static void Main()
    {
        new Application().RootVisual = Root;
        Canvas[] elements = { Place(10.6, 20.2), Place(30.4, -7.25) };
        PixelSnapBehavior.SetPixelSnap(elements[0], PixelSnapType.Closest);
        PixelSnapBehavior.SetPixelSnap(elements[1], PixelSnapType.Truncate);
        Root.UpdateLayout();
        Print("After a layout pass:", elements);
        PixelSnapBehavior.RemoveAll();
        Print("After RemoveAll:", elements);
    }

    private static Canvas Place(double left, double top)
    {
        Canvas element = new Canvas();
        Canvas.SetLeft(element, left);
        Canvas.SetTop(element, top);
        Root.Children.Add(element);
        return element;
    }

    private static void Print(string heading, Canvas[] elements)
    {
        Console.WriteLine(heading);
        foreach (Canvas element in elements)
        {
            MatrixTransform transform = (MatrixTransform)element.TransformToVisual(Root);
            Point position = transform.Matrix.Transform(new Point(0.0, 0.0));
            Console.WriteLine("  {0,-8} ({1}, {2})", PixelSnapBehavior.GetPixelSnap(element), position.X, position.Y);
        }
    }
}
