// A plain stand-in for the Silverlight runtime, which can't be had here: only what PixelSnapBehavior,
// its example and tests call. Translations only: no sizes, scale or rotation.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public struct Point
    {
        public double X;
        public double Y;

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }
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
            // The name and types are dropped here; Silverlight keeps them and rejects SetValue
            // with a value of the wrong type.
            return new DependencyProperty { Metadata = defaultMetadata };
        }
    }

    public class DependencyPropertyChangedEventArgs
    {
        /// <summary>
        /// Only NewValue is carried; Silverlight's event args also give OldValue and Property.
        /// </summary>
        public object NewValue { get; internal set; }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            return _values.GetValueOrDefault(dp);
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

        public void ClearValue(DependencyProperty dp)
        {
            SetValue(dp, null);
        }
    }

    public class UIElement : DependencyObject
    {
        // A layout pass reaches every listening element; a listener goes with its element.
        internal static readonly ConditionalWeakTable<UIElement, object> Listening = new ConditionalWeakTable<UIElement, object>();
        internal EventHandler LayoutListeners;
        internal UIElement Parent;
        internal double Left;
        internal double Top;

        public Transform RenderTransform { get; set; }

        public GeneralTransform TransformToVisual(UIElement visual)
        {
            TranslateTransform offset = new TranslateTransform();
            for (UIElement element = this; element != visual; element = element.Parent)
            {
                if (element == null)
                {
                    throw new ArgumentException("Not under visual.", "visual");
                }
                TranslateTransform translate = element.RenderTransform as TranslateTransform ?? new TranslateTransform();
                offset.X += element.Left + translate.X;
                offset.Y += element.Top + translate.Y;
            }
            return offset;
        }

        public void UpdateLayout()
        {
            foreach (var listener in Listening)
            {
                if (listener.Key.LayoutListeners != null)
                {
                    listener.Key.LayoutListeners(listener.Key, EventArgs.Empty);
                }
            }
        }
    }

    public class FrameworkElement : UIElement
    {
        public event EventHandler LayoutUpdated
        {
            add { LayoutListeners += value; Listening.AddOrUpdate(this, null); }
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
            // Only Parent is set: the child is not stored, and adding an element that already has
            // a parent does not throw, as it does in Silverlight.
            value.Parent = _owner;
        }
    }
}

namespace System.Windows.Media
{
    public abstract class GeneralTransform
    {
        public abstract Point Transform(Point point);
    }

    public abstract class Transform : GeneralTransform
    {
    }

    public class TranslateTransform : Transform
    {
        public double X { get; set; }
        public double Y { get; set; }

        public override Point Transform(Point point)
        {
            return new Point(point.X + X, point.Y + Y);
        }
    }
}
