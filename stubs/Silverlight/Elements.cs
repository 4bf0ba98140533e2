// Plain stand-in for the Silverlight elements that the XAML and the code use: dependency
// properties, FrameworkElement with its names and parent, the panels, Border, Popup and Binding.
// Values that only the layout would read (margins, brushes, heights) are kept as their text.
using System;
using System.Collections.Generic;

namespace System.Windows
{
    /// <summary>Describes a property registered with <see cref="DependencyProperty.Register"/>.</summary>
    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue)
        {
            this.DefaultValue = defaultValue;
        }

        public object DefaultValue { get; }
    }

    /// <summary>A property whose value a <see cref="DependencyObject"/> holds.</summary>
    public sealed class DependencyProperty
    {
        private DependencyProperty(PropertyMetadata metadata)
        {
            this.Metadata = metadata;
        }

        internal PropertyMetadata Metadata { get; }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return new DependencyProperty(typeMetadata);
        }
    }

    /// <summary>An object that holds dependency property values.</summary>
    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            object value;
            return this.values.TryGetValue(dp, out value) ? value : dp.Metadata.DefaultValue;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            this.values[dp] = value;
        }
    }

    /// <summary>Arguments of a routed event such as a button's Click.</summary>
    public class RoutedEventArgs : EventArgs
    {
    }

    public class UIElement : DependencyObject
    {
    }

    /// <summary>An element with a name, a parent and, as the root of a XAML file, a scope of names.</summary>
    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> NameScope;

        public string Name { get; set; }

        public DependencyObject Parent { get; internal set; }

        public string Margin { get; set; }

        public string HorizontalAlignment { get; set; }

        /// <summary>Finds a named element in the scope of the XAML file this element belongs to.</summary>
        public object FindName(string name)
        {
            for (FrameworkElement e = this; e != null; e = e.Parent as FrameworkElement)
            {
                if (e.NameScope != null)
                {
                    object found;
                    return e.NameScope.TryGetValue(name, out found) ? found : null;
                }
            }
            return null;
        }

        public void UpdateLayout()
        {
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class StackPanel : Panel
    {
        public string Orientation { get; set; }
    }

    public class RowDefinition
    {
        public string Height { get; set; }
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = DependencyProperty.Register("Row", typeof(int), typeof(Grid), new PropertyMetadata(0));

        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();

        public static void SetRow(FrameworkElement element, int value)
        {
            element.SetValue(RowProperty, value);
        }
    }

    public class Border : FrameworkElement
    {
        public UIElement Child { get; set; }

        public string Background { get; set; }

        public string BorderBrush { get; set; }

        public string BorderThickness { get; set; }

        public string Padding { get; set; }
    }
}

namespace System.Windows.Controls.Primitives
{
    /// <summary>Shows its child above the page while open.</summary>
    public class Popup : FrameworkElement
    {
        private UIElement child;

        public UIElement Child
        {
            get { return this.child; }
            set
            {
                this.child = value;
                ((FrameworkElement)value).Parent = this;
            }
        }

        public bool IsOpen { get; set; }
    }
}

namespace System.Windows.Data
{
    /// <summary>Binds a property to the member Path of the element named ElementName.</summary>
    public class Binding
    {
        public Binding()
        {
        }

        public Binding(string path)
        {
            this.Path = path;
        }

        public string Path { get; set; }

        public string ElementName { get; set; }
    }
}
