// A plain stand-in for the Silverlight runtime, which can't be had here: only what PixelSnapBehavior,
// its example and tests call. Translations only: no sizes, measure, arrange, scale or rotation.
using System.Collections.Generic;
using System.Windows.Media;

namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public class PropertyMetadata
    {
        internal PropertyChangedCallback Callback;

        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback)
        {
            Callback = propertyChangedCallback;
        }
    }

    public class DependencyProperty
    {
        internal PropertyMetadata Metadata;

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            return new DependencyProperty { Metadata = defaultMetadata };
        }
    }

    public class DependencyPropertyChangedEventArgs
    {
        public object NewValue { get; internal set; }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            object value;
            _values.TryGetValue(dp, out value);
            return value;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            object old = GetValue(dp);
            _values[dp] = value;
            if (!Equals(old, value))
            {
                dp.Metadata.Callback(this, new DependencyPropertyChangedEventArgs { NewValue = value });
            }
        }
    }

    public class UIElement : DependencyObject
    {
        // One list for all elements: a layout pass reaches every listener.
        internal static EventHandler LayoutListeners;
        internal UIElement Parent;
        internal double Left;
        internal double Top;

        public Transform RenderTransform { get; set; }

        public GeneralTransform TransformToVisual(UIElement visual)
        {
            double x = 0.0;
            double y = 0.0;
            for (UIElement element = this; element != visual; element = element.Parent)
            {
                if (element == null)
                {
                    throw new ArgumentException("Not under visual.", "visual");
                }
                TranslateTransform translate = element.RenderTransform as TranslateTransform ?? new TranslateTransform();
                x += element.Left + translate.X;
                y += element.Top + translate.Y;
            }
            return new MatrixTransform { Matrix = new Matrix { OffsetX = x, OffsetY = y } };
        }

        public void UpdateLayout()
        {
            if (LayoutListeners != null)
            {
                LayoutListeners(this, EventArgs.Empty);
            }
        }
    }

    public class FrameworkElement : UIElement
    {
        public event EventHandler LayoutUpdated
        {
            add { LayoutListeners += value; }
            remove { LayoutListeners -= value; }
        }
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class Canvas : FrameworkElement
    {
        public Canvas()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; private set; }

        public static void SetLeft(UIElement element, double length)
        {
            element.Left = length;
        }

        public static void SetTop(UIElement element, double length)
        {
            element.Top = length;
        }
    }

    public class UIElementCollection
    {
        private readonly UIElement _owner;

        internal UIElementCollection(UIElement owner)
        {
            _owner = owner;
        }

        public void Add(UIElement value)
        {
            value.Parent = _owner;
        }
    }
}

namespace System.Windows.Media
{
    public abstract class GeneralTransform
    {
    }

    public abstract class Transform : GeneralTransform
    {
    }

    public class TranslateTransform : Transform
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class MatrixTransform : Transform
    {
        public Matrix Matrix { get; set; }
    }

    public struct Matrix
    {
        internal double OffsetX;
        internal double OffsetY;

        public Point Transform(Point point)
        {
            return new Point(point.X + OffsetX, point.Y + OffsetY);
        }
    }
}
